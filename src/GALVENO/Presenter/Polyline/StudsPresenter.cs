/*
 * Provides stud drawing data to the strategy for studs. Spacing, shaft diameter and height come
 * straight from the IStuds object, and the head sizes are derived from them. The polyline comes
 * from the studs' geometry. Offsets, rotations and scales are fixed at zero.
 */
using System.Collections.Generic;
using System.Windows.Media;

using CI.BasicTypes.BaseEnums;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.PolylineStrategy;
using CI.PresentationStrategy;
using CI.StructModel.Libraries;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Structure;

namespace GALVENO.Presenter.Polyline {
    public class StudsPresenter : IPresenter, IStudsDrawStrategyData {
        public StudsPresenter(IStuds stud) {
            this.BaseStuds = stud;
        }

        #region IPolylineDrawStrategyData Members



        public Color Color => Color.FromRgb(0, 0, 0);
        public System.Enum TypeStrategy => PolylineStrategyTypes.Studs;

        public string FontFamilyName => string.Empty;
        public float FontSize => 0;


        public string Label => string.Empty;
        public bool FillLabelBackGround => false;
        public Color LabelColor => Color.FromArgb(255, 0, 0, 0);
        public Color LabelBackgroundColor => Color.FromArgb(255, 125, 125, 125);
        public int UniqueID => this.GetHashCode();
        public bool IsSelected => false;
        /// <summary>
        /// Null when the studs object is not a geometry element or its geometry is not a polyline.
        /// </summary>
        public IPolyLine3D Polyline => (this.BaseStuds as IGeometryElementBase)?.Geometry as IPolyLine3D;
        public Vector3D GetOffset(int index, bool begin) => new Vector3D(0, 0, 0);

        public double GetRotation(int index, bool begin) => 0;


        public double OffsetY => 0;
        public double OffsetZ => 0;
        public double RotationX => 0;
        public double ScaleY => 0;
        public double ScaleZ => 0;
        public double OffsetBegin => 0;
        public double OffsetEnd => 0;
        #endregion



        #region IStudsDrawStrategyData Members
        public double Spacing => this.BaseStuds.Spacing;

        public double DiameterMain => this.BaseStuds.Diameter;

        /// <summary>
        /// The head diameter is 1.5 times the shaft diameter, e.g. 20 gives 30.
        /// </summary>
        public double DiameterHead => this.BaseStuds.Diameter * 1.5;

        public double HeightMain => this.BaseStuds.Height;

        /// <summary>
        /// The head height is a tenth of the stud height, e.g. 100 gives 10.
        /// </summary>
        public double HeightHead => this.BaseStuds.Height * 0.1;

        #endregion

        private IStuds BaseStuds { get; set; }


        #region IModelItemPresenter Members

        public IModelItem DataElement {
            get => this.BaseStuds;
            // A value that is not IStuds stores null through the as cast, after which the size
            // properties cannot be read.
            set => this.BaseStuds = value as IStuds;
        }

        #endregion

        #region IPresenter Members

        public IDrawEntity PrepareDrawEntity() {
            IDrawStrategy drawStrategy = StrategyFactory.GetPointStrategy(this.TypeStrategy, true);
            // Returns null when the factory has no strategy for the studs type.
            return drawStrategy?.BuildDrawElement(this);


        }

        public IList<IDrawEntity> PrepareAssociatedDrawEntities() {
            return new List<IDrawEntity>();
        }

        #endregion
    }


}
