/*
 * Presents a plain geometric node drawn with the round point strategy at the node's own base
 * point. It keeps the global local axes and the view settings held by the base class.
 */
using CI.DataModel;
using CI.Geometry3D;
using CI.Geometry3D.GeometryModel;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.FaceStrategy;
using CI.GraphicModel.Strategy.PointStrategy;
using CI.PresentationStrategy;

namespace GALVENO.Presenter.Point {
    public class NodePresenter : NodePresenterBase {

        public NodePresenter(Node node)
            : this(node, null) {
        }

        public NodePresenter(Node node, IContainerStorage containerStorage)
            : base(containerStorage) {
            this.GeomNode = node;

            // Choosing Round here rather than Sphere sets which point strategy PrepareDrawEntity
            // looks up.
            ViewSetup.TypeStrategy = PointStrategyTypes.Round;
        }

        public override IPoint3D BasePoint => this.GeomNode.BasePoint;

        public override IModelItem ActualDataElement {
            get => this.GeomNode;
            // A value that is not a Node stores null, since the cast uses as.
            set => this.GeomNode = value as Node;
        }

        #region Private Properties
        private Node GeomNode { get; set; }
        #endregion

    }
}
