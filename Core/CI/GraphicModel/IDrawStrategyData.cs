namespace CI.GraphicModel
{
  /// <summary>
  /// What a drawing strategy draws an item from: its presenter.
  /// </summary>
  public interface IDrawStrategyData
  {
  }
}
