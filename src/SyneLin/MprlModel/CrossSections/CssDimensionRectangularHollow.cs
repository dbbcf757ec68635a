/*
 * Holds rectangular hollow section sizes, fills them with defaults on construction, and offers a
 * member-wise copy.
 */
using CI.DataModel;

namespace SyneLin.MprlModel.CrossSections
{
  public class CssDimensionRectangularHollow
        : ICssDimensionRectangularHollow
  {
    public CssDimensionRectangularHollow()
    {
      Default();
    }

    public double D { get; set; }
    public double B { get; set; }
    public double t { get; set; }
    public double r1 { get; set; }
    public double r2 { get; set; }
    public object GetShallowCopy()
    {
      return this.MemberwiseClone();
    }

    private void Default()
    {
      D = 50e-3;
      B = 30e-3;
      r1 = 4e-3;
      t = 3e-3;
      // r2 is derived from r1 and t, so those must be assigned first: 4e-3 + 3e-3 gives 7e-3.
      r2 = r1 + t;
    }
  }
}
