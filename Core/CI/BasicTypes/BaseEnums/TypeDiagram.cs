namespace CI.BasicTypes.BaseEnums
{
  /// <summary>
  /// How a diagram along a member is filled.
  /// </summary>
  public enum TypeDiagram
  {
    LineStrokeDegradee
  }
}
