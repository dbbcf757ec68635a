namespace CI.StructModel.Structure
{
  /// <summary>
  /// The shape of an opening in a web.
  /// </summary>
  public enum WebOpeningShape
  {
    Rectangular,
    Circular
  }
}
