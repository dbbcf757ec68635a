using CI.Geometry3D;

namespace CI.GraphicModel.Strategy.RegionStrategy
{
  /// <summary>
  /// A text drawn at a point of an item.
  /// </summary>
  public class ElementLabel
  {
    public string Name { get; set; }

    public IPoint3D Position { get; set; }
  }
}
