namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The properties of a hooked anchor: how far its hook is turned about its shank (radians).
  /// </summary>
  public interface IHookProperties
  {
    double HookRotation { get; }
  }
}
