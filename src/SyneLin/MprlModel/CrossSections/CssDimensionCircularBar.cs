/*
 * Holds one diameter, set to 60e-3 on construction; Copy and GetShallowCopy both return an
 * independent member-wise copy.
 */
using CI.DataModel;

namespace SyneLin.MprlModel.CrossSections
{
  public class CssDimensionCircularBar
      : ICssDimensionCircularBar
  {
    public CssDimensionCircularBar()
    {
      Default();
    }

    public double D { get; set; }

    public object Copy()
    {
      return this.MemberwiseClone();
    }

    private void Default()
    {
      D = 60e-3;
    }
    public object GetShallowCopy()
    {
      return this.MemberwiseClone();
    }
  }
}
