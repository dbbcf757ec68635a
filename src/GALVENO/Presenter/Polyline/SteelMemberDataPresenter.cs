/*
 * Draws a steel member's check field as a diagram along the member. The member supplies the
 * polyline and its local coordinate systems, and the member data supplies the relative start and
 * end of the check field. Diagrams builds one diagram with two equal nodes at those positions, and
 * Matrix44 gives the strategy a frame at a given position. Normal derives a plane normal from the
 * member's first segment. Offsets and rotations are zero and scales are one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CI.BasicTypes.BaseEnums;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.FaceStrategy;
using CI.GraphicModel.Strategy.PointStrategy;
using CI.GraphicModel.Strategy.PolylineStrategy;
using CI.PresentationStrategy;
using CI.StructModel.Structure;

using Member1D = CI.StructModel.Structure.Member1D;

namespace GALVENO.Presenter.Polyline {
    public class SteelMemberDataPresenter : IPresenter, ICheckFieldDrawStrategyData {
        private ISteelMemberData memberData;
        private IMember1D member;


        public SteelMemberDataPresenter(ISteelMemberData memberData, IMember1D member) {
            this.memberData = memberData;
            this.member = member;
        }

        public IModelItem DataElement {
            get => this.memberData;
            set => this.memberData = value as ISteelMemberData;
        }

        #region IPolylineDrawStrategyData Members
        public System.Windows.Media.Color Color => System.Windows.Media.Colors.DarkOrange;
        public System.Enum TypeStrategy => PolylineStrategyTypes.SteelMemberData;
        public string FontFamilyName => "Tahoma";
        public float FontSize => 8.25f;
        public string Label => string.Empty;
        public bool FillLabelBackGround => false;
        public System.Windows.Media.Color LabelColor => System.Windows.Media.Color.FromArgb(255, 0, 0, 0);
        public System.Windows.Media.Color LabelBackgroundColor => System.Windows.Media.Color.FromArgb(255, 125, 125, 125);
        public int UniqueID => this.GetHashCode();
        public bool IsSelected => false;
        public float LineWeight => 0.5F;
        /// <summary>
        /// The polyline is read from the member, not from the member data, so the member passed to
        /// the constructor has to be set.
        /// </summary>
        public IPolyLine3D Polyline => this.member.Geometry;

        public Vector3D GetOffset(int index, bool begin) => new Vector3D(0, 0, 0);

        public double GetRotation(int index, bool begin) => 0;

        public double OffsetY => 0;
        public double OffsetZ => 0;
        public double RotationX => 0;
        public double ScaleY => 1;
        public double ScaleZ => 1;
        public double OffsetBegin => 0;
        public double OffsetEnd => 0;
        #endregion



        #region IDiagramDrawStrategyData Members
        public ICollection<DiagramData> Diagrams {
            get {
                // A new list is built on each read, holding one diagram with one region in this
                // presenter's dark orange. The two nodes carry the same value 0.5 and direction +Z
                // and sit at the check field's relative start and end, e.g. 0.2 and 0.7.
                DiagramData diagramData = new DiagramData(-1);
                diagramData.AddDiagramRegion(this.Color, 1.01);

                DiagramNode diagram1 = new DiagramNode();
                diagram1.RelDx = this.memberData.CheckFieldBegin.RelativePositionFromStart;
                diagram1.Direction = new Vector3D(0, 0, 1);
                diagram1.Value = 0.5;
                diagramData.AddDiagramNode(diagram1);

                DiagramNode diagram2 = new DiagramNode();
                diagram2.RelDx = this.memberData.CheckFieldEnd.RelativePositionFromStart;
                diagram2.Direction = new Vector3D(0, 0, 1);
                diagram2.Value = 0.5;
                diagramData.AddDiagramNode(diagram2);

                List<DiagramData> diagramList = new List<DiagramData>();
                diagramList.Add(diagramData);
                return diagramList;
            }
        }

        public IMatrix44 Matrix44(double dx) {
            // The as cast yields the same object as lcsOnPosition, so the scaling and origin shift
            // below change the returned matrix. With ScaleY and ScaleZ at 1 and OffsetY at 0, the
            // axes and origin keep their values.
            IMatrix44 lcsOnPosition = member.GetLcsOnPosition(dx);
            Matrix44 lcsMatrix = lcsOnPosition as Matrix44;
            lcsMatrix.AxisY = lcsMatrix.AxisY * this.ScaleY;
            lcsMatrix.AxisZ = lcsMatrix.AxisZ * this.ScaleZ;
            lcsMatrix.Origin = GeomOperation.Add(lcsMatrix.Origin,
                (lcsMatrix.AxisZ.Normalize * OffsetY));
            return lcsOnPosition;
        }

        public Vector3D Normal {
            get {
                Vector3D _normal = new Vector3D(0, 1, 0);


                Vector3D normal = _normal;

                IPolyLine3D polyline = Polyline;
                // A polyline without segments gives the default normal (0,1,0).
                if (polyline.Segments.Count() == 0)
                    return _normal;

                // Only the first segment is used: its direction is end minus start, and the loop
                // breaks at once.
                foreach (ISegment3D segment3D in polyline.Segments) {
                    normal = new Vector3D(segment3D.EndPoint.X - segment3D.StartPoint.X,
                        segment3D.EndPoint.Y - segment3D.StartPoint.Y,
                        segment3D.EndPoint.Z - segment3D.StartPoint.Z);

                    break;
                }

                var normal2 = new Vector3D(0, 0, 1); //case for vertical segments.

                // A direction parallel to global Z within 1e-05, such as a segment from (0,0,0) to
                // (0,0,3), returns the default normal (0,1,0) rather than being combined with Z.
                if (GeomOperation.IsCollinear(normal, normal2, 1e-05))
                    return _normal;
                // Otherwise the normal is the normalized product of the segment direction and
                // global Z.
                return (normal * normal2).Normalize;

            }
        }

        public TypeDiagram TypeDiagram => TypeDiagram.LineStrokeDegradee;
        #endregion


        public IDrawEntity PrepareDrawEntity() {
            IDrawStrategy drawStrategy = StrategyFactory.GetPointStrategy(this.TypeStrategy, true);
            // Returns null when the factory has no strategy for the steel member data type.
            return drawStrategy?.BuildDrawElement(this);
        }

        public IList<IDrawEntity> PrepareAssociatedDrawEntities() {
            return new List<IDrawEntity>();
        }
    }
}
