using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A free region of the plane: its outline and openings.
  /// </summary>
  public class Region2D : ParametricRegion2D, IRegion2D
  {
    public Region2D()
    {
    }

    public Region2D(IPolyLine2D outline)
    {
      Outline = outline;
    }

    public IPolyLine2D Outline { get; set; } = new PolyLine2D();

    public IList<IPolyLine2D> Openings { get; set; } = new List<IPolyLine2D>();

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return new Contour(PolyLine2D.GetPoints(Outline));
      foreach (var opening in Openings)
      {
        yield return new Contour(PolyLine2D.GetPoints(opening), true);
      }
    }
  }
}
