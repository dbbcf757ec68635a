namespace CI.DataModel
{
  /// <summary>
  /// An item of the structural data model, known in its container by its Id.
  /// </summary>
  public interface IModelItem
  {
    int Id { get; set; }

    string Name { get; set; }
  }
}
