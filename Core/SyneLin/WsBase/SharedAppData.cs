namespace SyneLin.WsBase
{
  /// <summary>
  /// What the workspace's services share in one application: the dispatcher pool that draws their
  /// pictures (none unless the application sets one), its container and the special user modes it runs in.
  /// </summary>
  public static class SharedAppData
  {
    public static DispatcherPool DispatcherPool { get; set; }

    /// <summary>The application's container, from which the workspace's services resolve the shared managers.</summary>
    public static Unity.IUnityContainer Container { get; set; } = new Unity.UnityContainer();

    public static AppUserModeType AppUserMode { get; set; }

    public static bool IsAppUserMode(AppUserModeType mode)
    {
      return mode != AppUserModeType.None && (AppUserMode & mode) == mode;
    }
  }
}
