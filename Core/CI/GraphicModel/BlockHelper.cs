using System.Windows.Media;

namespace CI.GraphicModel
{
  /// <summary>
  /// Stand-in for the 3D renderer's block definitions (the bolt, arrow and check-bolt symbols a
  /// viewport draws; the renderer is not here): nothing is drawn, so no block is defined.
  /// </summary>
  public static class BlockHelper
  {
    public static void RegisterBoltEntities(IViewport viewport, Color bolts)
    {
    }

    public static void RegisterArrowEntities(IViewport viewport, Color load, Color support)
    {
    }

    public static void RegisterCheckBoltEntities(IViewport viewport)
    {
    }
  }
}
