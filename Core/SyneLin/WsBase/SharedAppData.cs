namespace SyneLin.WsBase
{
  /// <summary>
  /// What the workspace's services share in one application: the dispatcher pool that draws their
  /// pictures (none unless the application sets one) and the special user modes it runs in.
  /// </summary>
  public static class SharedAppData
  {
    public static DispatcherPool DispatcherPool { get; set; }

    public static AppUserModeType AppUserMode { get; set; }

    public static bool IsAppUserMode(AppUserModeType mode)
    {
      return mode != AppUserModeType.None && (AppUserMode & mode) == mode;
    }
  }
}
