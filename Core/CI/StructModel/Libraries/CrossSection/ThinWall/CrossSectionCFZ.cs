using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.Libraries.CrossSection.ThinWall
{
  /// <summary>
  /// A cold-formed Z: web Height, flanges Width.
  /// </summary>
  public class CrossSectionCFZ : AbstractCrossSectionCF
  {
    public double Width { get; set; }

    public double Height { get; set; }

    public bool MirrorZ { get; set; }

    protected override IEnumerable<List<(double Y, double Z)>> GetCenterlines()
    {
      double bc = Width - Thickness / 2, hc = Height - Thickness;
      yield return Mirror(new List<(double Y, double Z)> { (-bc, -hc / 2), (0, -hc / 2), (0, hc / 2), (bc, hc / 2) }, MirrorZ, false);
    }
  }
}
