/*
 * Holds a tube's D and t, defaulting to 60.3e-3 and 3e-3, and copies itself member by member.
 */
using CI.DataModel;

namespace SyneLin.MprlModel.CrossSections
{
  public class CssDimensionCircularHollow
        : ICssDimensionCircularHollow
  {
    public CssDimensionCircularHollow()
    {
      Default();
    }

    public double D { get; set; }
    public double t { get; set; }
    public object GetShallowCopy()
    {
      return this.MemberwiseClone();
    }

    void Default()
    {
      D = 60.3e-3;
      t = 3e-3;
    }
  }
}
