using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A connection as its operations build it (see <see cref="IConnectionModel"/>).
  /// </summary>
  public class ConnectionModel : IConnectionModel
  {
    private readonly ConnectionModelServices services;

    public ConnectionModel()
      : this(0)
    {
    }

    public ConnectionModel(int builderVersion)
    {
      BuilderVersion = builderVersion;
      services = new ConnectionModelServices(this);
      Clashes = new ClashCollection(PlateWeldClashes);
    }

    public string Name { get; set; }

    public IDictionary<int, IConnectedBeam> Beams { get; } = new Dictionary<int, IConnectedBeam>();

    public IDictionary<int, IConnectedBeam> ConnectedBeams => Beams;

    public IDictionary<int, IConnectedBeam> Members => Beams;

    public IDictionary<int, IPlate> Plates { get; } = new Dictionary<int, IPlate>();

    public IDictionary<int, IWeld> Welds { get; } = new Dictionary<int, IWeld>();

    public IDictionary<int, IWeld> WeldableList => Welds;

    public IDictionary<int, IFastenerGrid> FastenerGrids { get; } = new Dictionary<int, IFastenerGrid>();

    public IDictionary<int, IWorkPlane> WorkPlanes { get; } = new Dictionary<int, IWorkPlane>();

    public IDictionary<int, IDissipativeZone> DissipativeZones { get; } = new Dictionary<int, IDissipativeZone>();

    public IDictionary<int, ILateralTorsionalRestraintArea> LateralTorsionalRestraintAreas { get; } = new Dictionary<int, ILateralTorsionalRestraintArea>();

    public IDictionary<int, IPlateWeldClash> PlateWeldClashes { get; } = new Dictionary<int, IPlateWeldClash>();

    public ICollection<IPlateWeldClash> Clashes { get; }

    public ICollection<IPlateWeldClash> CSInterfaceList => Clashes;

    public IDictionary<int, object> UserDefinedParameters { get; } = new Dictionary<int, object>();

    public IDictionary<int, object> ModifiableParams => UserDefinedParameters;

    public IDictionary<int, object> Params { get; } = new Dictionary<int, object>();

    public IDictionary<int, object> ParamsInt => Params;

    public IDictionary<int, object> PartToOperationIdMapping => Params;

    public ConnectionData ConnectionData { get; } = new ConnectionData();

    public string ScriptForTest { get; set; }

    public int BuilderVersion { get; }

    public int GeneratingIdeaConVersion { get; set; }

    public IDictionary<int, IConcreteBlock> ConcreteBlocks { get; } = new Dictionary<int, IConcreteBlock>();

    public ConnectionModelServices Builder => services;

    public ConnectionModelServices Object2Ds => services;

    public ConnectionModelServices Factory => services;

    public ConnectionModelServices Tools => services;

    public ConnectionModelServices FastenerBuilder => services;

    public IConnectedBeam GetPrimaryBeam(IScriptExecutionContext context, ISolidParam solidParam)
    {
      IConnectedBeam beam = solidParam.GetConnectedBeam();
      if (beam == null || !Beams.Values.Contains(beam))
      {
        throw new ArgumentException("The solid's member is not a member of the connection.", nameof(solidParam));
      }

      return beam;
    }

    public IConnectionModel GetModel() => this;

    public ConnectionModelServices GetPlateFactory() => services;

    public IPlate AddPlate(IConnectedBeam member, IPlate plate) => services.AddPlate(member, plate);

    public IPlate AddNewPlateSurface(IScriptExecutionContext context, IPlate plate) => services.AddPlate(null, plate);

    public void DeleteWeld(IWeld weld)
    {
      foreach (var entry in Welds.Where(w => w.Value == weld).ToList())
      {
        Welds.Remove(entry.Key);
      }
      foreach (var part in weld.Welded.OfType<IPlate>())
      {
        part.Welds.Remove(weld);
      }
    }

    public IEnumerable<IConnectedBeam> GetBeams() => Beams.Values;

    public IEnumerable<IConnectedBeam> GetMembers() => Beams.Values;

    public IEnumerable<IPlate> GetPlates() => Plates.Values;

    public IEnumerable<IWeld> GetWelds() => Welds.Values;

    public IEnumerable<IFastenerGrid> GetFastenerGrids() => FastenerGrids.Values;

    public IEnumerable<IFastenerGrid> GetFastenerGrids(IPlate plate) => FastenerGrids.Values.Where(g => g.Parts.Any(p => p.Plate == plate));

    public IEnumerable<IConcreteBlock> GetConcreteBlocks() => ConcreteBlocks.Values;

    public ICollection<IWeld> GetDetailableWelds() => Welds.Values.Where(w => w.WeldType != WeldTypeCode.NoWeld).ToList();

    public IEnumerable<IFastenerGrid> GetDetailableFasteners() => FastenerGrids.Values;

    public object GetOperations() => Params.Values.ToList();

    public IDictionary<int, IPlate> ConnectedPlates() => Plates;

    public IEnumerable<IConnectedBeam> GetOrderedBeams(IEnumerable<IConnectedBeam> beams) => beams.OrderBy(b => b.Id);

    public IEnumerable<IConnectedBeam> GetConnectedBeams(IEnumerable<IConnectedBeam> beams)
    {
      var connected = new HashSet<IConnectedBeam>();
      foreach (var weld in Welds.Values)
      {
        var owners = weld.Welded.OfType<IPlate>().Select(p => p.Beam).ToList();
        if (owners.Count == 2 && owners[0] != owners[1])
        {
          connected.UnionWith(owners.Where(o => o != null));
        }
      }
      foreach (var grid in FastenerGrids.Values)
      {
        var owners = grid.Parts.Select(p => p.Plate.Beam).Distinct().ToList();
        if (owners.Count > 1)
        {
          connected.UnionWith(owners.Where(o => o != null));
        }
      }
      return beams.Where(connected.Contains);
    }

    public IConnectedBeam GetMemberFromOperation(int operationId) => Beams.Values.FirstOrDefault(b => b.OperationId == operationId || b.Id == operationId);

    public IEnumerable<IConnectedBeam> GetTopologyModel() => Beams.Values;

    /// <summary>The point of the member's axis at its end in the joint (where it is cut out).</summary>
    public IPoint3D GetLocCutOutPoint(IConnectedBeam beam) => beam.Segment.EndPoint;

    public void InvalidateCache()
    {
      foreach (var beam in Beams.Values)
      {
        beam.CircumscribedBox = null;
      }
    }
  }
}
