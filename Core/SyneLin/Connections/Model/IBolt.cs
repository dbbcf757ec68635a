namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A bolt of a grid.
  /// </summary>
  public interface IBolt : IConnector
  {
  }
}
