using System.Collections.Generic;

namespace SyneLin.GeometricItems
{
  /// <summary>
  /// A planar region of the plate editors: its outline and its openings.
  /// </summary>
  public class Region
  {
    public Polyline Outline { get; set; } = new Polyline();

    public List<Polyline> Openings { get; set; } = new List<Polyline>();
  }
}
