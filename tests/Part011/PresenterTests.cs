using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.GADrawingEntities;
using CI.Geometry3D;
using CI.GraphicModel;
using GALVENO.Presenter;
using GALVENO.Presenter.Segment;
using Xunit;

namespace ZalveVan.Tests.Part011
{
    public class PresenterTests
    {
        /// <summary>
        /// Dimension lines: aligned ones in the first layer, chains in the second; anything else in none.
        /// </summary>
        private sealed class DimensionsManager : IPresenterManager
        {
            public readonly Scene3D Scene = new Scene3D();
            public readonly Layer Aligned = new Layer(1, "Aligned");
            public readonly Layer Chains = new Layer(2, "Chains");

            public IPresenter GetPresenter(IModelItem dataElement) => dataElement switch
            {
                AlignedDimensionLine line => new AlignedDimensionPresenter(line),
                StationingDimensionLine chain => new StationingPresenter(chain),
                _ => null,
            };

            public IScene3D GetScene() => Scene;

            public ILayer GetLayer(IModelItem dataElement) => dataElement is AlignedDimensionLine ? Aligned : dataElement is StationingDimensionLine ? Chains : null;

            public void AddPresenter(Type type, Lazy<IPresenter> presenter) => throw new NotSupportedException();
        }

        private sealed class DimensionsPresenter : PresenterBase
        {
            private readonly IPresenterManager manager;

            public DimensionsPresenter(IDataModel model, IPresenterManager manager) : base(model, new Viewport())
            {
                this.manager = manager;
            }

            public override IPresenterManager GetPresenterManager() => manager;
        }

        private static AlignedDimensionLine Aligned(double length) => new AlignedDimensionLine
        {
            DimensionGeometry = new LineSegment3D { StartPoint = new Point3D(0, 0, 0), EndPoint = new Point3D(length, 0, 0) },
        };

        [Fact]
        public void APresenterFedAModelPlacesItsItemsInTheScenesLayers()
        {
            var model = new DataModel();
            var manager = new DimensionsManager();
            var presenter = new DimensionsPresenter(model, manager);
            int finished = 0;
            presenter.FinishedDrawing += (s, e) => finished++;

            var first = Aligned(2);
            var chain = new StationingDimensionLine();
            var node = new CI.Geometry3D.GeometryModel.Node();
            model.AddDataElement(first);
            model.AddDataElement(chain);
            model.AddDataElement(node);
            model.Notify();
            manager.Scene.DrawEntities();

            var placed = manager.Scene.GetEntity().ToDictionary(e => e.Item1.DataElement, e => e.Item2);
            Assert.Equal(2, placed.Count);
            Assert.Same(manager.Aligned, placed[first]);
            Assert.Same(manager.Chains, placed[chain]);
            Assert.Same(first, presenter.GetDrawEntity(first).DataElement);
            // An item no presenter draws is not drawn.
            Assert.Null(presenter.GetDrawEntity(node));
            Assert.Equal(1, finished);

            // A deleted item leaves the scene once its removal is drawn.
            model.DeletedDataList.Add(first);
            model.Notify();
            manager.Scene.RemoveEntities();
            Assert.Null(presenter.GetDrawEntity(first));
            Assert.Equal(new object[] { chain }, manager.Scene.GetEntity().Select(e => e.Item1.DataElement));
        }

        [Fact]
        public void AHiddenSceneTakesNoItemsAndShowsItsOwnAgain()
        {
            var model = new DataModel();
            var manager = new DimensionsManager();
            var presenter = new DimensionsPresenter(model, manager);
            presenter.HideScene();

            var line = Aligned(3);
            model.AddDataElement(line);
            model.Notify();
            manager.Scene.DrawEntities();
            Assert.Empty(manager.Scene.GetEntity());
            Assert.Null(presenter.GetDrawEntity(line));

            // While the scene may not be shown, showing it keeps it hidden.
            presenter.SceneCanBeShown = false;
            presenter.ShowScene(true);
            Assert.False(presenter.IsSceneShown());
            presenter.SceneCanBeShown = true;
            presenter.ShowScene(true);
            Assert.True(presenter.IsSceneShown());
        }
    }
}
