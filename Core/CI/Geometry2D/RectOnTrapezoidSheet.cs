using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
  /// <summary>
  /// A slab Width x Height on a trapezoidal sheet: the concrete fills the sheet's ribs, SheetHeight
  /// deep, SheetWidthA wide at the top and SheetWidthB at the bottom, one every SheetWidthBTot.
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class RectOnTrapezoidSheet : ParametricRegion2D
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
        yield return Polygon(new List<(double Y, double Z)> { (y - SheetWidthB / 2, -SheetHeight), (y + SheetWidthB / 2, -SheetHeight), (y + SheetWidthA / 2, 0), (y - SheetWidthA / 2, 0) });
      }
    }
  }
}
