using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.Libraries.CrossSection.ThinWall
{
  /// <summary>
  /// A cold-formed circular hollow section of the outer Diameter.
  /// </summary>
  public class CrossSectionCFCHS : AbstractCrossSectionCF
  {
    public double Diameter { get; set; }

    protected override IEnumerable<List<(double Y, double Z)>> GetCenterlines()
    {
      double r = (Diameter - Thickness) / 2;
      yield return Enumerable.Range(0, 64).Select(i => (r * Math.Cos(2 * Math.PI * i / 64), r * Math.Sin(2 * Math.PI * i / 64))).ToList();
    }

    protected override bool Closed => true;

    protected override double BendRadius => 0;
  }
}
