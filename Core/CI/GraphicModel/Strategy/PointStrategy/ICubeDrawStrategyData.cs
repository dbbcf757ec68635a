using CI.GraphicModel;

namespace CI.GraphicModel.Strategy.PointStrategy
{
  /// <summary>
  /// A point item drawn as a cube.
  /// </summary>
  public interface ICubeDrawStrategyData : IDrawStrategyData
  {
  }
}
