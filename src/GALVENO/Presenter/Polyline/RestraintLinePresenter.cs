/*
 * Feeds a lateral restraint line to its draw strategy. The restraint supplies orientation, length,
 * spacing and begin and end points. The restrained member and a list of cross-section polylines
 * are passed through unchanged for the strategy to use. Radius and cross spacing are derived from
 * the restraint length, and the local axes come from the local coordinate system of the
 * restraint's own polyline, with global fallbacks. Offsets, rotations and scales are all fixed at
 * zero.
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
    public class RestraintLinePresenter : IPresenter, IRestraintLineDrawStrategyData {
        private ILTBRestraintLine baseRestraint;
        private IPolylineViewSetup polylineViewSetup;
        private IList<IPolyLine3D> member1DCrossSection;
        private IMember1D restrainedMember;

        /// <summary>
        /// Uses a fresh PolylineObjectViewSetup for the colour, while the other constructor takes
        /// the caller's setup instead.
        /// </summary>
        public RestraintLinePresenter(ILTBRestraintLine restraint, IList<IPolyLine3D> member1DCrossSection, IMember1D restrainedMember) {
            this.baseRestraint = restraint;
            this.polylineViewSetup = new PolylineObjectViewSetup();
            this.member1DCrossSection = member1DCrossSection;
            this.restrainedMember = restrainedMember;
        }

        public RestraintLinePresenter(ILTBRestraintLine restraint, IPolylineViewSetup polylineViewSetup, IList<IPolyLine3D> member1DCrossSection, IMember1D restrainedMember) {
            this.baseRestraint = restraint;
            this.polylineViewSetup = polylineViewSetup;
            this.member1DCrossSection = member1DCrossSection;
            this.restrainedMember = restrainedMember;
        }

        // --> Implementation of IPolylineDrawStrategyData:
        public Color Color => this.polylineViewSetup.Color;
        public System.Enum TypeStrategy => PolylineStrategyTypes.RestraintLine;
        public string FontFamilyName => string.Empty;
        public float FontSize => 0;
        public string Label => string.Empty;
        public bool FillLabelBackGround => false;
        public System.Windows.Media.Color LabelColor => System.Windows.Media.Color.FromArgb(255, 0, 0, 0);
        public System.Windows.Media.Color LabelBackgroundColor => System.Windows.Media.Color.FromArgb(255, 125, 125, 125);
        public int UniqueID => this.GetHashCode();
        public bool IsSelected => false;

        /// <summary>
        /// Null when the restraint is not a geometry element or its geometry is not a polyline.
        /// </summary>
        public IPolyLine3D Polyline => (this.baseRestraint as IGeometryElementBase)?.Geometry as IPolyLine3D;

        public Vector3D GetOffset(int index, bool begin) => new Vector3D(0, 0, 0);

        public double GetRotation(int index, bool begin) => 0;

        public double OffsetY => 0;
        public double OffsetZ => 0;
        public double RotationX => 0;
        public double ScaleY => 0;
        public double ScaleZ => 0;
        public double OffsetBegin => 0;
        public double OffsetEnd => 0;

        // --> Implementation of IRestraintLineDrawStrategyData:
        public LTBRestraintOrientation Orientation => this.baseRestraint.RestraintOrientation;

        /// <summary>
        /// Cross restraints use twice the radius as spacing, so a length of 200 gives radius 30 and
        /// spacing 60. All other types use the restraint's stored spacing.
        /// </summary>
        public double Spacing => this.baseRestraint.RestraintType == LTBRestraintType.Cross
            ? 2 * this.Radius
            : this.baseRestraint.Spacing;

        /// <summary>
        /// The radius is 15 percent of the restraint length, e.g. 0.15 × 200 = 30.
        /// </summary>
        public double Radius => 0.15 * this.baseRestraint.RestraintLength;

        public double Length => this.baseRestraint.RestraintLength;

        public IList<IPolyLine3D> Member1DCrossSection => this.member1DCrossSection;

        public virtual Vector3D LocalX {
            get {
                Vector3D localX = new Vector3D(1, 0, 0);

                // The matrix is computed only when the restraint is a geometry element with
                // polyline geometry. Otherwise, or when GetLCSMatrix returns null, global X is
                // returned.
                if (this.baseRestraint is IGeometryElementBase geoElement && geoElement.Geometry is IPolyLine3D polyLine) {
                    var matrix = GeomOperation.GetLCSMatrix(polyLine, 0);
                    if (matrix != null) localX = matrix.AxisX;
                }

                return localX;
            }
        }

        public virtual Vector3D LocalY {
            get {
                Vector3D localY = new Vector3D(0, 0, 1);

                // Takes the matrix's Z axis, not its Y axis, as LocalY. Global Z (0,0,1) is the
                // fallback under the same conditions as LocalX.
                if (this.baseRestraint is IGeometryElementBase geoElement && geoElement.Geometry is IPolyLine3D polyLine) {
                    var matrix = GeomOperation.GetLCSMatrix(polyLine, 0);
                    if (matrix != null) localY = matrix.AxisZ;
                }

                return localY;
            }
        }

        public IPointOnLine Begin => this.baseRestraint.BeginPoint;
        public IPointOnLine End => this.baseRestraint.EndPoint;


        public IMember1D RestrainedMember => restrainedMember;
        public IModelItem DataElement {
            get => this.baseRestraint;
            // A value that is not an ILTBRestraintLine stores null, after which the
            // restraint-based properties cannot be read.
            set => this.baseRestraint = value as ILTBRestraintLine;
        }




        public IDrawEntity PrepareDrawEntity() {
            IDrawStrategy drawStrategy = StrategyFactory.GetPointStrategy(this.TypeStrategy, true);
            // Returns null when the factory has no strategy for the restraint line type.
            return drawStrategy?.BuildDrawElement(this);
        }

        public IList<IDrawEntity> PrepareAssociatedDrawEntities() {
            return new List<IDrawEntity>();
        }
    }


}
