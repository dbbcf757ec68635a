namespace SyneLin.WsBase
{
  /// <summary>
  /// What the workspace's services share in one application: the dispatcher pool that draws their
  /// pictures (none unless the application sets one).
  /// </summary>
  public static class SharedAppData
  {
    public static DispatcherPool DispatcherPool { get; set; }
  }
}
