namespace CI.DataModel
{
  /// <summary>
  /// An item of the structural data model. Its members come with the parts that call them.
  /// </summary>
  public interface IModelItem
  {
  }
}
