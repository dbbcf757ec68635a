using System.Collections.Generic;

namespace WelmeVan
{
  /// <summary>
  /// The refinement points of a meshed region.
  /// </summary>
  public class RefinePoints
  {
    public IList<RefinePoint> Points { get; } = new List<RefinePoint>();
  }
}
