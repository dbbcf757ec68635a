using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A connection: its members, plates, welds, fastener grids and clashes by id, the parameters of
  /// the operations that made them, and the services that add parts to it (Builder, Object2Ds,
  /// Factory, Tools, FastenerBuilder). Several names stand for one collection, as the library's
  /// callers name them: the members (Beams, ConnectedBeams, Members), the welds (Welds,
  /// WeldableList) and the clashes (PlateWeldClashes, and to add to, Clashes and CSInterfaceList).
  /// </summary>
  public interface IConnectionModel
  {
    string Name { get; set; }

    /// <summary>The bearing member's segment (the first member's where none bears; null with no member).</summary>
    ISegment3D GetMainBeamSegment() => (Beams.Values.FirstOrDefault(b => b.IsBearing) ?? Beams.Values.FirstOrDefault())?.Segment;

    IDictionary<int, IConnectedBeam> Beams { get; }

    IDictionary<int, IConnectedBeam> ConnectedBeams { get; }

    IDictionary<int, IConnectedBeam> Members { get; }

    IDictionary<int, IPlate> Plates { get; }

    IDictionary<int, IWeld> Welds { get; }

    IDictionary<int, IWeld> WeldableList { get; }

    IDictionary<int, IFastenerGrid> FastenerGrids { get; }

    IDictionary<int, IPlateWeldClash> PlateWeldClashes { get; }

    ICollection<IPlateWeldClash> Clashes { get; }

    ICollection<IPlateWeldClash> CSInterfaceList { get; }

    /// <summary>The parameters of the operations the user gave, by operation id.</summary>
    IDictionary<int, object> UserDefinedParameters { get; }

    IDictionary<int, object> ModifiableParams { get; }

    /// <summary>The operations' parameters by operation id, as the builder ran them.</summary>
    IDictionary<int, object> Params { get; }

    IDictionary<int, object> ParamsInt { get; }

    IDictionary<int, object> PartToOperationIdMapping { get; }

    ConnectionData ConnectionData { get; }

    string ScriptForTest { get; set; }

    int BuilderVersion { get; }

    int GeneratingIdeaConVersion { get; set; }

    ConnectionModelServices Builder { get; }

    ConnectionModelServices Object2Ds { get; }

    ConnectionModelServices Factory { get; }

    ConnectionModelServices Tools { get; }

    ConnectionModelServices FastenerBuilder { get; }

    /// <summary>
    /// The member an operation's solid belongs to; an error when the connection does not hold it.
    /// </summary>
    IConnectedBeam GetPrimaryBeam(IScriptExecutionContext context, ISolidParam solidParam);

    IConnectionModel GetModel();

    ConnectionModelServices GetPlateFactory();

    /// <summary>Adds the plate to the connection, as a plate of the member when one is given, and gives it back.</summary>
    IPlate AddPlate(IConnectedBeam member, IPlate plate);

    /// <summary>The fastener grids through the plate; null when none goes through it.</summary>
    IList<IFastenerGrid> GetConnectorGridByPlate(IPlate plate)
    {
      var grids = FastenerGrids.Values.Where(grid => grid.Parts.Any(part => part.Plate == plate)).ToList();
      return grids.Count > 0 ? grids : null;
    }

    IPlate AddNewPlateSurface(IScriptExecutionContext context, IPlate plate);

    void DeleteWeld(IWeld weld);

    IEnumerable<IConnectedBeam> GetBeams();

    IEnumerable<IConnectedBeam> GetMembers();

    IEnumerable<IPlate> GetPlates();

    PlateGroup GetParts() => new PlateGroup(Plates.Values);

    IEnumerable<IWeld> GetWelds();

    IEnumerable<IFastenerGrid> GetFastenerGrids();

    IEnumerable<IFastenerGrid> GetFastenerGrids(IPlate plate);

    IEnumerable<IConcreteBlock> GetConcreteBlocks();

    IDictionary<int, IConcreteBlock> ConcreteBlocks { get; }

    IDictionary<int, IWorkPlane> WorkPlanes { get; }

    /// <summary>The member the operation made (null if none).</summary>
    IConnectedBeam BeamByOperationId(int operationId) => Beams.Values.FirstOrDefault(b => b.OperationId == operationId);

    /// <summary>The part the operation made under the sub id (see ConnectionModelTools.GetIdentifier); null if none.</summary>
    IConnectionPart PartByOperationId(uint operationId, uint operationSubId) => Parts.Values.FirstOrDefault(p => p.OperationId == operationId && p.OperationSubId == operationSubId);

    /// <summary>The part by the identifier of its operation and sub-operation (ConnectionModelTools.GetIdentifier).</summary>
    IConnectionPart PartByOperationId(int identifier) => PartByOperationId(ConnectionModelTools.GetOperationId((uint)identifier), ConnectionModelTools.GetOperationSubId((uint)identifier));

    IEnumerable<IFastenerGrid> GetFastenerGridsOnPlate(IPlate plate) => GetFastenerGrids(plate);

    ICollection<IWeld> GetDetailableWelds();

    IEnumerable<IFastenerGrid> GetDetailableFasteners();

    object GetOperations();

    IDictionary<int, IPlate> ConnectedPlates();

    /// <summary>The members in order of their ids.</summary>
    IEnumerable<IConnectedBeam> GetOrderedBeams(IEnumerable<IConnectedBeam> beams);

    /// <summary>The members among the given that are connected to others of the connection (by a weld or a fastener grid).</summary>
    IEnumerable<IConnectedBeam> GetConnectedBeams(IEnumerable<IConnectedBeam> beams);

    IConnectedBeam GetMemberFromOperation(int operationId);

    /// <summary>The members as the topology reads them.</summary>
    IEnumerable<IConnectedBeam> GetTopologyModel();

    IPoint3D GetLocCutOutPoint(IConnectedBeam beam);

    void InvalidateCache();

    /// <summary>The fastener grids, as the analysis model names them.</summary>
    IDictionary<int, IFastenerGrid> ConnectorGrids => FastenerGrids;

    /// <summary>Every plate: the connection's and its members', by their ids.</summary>
    IDictionary<int, IPlate> AllPlates
    {
      get
      {
        var all = new Dictionary<int, IPlate>(Plates);
        foreach (IPlate plate in Beams.Values.SelectMany(b => b.Plates.Values))
        {
          all[plate.UniqueId] = plate;
        }
        return all;
      }
    }

    /// <summary>Every connector of the fastener grids, by its id.</summary>
    IDictionary<int, IConnector> AllConnectors
    {
      get
      {
        var all = new Dictionary<int, IConnector>();
        foreach (IConnector connector in FastenerGrids.Values.SelectMany(g => g.Connectors))
        {
          all[connector.UniqueId] = connector;
        }
        return all;
      }
    }

    /// <summary>Every part (members, plates, welds, fastener grids), by its id.</summary>
    IDictionary<int, IConnectionPart> Parts
    {
      get
      {
        var all = new Dictionary<int, IConnectionPart>();
        foreach (IConnectionPart part in Beams.Values.Cast<IConnectionPart>().Concat(AllPlates.Values).Concat(Welds.Values).Concat(FastenerGrids.Values))
        {
          all[part.UniqueId] = part;
        }
        return all;
      }
    }

    IDictionary<int, IDissipativeZone> DissipativeZones { get; }

    IDictionary<int, ILateralTorsionalRestraintArea> LateralTorsionalRestraintAreas { get; }

    /// <summary>The member the connection is analysed for: its bearing member, else its first.</summary>
    IConnectedBeam GetAnalysedBeam() => Beams.Values.FirstOrDefault(b => b.IsBearing) ?? Beams.Values.FirstOrDefault();

    /// <summary>The plates each connector joins, by the connector's id.</summary>
    IDictionary<int, IList<IPlate>> GetFastenerPlates()
    {
      var plates = new Dictionary<int, IList<IPlate>>();
      foreach (IFastenerGrid grid in FastenerGrids.Values)
      {
        foreach (IConnector connector in grid.Connectors)
        {
          plates[connector.UniqueId] = grid.Parts.Select(p => p.Plate).ToList();
        }
      }
      return plates;
    }

    /// <summary>The connection's temperature components in order, by their place from 1 (none without connection data).</summary>
    IDictionary<int, TemperatureComponent> TemperatureComponents
    {
      get
      {
        var components = new Dictionary<int, TemperatureComponent>();
        foreach (TemperatureComponent component in ConnectionData?.TemperatureComponents ?? new List<TemperatureComponent>())
        {
          components.Add(components.Count + 1, component);
        }
        return components;
      }
    }

    /// <summary>The temperature of the temperature component the plates belong to (the hottest where several), else the temperature given.</summary>
    double GetTemperatureFromConnectedPlatesTemperatureComponents(IList<IPlate> plates, double temperature)
    {
      var components = ConnectionData?.TemperatureComponents.Where(c => c.Parts.Any(p => plates.Contains(p as IPlate))).ToList();
      return components != null && components.Count > 0 ? components.Max(c => c.Temperature) : temperature;
    }
  }
}
