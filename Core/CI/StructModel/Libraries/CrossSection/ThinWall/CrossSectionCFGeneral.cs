using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.Libraries.CrossSection.ThinWall
{
  /// <summary>
  /// A cold-formed section of any centreline (Centerline).
  /// </summary>
  public class CrossSectionCFGeneral : AbstractCrossSectionCF
  {
    public IPolyLine2D Centerline { get; set; }

    protected override IEnumerable<List<(double Y, double Z)>> GetCenterlines()
    {
      yield return PolyLine2D.GetPoints(Centerline);
    }
  }
}
