/*
 * Holds the sizes of an angle section as plain settable numbers, with defaults filled on
 * construction and a member-by-member copy.
 */
using CI.DataModel;

namespace SyneLin.MprlModel.CrossSections
{
  [System.Runtime.Serialization.DataContract]
  public class CssDimensionAngle
      : ICssDimensionAngle
  {
    public CssDimensionAngle()
    {
      Default();
    }

    [System.Runtime.Serialization.DataMember]
    public double D { get; set; }
    [System.Runtime.Serialization.DataMember]
    public double B { get; set; }
    [System.Runtime.Serialization.DataMember]
    public double t { get; set; }
    [System.Runtime.Serialization.DataMember]
    public double rw { get; set; }
    [System.Runtime.Serialization.DataMember]
    public double r2 { get; set; }
    [System.Runtime.Serialization.DataMember]
    public double Cx { get; set; }
    [System.Runtime.Serialization.DataMember]
    public double Cy { get; set; }

    /// <summary>
    /// Fills five values, e.g. D and B both 0.02 and t 0.003; Cx and Cy stay at 0 until a caller
    /// sets them.
    /// </summary>
    private void Default()
    {
      D = 0.02;
      B = 0.02;
      t = 0.003;
      rw = 0.004; //root fillet
      r2 = 0.002; //end fillet       
    }
    /// <summary>
    /// Every member is a double, so the copy shares no state with the original.
    /// </summary>
    public object GetShallowCopy()
    {
      return this.MemberwiseClone();
    }
  }
}
