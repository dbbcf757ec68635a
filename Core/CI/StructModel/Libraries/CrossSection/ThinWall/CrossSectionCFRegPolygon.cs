using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.Libraries.CrossSection.ThinWall
{
  /// <summary>
  /// A cold-formed regular polygon of Vertices corners on the circle of Radius (to the centreline),
  /// its folds of the inner FoldRadius.
  /// </summary>
  public class CrossSectionCFRegPolygon : AbstractCrossSectionCF
  {
    public int Vertices { get; set; }

    public double FoldRadius { get; set; }

    protected override IEnumerable<List<(double Y, double Z)>> GetCenterlines()
    {
      yield return Enumerable.Range(0, Math.Max(Vertices, 3)).Select(i => (Radius * Math.Cos(2 * Math.PI * i / Vertices), Radius * Math.Sin(2 * Math.PI * i / Vertices))).ToList();
    }

    protected override bool Closed => true;

    protected override double BendRadius => FoldRadius;
  }
}
