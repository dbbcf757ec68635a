namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's AddedMember operation.
  /// </summary>
  public class AddedMemberData : ConnectionCmdData
  {
    /// <summary>The settings text a template's user gives the added member.</summary>
    public string ADDITIONAL_SETTINGS { get; set; }
  }
}
