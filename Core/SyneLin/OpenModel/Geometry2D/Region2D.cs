using System.Collections.Generic;

namespace SyneLin.OpenModel.Geometry2D
{
  /// <summary>
  /// A region in a plane: its outline and openings.
  /// </summary>
  public class Region2D
  {
    public PolyLine2D Outline { get; set; }

    public List<PolyLine2D> Openings { get; set; } = new List<PolyLine2D>();
  }
}
