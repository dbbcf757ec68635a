using CI.GraphicModel;

namespace CI.GraphicModel.Strategy.PointStrategy
{
  /// <summary>
  /// An anchor drawn with its washer, nuts and hook.
  /// </summary>
  public interface IAnchorAssemblyDrawStrategyData : IDrawStrategyData
  {
  }
}
