namespace SyneLin.WsBase
{
  /// <summary>
  /// The project an application event or a data view model concerns.
  /// </summary>
  public interface IProjectInfo
  {
  }
}
