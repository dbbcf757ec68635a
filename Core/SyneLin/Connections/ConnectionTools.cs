namespace SyneLin.Connections
{
  /// <summary>
  /// Part codes of a connection: an operation id (low 16 bits) with the number of the part the
  /// operation made (high 16 bits) in one number.
  /// </summary>
  public static class ConnectionTools
  {
    public static uint CreatePartCode(uint operationId, uint partId) => operationId + (partId << 16);

    public static uint GetOperationIdCode(uint code) => code & 0xFFFF;

    public static uint GetPartCode(uint code) => code >> 16;
  }
}
