namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Properties of a weld that the code checks read.
  /// </summary>
  public static class OpenWeldExtensions
  {
    /// <summary>
    /// True when the weld joins the edge of one plate to the face of another (two plates that are
    /// not parallel): the edge it is laid along can buckle locally.
    /// </summary>
    public static bool IsConnectingEdgeSusceptibleToLocalBuckling(this IOpenWeld weld)
    {
      IWeldable[] parts = weld.ConnectedParts;
      return parts != null && parts.Length == 2 && parts[0] is IPlate first && parts[1] is IPlate second && !first.IsParallelTo(second);
    }
  }
}
