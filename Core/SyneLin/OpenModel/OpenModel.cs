// The joint-calculation library's open model (SyneLin.OpenModel): the
// materials, cross-sections and bolt assemblies a joint is built from, and the model's connection points. Only the members the
// program's joint builders set and the calculator reads.
namespace SyneLin.OpenModel
{
  /// <summary>
  /// A structural model in the open model's form: its points, members, steels, connection points
  /// with the connections' parts (ConnectionPoint[i] goes with Connections[i]), naming and origin.
  /// </summary>
  public class OpenModel
  {
    public System.Collections.Generic.List<Connection.ConnectionPoint> ConnectionPoint { get; set; } = new System.Collections.Generic.List<Connection.ConnectionPoint>();

    /// <summary>The parts of each connection point, in the order of ConnectionPoint.</summary>
    public System.Collections.Generic.List<Connection.ConnectionData> Connections { get; set; } = new System.Collections.Generic.List<Connection.ConnectionData>();

    public System.Collections.Generic.List<Geometry3D.Point3D> Point3D { get; set; } = new System.Collections.Generic.List<Geometry3D.Point3D>();

    public System.Collections.Generic.List<Model.Member1D> Member1D { get; set; } = new System.Collections.Generic.List<Model.Member1D>();

    public System.Collections.Generic.List<Material.MatSteel> MatSteel { get; set; } = new System.Collections.Generic.List<Material.MatSteel>();

    public System.Collections.Generic.List<Geometry3D.PolyLine3D> PolyLine3D { get; set; } = new System.Collections.Generic.List<Geometry3D.PolyLine3D>();

    public System.Collections.Generic.List<Geometry3D.LineSegment3D> LineSegment3D { get; set; } = new System.Collections.Generic.List<Geometry3D.LineSegment3D>();

    public System.Collections.Generic.List<Model.Element1D> Element1D { get; set; } = new System.Collections.Generic.List<Model.Element1D>();

    public System.Collections.Generic.List<CrossSection.CrossSection> CrossSection { get; set; } = new System.Collections.Generic.List<CrossSection.CrossSection>();

    public System.Collections.Generic.List<Loading.LoadGroupEC> LoadGroup { get; set; } = new System.Collections.Generic.List<Loading.LoadGroupEC>();

    public System.Collections.Generic.List<Loading.LoadCase> LoadCase { get; set; } = new System.Collections.Generic.List<Loading.LoadCase>();

    /// <summary>The code and settings of the program the model comes from; null where not given.</summary>
    public OriginSettings OriginSettings { get; set; }

    /// <summary>How the model's items are named for the program it comes from; null where not given.</summary>
    public ConnectivityData Connectivity { get; set; }

    public System.Collections.Generic.IEnumerable<Connection.ConnectionPoint> GetConnectionPoints()
    {
      return ConnectionPoint;
    }

    /// <summary>Adds an object to the model's list of its kind.</summary>
    public void AddObject(OpenElementId element)
    {
      GetList(element).Add(element);
    }

    /// <summary>The highest Id in the model's list of the object's kind; 0 when the list is empty.</summary>
    public int GetMaxId(OpenElementId element)
    {
      int max = 0;
      foreach (OpenElementId item in GetList(element))
      {
        max = System.Math.Max(max, item.Id);
      }

      return max;
    }

    private System.Collections.IList GetList(OpenElementId element)
    {
      switch (element)
      {
        case Geometry3D.Point3D _: return Point3D;
        case Geometry3D.PolyLine3D _: return PolyLine3D;
        case Geometry3D.LineSegment3D _: return LineSegment3D;
        case Model.Element1D _: return Element1D;
        case Model.Member1D _: return Member1D;
        case CrossSection.CrossSection _: return CrossSection;
        case Material.MatSteel _: return MatSteel;
        case Loading.LoadGroupEC _: return LoadGroup;
        case Loading.LoadCase _: return LoadCase;
        default: throw new System.ArgumentException($"The open model holds no list of {element.GetType().Name}.");
      }
    }
  }

    public enum Symmetry
    {
        Custom,
        SymmetricLeftRight,
        SymmetricUpDown
    }

    /// <summary>A bolt with its diameter, tensile stress area (m, m2) and grade material.</summary>
    public class BoltAssembly
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public double Diameter { get; set; }

        public double TensileStressArea { get; set; }

        public Material.Material BoltGrade { get; set; }
    }
}
