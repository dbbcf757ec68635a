namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A plate a fastener grid joins.
  /// </summary>
  public interface IConnectorGridPart
  {
    IPlate Plate { get; }
  }
}
