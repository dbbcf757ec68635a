using System.Linq;
using System.Windows;
using SyneLin.Connections;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Adds parts to a connection under the ids the connection gives them: plates (to a member when
  /// one is given), welds between two parts, fastener grids and temperature components.
  /// </summary>
  public class ConnectionModelServices
  {
    private readonly ConnectionModel model;

    public ConnectionModelServices(ConnectionModel model)
    {
      this.model = model;
    }

    /// <summary>Adds the plate to the connection (and to the member when one is given) and gives it back.</summary>
    public IPlate AddPlate(IConnectedBeam member, IPlate plate)
    {
      int id = NextId();
      plate.Id = id;
      plate.UniqueId = id;
      plate.PlateOrder = model.Plates.Count + 1;
      if (string.IsNullOrEmpty(plate.Name))
      {
        plate.Name = "P" + id;
      }
      if (member != null)
      {
        plate.Owner = member;
        int key = member.Plates.Count == 0 ? 1 : member.Plates.Keys.Max() + 1;
        member.Plates[key] = plate;
      }
      model.Plates[id] = plate;
      return plate;
    }

    public IPlate CreateRibPlate(IScriptExecutionContext context, IPlate plate) => AddPlate(null, plate);

    /// <summary>A weld of the parameters' kind joining the two parts (the part welded to first), added to the connection and to the plates' welds.</summary>
    public IWeld CreateWeld(IScriptExecutionContext context, IWeldable first, IWeldable second, IWeldDataParam param)
    {
      int id = NextId();
      var weld = new ConnectionWeld
      {
        Id = id,
        UniqueId = id,
        Name = "W" + id,
        Welded = new[] { first, second },
        WeldType = param?.WeldType ?? WeldTypeCode.Fillet,
        WeldMyAxis = param?.WeldMyAxis ?? WeldLinePlacemet.Centre,
        Param = param,
        Material = (first as IPlate)?.Material ?? first?.Material,
      };
      model.Welds[id] = weld;
      (first as IPlate)?.Welds.Add(weld);
      (second as IPlate)?.Welds.Add(weld);
      return weld;
    }

    /// <summary>The weld of the plate to the flange plate.</summary>
    public IWeld GetMainWeld(PlateSideCode side, IPlate flange, IPlate plate, IWeldDataParam weld) => CreateWeld(null, flange, plate, weld);

    /// <summary>Adds the plate to the connection as it stands: the plate is made on the flange's face of the coupled member.</summary>
    public IPlate IntersectPlateWithBeamFlangeCloseToCoupled(PlateSideCode side, IPlate plate) => AddPlate(null, plate);

    /// <summary>A grid of the connector through the parameters' plates, in the rectangle of the first plate.</summary>
    public IFastenerGrid CreateConnectorGrid(IScriptExecutionContext context, IConnectorGridParam param, Rect rectangle, IConnectorProperties connector, Rect limits)
    {
      int id = NextId();
      var grid = new FastenerGrid { Id = id, UniqueId = id, MinRectF = rectangle, ConnectorProperties = connector, Operation = param, BIMId = param.BIMId };
      foreach (var plate in param.ConnectorGridMyPlates)
      {
        grid.Parts.Add(new FastenerGridPart(plate));
      }
      model.FastenerGrids[id] = grid;
      return grid;
    }

    /// <summary>Ties the grid to the editor data that places its connectors.</summary>
    public void PrepareWeldFasteners(IFastenerGrid grid, object editor, IConnectorGridParam param)
    {
      if (editor != null)
      {
        grid.Operation = param ?? grid.Operation;
      }
    }

    public TemperatureComponent CreateTemperatureComponent(IScriptExecutionContext context)
    {
      var component = new TemperatureComponent { Id = "T" + (model.ConnectionData.TemperatureComponents.Count + 1) };
      model.ConnectionData.TemperatureComponents.Add(component);
      return component;
    }

    private int NextId()
    {
      int max = 0;
      foreach (var key in model.Plates.Keys.Concat(model.Welds.Keys).Concat(model.FastenerGrids.Keys).Concat(model.Beams.Keys))
      {
        max = System.Math.Max(max, key);
      }
      return max + 1;
    }
  }
}
