/*
 * Carries a project's application state change together with that project's information.
 */
namespace SyneLin.WsBase
{
  public class WsApplicationEventArg
  {
    public enum WsAppState
    {
      ProjectOpened,
      ProjectClosing,
      ProjectChanged,
      ProjectSaving
    }

    public WsAppState State { get; set; }
    public IProjectInfo ProjectInfo { get; set; }
  }
}
