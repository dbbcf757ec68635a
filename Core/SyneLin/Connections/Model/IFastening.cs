namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A fastening operation, by its name.
  /// </summary>
  public interface IFastening
  {
    string Name { get; }
  }
}
