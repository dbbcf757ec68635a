using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A slab Width x Height over a trapezoidal sheet whose ribs stand into it: each rib, SheetHeight
  /// high, SheetWidthA wide at its foot and SheetWidthB at its top, one every SheetWidthBTot, is a
  /// void of the slab.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class RectOnTrapezoidSheetNeg : ParametricRegion2D
  {
    public double Width { get; set; }

    public double Height { get; set; }

    public double SheetHeight { get; set; }

    public double SheetWidthA { get; set; }

    public double SheetWidthB { get; set; }

    public double SheetWidthBTot { get; set; }

    protected override IEnumerable<Contour> GetLocalContours()
    {
      yield return Rect(-Width / 2, 0, Width, Height);
      foreach (var y in RibCentres(Width, SheetWidthBTot))
      {
        yield return Polygon(new List<(double Y, double Z)> { (y - SheetWidthA / 2, 0), (y + SheetWidthA / 2, 0), (y + SheetWidthB / 2, SheetHeight), (y - SheetWidthB / 2, SheetHeight) }, hole: true);
      }
    }
  }
}
