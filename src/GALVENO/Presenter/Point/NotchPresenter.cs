/*
 * Supplies notch drawing data to the point strategy for notches. The notch's type, upper and lower
 * widths and height come from the INotch assigned through DataElement, and its polyline comes from
 * that notch's geometry. Colours and labels are fixed constants.
 */
using System.Collections.Generic;
using System.Windows.Media;

using CI.BasicTypes.BaseEnums;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.PointStrategy;
using CI.GraphicModel.Strategy.PolylineStrategy;
using CI.PresentationStrategy;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Structure;

namespace GALVENO.Presenter.Point {
    public class NotchPresenter : IPresenter, INotchDrawStrategyData {
        private IDrawSetup drawSetup;

        public NotchPresenter(ICrossSection crossSection) {
            // The cross-section is only stored here and exposed through CrossSection.
            this.CrossSection = crossSection;
        }
        public NotchPresenter(ICrossSection crossSection, IDrawSetup drawSetup) {
            this.CrossSection = crossSection;
            this.drawSetup = drawSetup;
        }



        #region IPolylineDrawStrategyData Members
        public Color Color => Color.FromRgb(0, 0, 0);

        public System.Enum TypeStrategy => PointStrategyTypes.Notch;
        public string FontFamilyName => string.Empty;
        public float FontSize => 0;

        public string Label => string.Empty;
        public bool FillLabelBackGround => false;
        public Color LabelColor => Color.FromArgb(255, 0, 0, 0);
        public Color LabelBackgroundColor => Color.FromArgb(255, 125, 125, 125);
        public int UniqueID => this.GetHashCode();
        public bool IsSelected => false;
        /// <summary>
        /// Null when the notch is not a geometry element or its geometry is not a polyline.
        /// </summary>
        public IPolyLine3D Polyline => (this.BaseNotch as IGeometryElementBase)?.Geometry as IPolyLine3D;
        #endregion

        public ICrossSection CrossSection { get; private set; }

        #region INotchDrawStrategyData Members

        public NotchType NotchType => this.BaseNotch.NotchType;


        public double NotchWidthUpper => this.BaseNotch.WidthUpper;


        public double NotchWidthLower => this.BaseNotch.WidthLower;


        public double NotchHeight => this.BaseNotch.Height;
        #endregion

        /// <summary>
        /// Neither constructor sets this; it is filled only through DataElement. DataElement must
        /// therefore be assigned before NotchType or the width and height properties are read.
        /// </summary>
        private INotch BaseNotch { get; set; }


        #region IModelItemPresenter Members

        public IModelItem DataElement {
            get => this.BaseNotch;
            // A value that is not an INotch stores null through the as cast.
            set => this.BaseNotch = value as INotch;
        }

        #endregion

        #region IPresenter Members

        public IDrawEntity PrepareDrawEntity() {
            // Returns null when the factory has no strategy for the notch type.
            IDrawStrategy drawStrategy = StrategyFactory.GetPointStrategy(this.TypeStrategy, true);
            return drawStrategy?.BuildDrawElement(this);
        }

        public IList<IDrawEntity> PrepareAssociatedDrawEntities() {
            return new List<IDrawEntity>();
        }

        #endregion
    }
}
