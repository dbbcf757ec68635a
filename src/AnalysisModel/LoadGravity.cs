/*
 * Describes a gravity load, an acceleration along a global vector, and writes it as a GRAV line
 * with 0 before the acceleration and a trailing 0 field.
 */
using CI;
using System.Globalization;

namespace AnalysisModel
{
  public class LoadGravity : AnalysisElemBase 
  {
    public int ID { get; set; }

    public double Acceleration { get; set; }

    public double GlobalVecX { get; set; }
    public double GlobalVecY { get; set; }
    public double GlobalVecZ { get; set; }
    
    public override string ToString()
    {
      // The values here go through the plain DoubleToString helper rather than the formatted one.
      string accStr = NastranFormat.DoubleToString(Acceleration);
      string gVecX = NastranFormat.DoubleToString(GlobalVecX);
      string gVecY = NastranFormat.DoubleToString(GlobalVecY);
      string gVecZ = NastranFormat.DoubleToString(GlobalVecZ);

      return string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-8}{2,-8}{3,-8}{4,-8}{5,-8}{6,-8}{7,-8}",
                           "GRAV", ID, "0", accStr, gVecX, gVecY, gVecZ, "0");
    }
  }
}
