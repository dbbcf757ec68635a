namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The data of the operation that made a connection part: its name and operation id.
  /// </summary>
  public interface IConnectionPartData
  {
    string Name { get; }

    int OperationId { get; set; }
  }
}
