using CI.GraphicModel;

namespace CI.GraphicModel.Strategy.PointStrategy
{
  /// <summary>
  /// A point item drawn as a sphere.
  /// </summary>
  public interface ISphereDrawStrategyData : IDrawStrategyData
  {
  }
}
