namespace SyneLin.WsBase
{
  /// <summary>
  /// The project the data provider registers its plug-ins for.
  /// </summary>
  public class ProjectInfo : IProjectInfo
  {
  }
}
