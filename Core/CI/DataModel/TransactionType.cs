namespace CI.DataModel
{
  /// <summary>
  /// The kind of a transaction opened on the container storage.
  /// </summary>
  public enum TransactionType
  {
    Read,
    Write,
    ReadWrite,
    ReadModify,
    Edit,
    Execution,
    READ_WRITE = ReadWrite
  }
}
