namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's GeneralWeld operation: the weld, and the two parts it joins by
  /// their paths in the model (the part welded by its edges, a member or one of its plates or a plate, and the
  /// part whose surface it is welded to), the welded edges and where the weld lies.
  /// </summary>
  public class GeneralWeldData : ConnectionCmdData
  {
    public WeldData Weld { get; set; }

    public string WeldedMemberEdgePath { get; set; }

    public string WeldedPlateEdgePath { get; set; }

    public string WeldedMemberSurfacePath { get; set; }

    public string WeldedPlateSurfacePath { get; set; }

    /// <summary>The one welded edge of data from before the edges were a list (-1: none).</summary>
    public int WeldedEdgeInx { get; set; } = -1;

    public Integers WeldedEdgeIndexes { get; set; } = new Integers();

    public int SurfaceEdgeInx { get; set; }

    public GeneralWeldPlacement WeldPlacement { get; set; }
  }
}
