using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.Libraries.CrossSection.ThinWall
{
  /// <summary>
  /// A cold-formed omega (hat): Height, top flange UpperFlWidth, its foot flanges reaching Width
  /// overall; mirrored about its y axis by MirrorY.
  /// </summary>
  public class CrossSectionCFOmega : AbstractCrossSectionCF
  {
    public double Width { get; set; }

    public double UpperFlWidth { get; set; }

    public double Height { get; set; }

    public bool MirrorY { get; set; }

    protected override IEnumerable<List<(double Y, double Z)>> GetCenterlines()
    {
      double a = UpperFlWidth - Thickness, f = (Width - UpperFlWidth) / 2, hc = Height - Thickness;
      yield return Mirror(new List<(double Y, double Z)> { (-a / 2 - f, 0), (-a / 2, 0), (-a / 2, hc), (a / 2, hc), (a / 2, 0), (a / 2 + f, 0) }, false, MirrorY);
    }
  }
}
