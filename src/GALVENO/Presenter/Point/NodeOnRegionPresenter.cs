/*
 * Presents a node lying on a region as a sphere placed at the node's point on that region. Its
 * local axes stay the base class's global X and Y, since this class derives none from geometry.
 */
using CI.BasicTypes.BaseEnums;
using CI.DataModel;
using CI.Geometry3D;
using CI.Geometry3D.GeometryModel;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.PointStrategy;
using CI.PresentationStrategy;

namespace GALVENO.Presenter.Point {
    public class NodeOnRegionPresenter : NodePresenterBase {
        public NodeOnRegionPresenter(NodeOnRegion nodeOnRegion)
            : this(nodeOnRegion, null) {
        }

        public NodeOnRegionPresenter(NodeOnRegion nodeOnRegion
            , IContainerStorage containerStorage)
            : base(containerStorage) {
            this.NodeOnRegion = nodeOnRegion;

            // The base constructor has already created the view setup, so the shape can be set
            // here.
            ViewSetup.TypeStrategy = PointStrategyTypes.Sphere;
        }

        public override IPoint3D BasePoint => this.NodeOnRegion.BasePointOnRegion;

        public override IModelItem ActualDataElement {
            get => this.NodeOnRegion;
            // Assigning anything that is not a NodeOnRegion stores null through the as cast.
            set => this.NodeOnRegion = value as NodeOnRegion;
        }


        #region Private Properties
        private NodeOnRegion NodeOnRegion { get; set; }

        #endregion

    }
}
