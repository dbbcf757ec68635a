namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A grid of pins.
  /// </summary>
  public interface IPinGrid : IFastenerGrid
  {
  }
}
