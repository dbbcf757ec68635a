using System;
using CI.GraphicModel;

namespace CI.PresentationStrategy
{
  /// <summary>
  /// Stand-in for the 3D renderer's drawing strategies (the renderer is not here): every strategy
  /// builds an empty draw entity, which the presenters then tie to their items.
  /// </summary>
  public static class StrategyFactory
  {
    private static readonly IDrawStrategy Strategy = new EmptyStrategy();

    public static IDrawStrategy GetPointStrategy(Enum type, bool autoHideLabels = false)
    {
      return Strategy;
    }

    public static IDrawStrategy GetSegmentStrategy(Enum type)
    {
      return Strategy;
    }

    public static IDrawStrategy GetRegionStrategy(Enum type)
    {
      return Strategy;
    }

    public static IDrawStrategy GetGridStrategy(Enum type)
    {
      return Strategy;
    }

    private sealed class EmptyStrategy : IDrawStrategy
    {
      public IDrawEntity BuildDrawElement(IDrawStrategyData data)
      {
        return new DrawEntity();
      }
    }
  }
}
