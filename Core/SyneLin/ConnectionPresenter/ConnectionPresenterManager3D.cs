using System;
using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.StructModel.Structure;
using GALVENO.Presenter;
using SyneLin.ConnectionPresenter.Connection;
using SyneLin.ConnectionPresenter.Presenters;
using SyneLin.ConnectionPresenter.Structure;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionPresenter
{
  /// <summary>
  /// Gives each item of the connection's 3D view its presenter (one registered for the item's
  /// type first, else the one for its kind); every item is drawn in one scene on one layer.
  /// </summary>
  public class ConnectionPresenterManager3D : IPresenterManager
  {
    private readonly ILayer defaultLayer = new Layer(0, "Default");
    private readonly IScene3D scene3D = new Scene3D();
    private readonly Dictionary<Type, Lazy<IPresenter>> presenters = new Dictionary<Type, Lazy<IPresenter>>();
    private readonly IConnectionPresenterSetup setup;

    public ConnectionPresenterManager3D(IConnectionPresenterSetup connectionPresentSetup, IViewport viewport)
    {
      setup = connectionPresentSetup;
      Viewport = viewport;
    }

    public IViewport Viewport { get; }

    public void AddPresenter(Type type, Lazy<IPresenter> presenter)
    {
      presenters[type] = presenter;
    }

    public IPresenter GetPresenter(IModelItem dataElement)
    {
      if (dataElement != null && presenters.TryGetValue(dataElement.GetType(), out Lazy<IPresenter> registered))
      {
        registered.Value.DataElement = dataElement;
        return registered.Value;
      }
      switch (dataElement)
      {
        case BoltVM bolt:
          return new BoltPresenter(setup, bolt);
        case AnchorVM anchor:
          return new AnchorPresenter(setup, anchor);
        case PinVM pin:
          return new PinPresenter(setup, pin);
        case BoltedPlateVM boltedPlate:
          return new SlottedHoleDecorator(new PlatePresenter(setup, boltedPlate.BoltedPlate), boltedPlate.Fasteners);
        case ConcreteBlockVM concreteBlock:
          return concreteBlock.Geometry == null ? null : new ConcreteBlockPresenter(setup, concreteBlock.Geometry, concreteBlock.Subject);
        case IConnectedBeam beam:
          return beam.IsRod() ? new RodPresenter(setup, beam) : new ConnectedBeamPresenter(setup, beam);
        case IPlate plate:
          return new PlatePresenter(setup, plate);
        case IWeld weld:
          return weld.WeldType.HasFlag(WeldTypeCode.Intermittent) ? new IntermittentWeldPresenter(setup, weld, true) : new WeldPresenter(setup, weld, true);
        case ISolidBlock solid:
          return new SolidBlockPresenter(setup, solid);
        case IPlateWeldClash clash:
          return new PlateWeldClashPresenter(setup, clash);
        case MemberSectionVM section:
          return new MemberSectionPresenter(section, setup);
        case PointLoadOnLineVM load:
          return new PointLoadOnLinePresenter(setup, load);
        case ConnectionCube cube:
          return new ConnectionCubePresenter(cube, setup);
        case ISupportGeneral support:
          return new Presenters.PointSupportPresenter(support, setup);
        case IPoint3D point:
          return new StructuralPoint3DPresenter(point, setup);
        default:
          return null;
      }
    }

    public IScene3D GetScene()
    {
      return scene3D;
    }

    public ILayer GetLayer(IModelItem dataElement)
    {
      return defaultLayer;
    }
  }
}
