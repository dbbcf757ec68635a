namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of an operation that bolts its plates: its fastening.
  /// </summary>
  public interface IBoltableData
  {
    FasteningData Fastening { get; }
  }
}
