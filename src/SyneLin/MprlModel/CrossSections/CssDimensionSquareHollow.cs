/*
 * Holds square hollow section sizes with the same defaults as the rectangular ones, except that B
 * equals D at 50e-3.
 */
using CI.DataModel;

namespace SyneLin.MprlModel.CrossSections
{
  public class CssDimensionSquareHollow 
    : ICssDimensionSquareHollow
  {
    public CssDimensionSquareHollow()
    {
      Default();
    }

    public double D { get; set; }
    public double B { get; set; }
    public double t { get; set; }
    public double r1 { get; set; }
    public double r2 { get; set; }
    public double d { get; set; }

    public object GetShallowCopy()
    {
      return this.MemberwiseClone();
    }

    private void Default()
    {
      D = 50e-3;
      B = 50e-3;
      r1 = 4e-3;
      t = 3e-3;
      // Derived after r1 and t are set, giving 7e-3; d is not set here and stays 0.
      r2 = r1 + t;
    }

  }
}
