using SyneLin.Connections;

namespace SyneLin.Connections.PDesign
{
  /// <summary>
  /// Helpers of the design strategies and the library commands.
  /// </summary>
  public static class StrategyHelper
  {
    /// <summary>True for an object that is there (TemplatesTools.Exist).</summary>
    public static bool HasValue<T>(this T instance) where T : class => instance.Exist();
  }
}
