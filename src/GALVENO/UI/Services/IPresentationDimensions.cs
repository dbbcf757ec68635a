namespace GALVENO.UI.Services
{
  /// <summary>
  /// Exposes a presentation's width and height as read-only integers.
  /// </summary>
  public interface IPresentationDimensions
  {
    int Width { get; }
    int Height { get; }
  }
}
