/*
 * Holds I-section sizes, sets defaults such as D 800e-3 and B 460e-3 on construction, and offers a
 * member-wise copy.
 */
namespace SyneLin.MprlModel.CrossSections
{
  public class CssISectionDimension : ICssDimensionISection
  {
    public CssISectionDimension()
    {
      Default();
    }

    public double D { get; set; }
    public double B { get; set; }
    public double tw { get; set; }
    public double tf { get; set; }
    public double rw { get; set; }
    public double tapperF { get; set; }
    public double r1 { get; set; }


    public object GetShallowCopy()
    {
      return MemberwiseClone();
    }

    /// <summary>
    /// Virtual and called from the constructor, so an override runs before the derived class's
    /// constructor body.
    /// </summary>
    protected virtual void Default()
    {
      B = 460e-3;
      D = 800e-3;
      tf = 50e-3;
      tw = 40e-3;
      rw = 50e-3;
      tapperF = 0;
      r1 = 0.1e-3;
    }
  }
}
