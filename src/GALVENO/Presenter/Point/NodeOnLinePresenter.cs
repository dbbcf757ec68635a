/*
 * Presents a node lying on a line so it can be drawn as a sphere. Its position is the node's point
 * on the line. Its local X and Y axes come from the local coordinate system of that point's
 * polyline, with global axes used when no system is returned.
 */
using CI.BasicTypes.BaseEnums;
using CI.DataModel;
using CI.Geometry3D;
using CI.Geometry3D.GeometryModel;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.PointStrategy;
using CI.PresentationStrategy;

namespace GALVENO.Presenter.Point {
    public class NodeOnLinePresenter : NodePresenterBase {
        public NodeOnLinePresenter(NodeOnLine nodeOnLine)
            : this(nodeOnLine, null) {
        }

        public NodeOnLinePresenter(NodeOnLine nodeOnLine, IContainerStorage containerStorage) : base(containerStorage) {
            this.NodeOnLine = nodeOnLine;

            // Runs after the base constructor has created the view setup, so ViewSetup is already
            // set when the sphere strategy is chosen here.
            ViewSetup.TypeStrategy = PointStrategyTypes.Sphere;
        }

        public override Vector3D LocalX {
            get {
                // LocalX and LocalY each rebuild the matrix on every read. If GetLCSMatrix returns
                // null they fall back to global X (1,0,0) and global Y (0,1,0).
                var lcsMatrix = GeomOperation.GetLCSMatrix(this.NodeOnLine.BasePointOnLine.PolyLine, 0);
                if (lcsMatrix == null) return new Vector3D(1, 0, 0);
                return lcsMatrix.AxisX;
            }
        }

        public override Vector3D LocalY {
            get {
                var lcsMatrix = GeomOperation.GetLCSMatrix(this.NodeOnLine.BasePointOnLine.PolyLine, 0);
                if (lcsMatrix == null) return new Vector3D(0, 1, 0);
                return lcsMatrix.AxisY;
            }
        }

        public override IPoint3D BasePoint => this.NodeOnLine.BasePointOnLine;

        public override IModelItem ActualDataElement {
            get => this.NodeOnLine;
            // A value that is not a NodeOnLine leaves the stored node null through the as cast.
            set => this.NodeOnLine = value as NodeOnLine;
        }

        #region Private Properties
        private NodeOnLine NodeOnLine { get; set; }
        #endregion

    }
}
