using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.Libraries.CrossSection.ThinWall
{
  /// <summary>
  /// A cold-formed sigma: a lipped C (Width, Height, Lip) whose web folds in by B1 over its middle
  /// H2, the straight end parts H1 high.
  /// </summary>
  public class CrossSectionCFSigma : AbstractCrossSectionCF
  {
    public double Width { get; set; }

    public double Height { get; set; }

    public double H1 { get; set; }

    public double H2 { get; set; }

    public double B1 { get; set; }

    public double Lip { get; set; }

    public bool MirrorZ { get; set; }

    protected override IEnumerable<List<(double Y, double Z)>> GetCenterlines()
    {
      double bc = Width - Thickness, hc = Height - Thickness, cc = Lip - Thickness / 2;
      var web = new List<(double Y, double Z)> { (bc, -hc / 2), (0, -hc / 2), (0, -hc / 2 + H1), (B1, -H2 / 2), (B1, H2 / 2), (0, hc / 2 - H1), (0, hc / 2), (bc, hc / 2) };
      yield return Mirror(Lipped(web, cc), MirrorZ, false);
    }
  }
}
