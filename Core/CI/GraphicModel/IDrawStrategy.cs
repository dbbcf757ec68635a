namespace CI.GraphicModel
{
  /// <summary>
  /// Builds the draw entity of an item from its strategy data.
  /// </summary>
  public interface IDrawStrategy
  {
    IDrawEntity BuildDrawElement(IDrawStrategyData data);
  }
}
