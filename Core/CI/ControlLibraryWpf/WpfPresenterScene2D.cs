namespace CI.ControlLibraryWpf
{
  /// <summary>
  /// The presenter of a 2D scene in WPF; its status tells which coordinate marks it shows.
  /// </summary>
  public class WpfPresenterScene2D
  {
    public enum StatusCoordShape
    {
      None
    }
  }
}
