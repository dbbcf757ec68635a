namespace CI.DataModel
{
  /// <summary>
  /// The items a view shows (see <see cref="DataModelBase"/>).
  /// </summary>
  public class DataModel : DataModelBase
  {
  }
}
