using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.PointStrategy;
using CI.PresentationStrategy;
using GALVENO.Presenter;
using CI.StructModel.Loading;
using SyneLin.ConnectionPresenter.Structure;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;

namespace SyneLin.ConnectionPresenter.Presenters
{    
    /// <summary>
    /// Presenter of point load applied on line
    /// </summary>
    internal class PointLoadOnLinePresenter : IPresenter, IPointArrowsXYZDrawStrategyData
    {
        private PointLoadOnLineVM loadInPoint;
        private IConnectionPresenterSetup connectionPresentSetup;
        /// <summary>
        /// Default converters; either can be replaced through the properties below.
        /// </summary>
        private IValueConverter normalForceConverter = new CI.Common.UnitConverters.ForceConverter();
        /// <summary>
        /// Converter for bending moment
        /// </summary>
        private IValueConverter momentConverter = new CI.Common.UnitConverters.BendMomentConverter();

        /// <summary>
        /// resize factor for HD
        /// </summary>
        private double sizeFactor = 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="PointLoadOnLinePresenter"/> class. Initialization by model
        /// </summary>
        /// <param name="loadInPoint">point load on line</param>
        internal PointLoadOnLinePresenter(IConnectionPresenterSetup connectionPresentSetup, PointLoadOnLineVM loadInPoint)
        {
            this.loadInPoint = loadInPoint;
            this.connectionPresentSetup = connectionPresentSetup;
            this.DataElement = loadInPoint.LoadCase;
            // Loads are sized relative to the main element: a SizeOfMainElement of 25 gives a size
            // factor of 2.5. The value is read once, so later changes to the setup are not seen.
            this.sizeFactor = connectionPresentSetup.SizeOfMainElement / 10.0;
        }

        /// <summary>
        /// Gets color of geometry member
        /// </summary>
        public System.Windows.Media.Color Color => this.connectionPresentSetup.PaletteSetting.SteelLoad;
        public System.Windows.Media.Color ColorR => System.Windows.Media.Color.FromRgb(165, 42, 42);

        /// <summary>
        /// Gets type of basic strategy to create 3D object from Point
        /// </summary>
        public System.Enum TypeStrategy => PointStrategyTypes.PointLoadArrows3D;

        /// <summary>
        /// Gets name of font family name, for Label in Draw
        /// </summary>
        public string FontFamilyName => PresentersHelper.FontFamilyName;

        /// <summary>
        /// Gets or sets size of font for Label in Draw
        /// </summary>
        public float FontSize
        {
            get
            {
                return this.connectionPresentSetup.Report
                    ? PresentersHelper.NormalFontSizeReport
                    : PresentersHelper.SmallFontSize;
            }
        }

        /// <summary>
        /// Gets  users data for spatial point
        /// </summary>
        public string Label => string.Empty;

        /// <summary>
        /// Gets flag if is required draw background of label 
        /// </summary>
        public bool FillLabelBackGround => false;

        /// <summary>
        /// Gets color of label text
        /// </summary>
        public System.Windows.Media.Color LabelColor => System.Windows.Media.Color.FromArgb(255, 0, 0, 0);

        /// <summary>
        /// Gets color of label text's background
        /// </summary>
        public System.Windows.Media.Color LabelBackgroundColor => System.Windows.Media.Color.FromArgb(200, 200, 200, 200); 

        /// <summary>
        /// Gets unic ID of presenter, for entity. 
        /// </summary>
        public int UniqueID => this.GetHashCode();

        /// <summary>
        /// Gets a value indicating whether flag is geometry member is selected
        /// </summary>
        public bool IsSelected => false;

        /// <summary>
        /// Label of load is always visible
        /// </summary>
        public bool DisplayLabel => true;

        public bool ConstantSize => false;

        /// <summary>
        /// Not used while ConstantSize is false; it exposes the size factor for strategies that
        /// read it.
        /// </summary>
        public double ConstantSizeValue => sizeFactor;

        public double ConeLength => 0.3;

        public double RadiusDivider => 70;

        public double ValueX => this.loadInPoint.PointLoad.Fx;

        public double ValueY => this.loadInPoint.PointLoad.Fy;

        public double ValueZ => this.loadInPoint.PointLoad.Fz;

        public double ValueRX => this.loadInPoint.PointLoad.Mx;

        public double ValueRY => this.loadInPoint.PointLoad.My;

        public double ValueRZ => this.loadInPoint.PointLoad.Mz;


        /// <summary>
        /// Gets  scale factor for load visualization in HDV
        /// </summary>
        public double ScaleXYZ
        {
            get
            {
                // Scales so that the largest point load shown is drawn 2 * sizeFactor long. For
                // example, a size factor of 2.5 and a maximum of 50 give a scale of 0.1. A maximum
                // of zero gives an infinite scale.
                return 2.0 * this.sizeFactor / connectionPresentSetup.MaxValueForPresentation.PointLoad;
            }
        }
        
        /// <summary>
        /// Gets   offset along x axis in visualizatio in HDV
        /// </summary>
        public double OffsetX
        {
            get
            {
                // The eccentricities Ey and Ez are local to the polyline. They are rotated to
                // global only for GCS-direction loads, because MatrixLCS then carries no rotation.
                // For the other directions the matrix already rotates them.
                var offset = new Vector3D(0, this.loadInPoint.PointLoad.Ey, this.loadInPoint.PointLoad.Ez);
                if (this.loadInPoint.PointLoad.Direction == LoadDirection.ComponentInExactPointGCS)
                {
                    offset = this.loadInPoint.PolylineLCS.TransformToGCS(offset);
                }

                return offset.DirectionX;
            }
        }

        /// <summary>
        /// Gets  offset along y axis in visualizatio in HDV
        /// </summary>
        public double OffsetY
        {
            get
            {
                // Same offset as OffsetX; the three getters must stay in step.
                var offset = new Vector3D(0, this.loadInPoint.PointLoad.Ey, this.loadInPoint.PointLoad.Ez);
                if (this.loadInPoint.PointLoad.Direction == LoadDirection.ComponentInExactPointGCS)
                {
                    offset = this.loadInPoint.PolylineLCS.TransformToGCS(offset);
                }

                return offset.DirectionY;
            }
        }

        /// <summary>
        /// Gets   offset along z axis in visualizatio in HDV
        /// </summary>
        public double OffsetZ
        {
            get
            {
                // Same offset as OffsetX; the three getters must stay in step.
                var offset = new Vector3D(0, this.loadInPoint.PointLoad.Ey, this.loadInPoint.PointLoad.Ez);
                if (this.loadInPoint.PointLoad.Direction == LoadDirection.ComponentInExactPointGCS)
                {
                    offset = this.loadInPoint.PolylineLCS.TransformToGCS(offset);
                }

                return offset.DirectionZ;
            }
        }

        /// <summary>
        /// For GCS-direction loads the matrix keeps global axes and only moves the origin. For
        /// other loads it takes the polyline's local axes. In both cases the origin is placed at
        /// the relative position on the line.
        /// </summary>
        public IMatrix44 MatrixLCS
        {
            get
            {
                // [CBFEM-2676] align LCS of point type arrows also for direction GCS
                var matrix = this.loadInPoint.PointLoad.Direction == LoadDirection.ComponentInExactPointGCS
                   ? new Matrix44() : new Matrix44(this.loadInPoint.PolylineLCS);

                // use local CS of line on which the load is positioned
                var point = GeomOperation.GetPointOnPolyLine(this.loadInPoint.PointLoad.GeometryPolyLine,
                        this.loadInPoint.PointLoad.RelativePosition);
                ((IMatrix44)matrix).Origin = point;
                return matrix;
            }
        }

        /// <summary>
        /// Gets a value indicating whether is draw 3D object
        /// </summary>
        public bool Is3DArrow => true;

        /// <summary>
        /// Gets a value indicating whether is presentation reverted
        /// </summary>
        public bool InvertedPresentation
        {
            // Fx decides the arrow side only at interior positions with a non-zero Fx. Otherwise
            // the arrow is inverted only at the start of the line, so that it points into the
            // member.
            get
            {
                // Check of non-negligible force
                if (loadInPoint.PointLoad.RelativePosition > 0.0001 && loadInPoint.PointLoad.RelativePosition < 0.9999)
                {
                    // Not edge positions
                    if (System.Math.Abs(loadInPoint.PointLoad.Fx) > 1e-10)
                        // [CBFEM-4412] change from (loadInPoint.PointLoad.Fx < 0), PL with positiv Fx was not displayed correctly
                        return loadInPoint.PointLoad.Fx > 0;
                }
                // Normal position for zero Fx, reverse it for edge positions (then all directions are reverted)
                return loadInPoint.PointLoad.RelativePosition < 0.00000001;
            }
        }

        public bool OppositeDirection => false;

        /// <summary>
        /// Gets a value indicating whether draw, point load on side of plate
        /// </summary>
        public bool EdgeForces => this.loadInPoint.PointLoad.RelativePosition < 1e-08 || this.loadInPoint.PointLoad.RelativePosition > 0.99999;

        /// <summary>
        /// Gets a value indicating whether geom. support will be colored
        /// </summary>
        public bool SupportedEdgeForces => false;

        /// <summary>
        /// Gets color of edge
        /// </summary>
        public System.Windows.Media.Color SupportedEdgeColor => System.Windows.Media.Colors.Red;

        /// <summary>
        /// Gets or sets converter for FORCE
        /// </summary>
        public IValueConverter ForceUnitConverter
        {
            get { return this.normalForceConverter; }
            set { this.normalForceConverter = value; }
        }

        /// <summary>
        /// Gets or sets converter for MOMENT
        /// </summary>
        public IValueConverter MomentUnitConverter
        {
            get { return this.momentConverter; }
            set { this.momentConverter = value; }
        }

        public bool IsDisabled { get; set; }

        #region IPresenter Members

        /// <summary>
        /// Gets or sets user's datas connected with IPresenter
        /// </summary>
        public CI.DataModel.IModelItem DataElement { get; set; }

        /// <summary>
        /// Fixed global axes; the arrow orientation comes from MatrixLCS.
        /// </summary>
        public Vector3D GetLocalX() => new Vector3D(1, 0, 0);

        public Vector3D GetLocalY() => new Vector3D(0, 1, 0);

        /// <summary>
        /// Prepares computer graphic handle
        /// </summary>
        /// <returns>IDrawEntity</returns>
        public IDrawEntity PrepareDrawEntity()
        {
            var strategy = StrategyFactory.GetPointStrategy(this.TypeStrategy);
            if (strategy != null)
            {
                return strategy.BuildDrawElement(this);
            }

            return null;
        }

        /// <summary>
        /// Gets all associated DrawEntities (like load, nodes in simple cases).
        /// </summary>
        /// <returns>IList DrawEntity</returns>
        public IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            return null;
        }

        #endregion
    }
}
