namespace SyneLin.WsBase
{
  /// <summary>
  /// The answer of the workspace's data storage to opening or creating a project.
  /// </summary>
  public class StorageActionResult
  {
  }
}
