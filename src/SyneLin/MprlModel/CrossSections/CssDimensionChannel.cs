/*
 * Channel sizes reuse every I-section value and default, adding two numbers that start at zero.
 */
namespace SyneLin.MprlModel.CrossSections
{
  public class CssDimensionChannel 
    : CssISectionDimension, ICssDimensionChannel
  {
    public double CentroidPosition { get; set; }
    public double Degrees { get; set; }
  }
}
