namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's DissipativeItemCommand operation: the part that is
  /// dissipative (its path) and the code's setting of the zone (a DissipativeZoneSetting).
  /// </summary>
  public class DissipativeItemCommandData : ConnectionCmdData
  {
    /// <summary>The dissipative member or plate: its path in the connection.</summary>
    public string DissipativeItemPath { get; set; }

    public object Setting { get; set; }
  }
}
