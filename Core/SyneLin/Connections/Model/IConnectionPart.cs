namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A part of a connection (plate, weld, connector, ...): its ids, name, the parameters of the
  /// operation that made it, and whether the analysis takes it.
  /// </summary>
  public interface IConnectionPart
  {
    int UniqueId { get; set; }

    int Id { get; set; }

    /// <summary>The operation that made the part.</summary>
    int OperationId => 0;

    int OperationSubId => 0;

    string Name { get; set; }

    object Parameters { get; set; }

    bool IsValidForAnalysis { get; set; }
  }
}
