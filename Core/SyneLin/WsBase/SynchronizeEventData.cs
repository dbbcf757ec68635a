namespace SyneLin.WsBase
{
  /// <summary>
  /// The answer of the data provider to the synchronization with the checked project.
  /// </summary>
  public class SynchronizeEventData
  {
  }
}
