namespace SyneLin.MprlClient.ViewModel
{
  /// <summary>
  /// The level of an item of the library tree: a root (a store), a container of a kind of tables,
  /// a group of tables, a table.
  /// </summary>
  public enum Level
  {
    Root,
    Container,
    Group,
    Table
  }
}
