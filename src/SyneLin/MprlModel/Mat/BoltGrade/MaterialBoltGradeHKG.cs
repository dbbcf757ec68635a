using SyneLin.MprlModel.Material;

namespace SyneLin.MprlModel.Mat.BoltGrade
{
  /// <summary>
  /// Hong Kong bolt grade. It adds three forces in newtons on top of the general strengths in Pa.
  /// </summary>
  public class MaterialBoltGradeHKG
    : MaterialBoltGrade, IMprlMaterialBoltGradeHKG
  {
    double myPs;
    double myPbb;
    double myPt;


    /// <summary>
    /// The base constructor has already set General. This line replaces it with HKG, and the
    /// MaterialType assignment repeats the base value.
    /// </summary>
    public MaterialBoltGradeHKG()
    {
      MaterialType = MaterialType.Bolt;
      CountryCode = CI.CountryCode.HKG;
    }

    #region IMprlMaterialBoltGradeHKG properties

    /// <summary>
    /// <para>Prestress Ps in [N]</para>
    /// </summary>
    public double Ps
    {
      get { return myPs; }
      set
      {
        myPs = value;
      }
    }

    /// <summary>
    /// <para>Bolt tightening Pbb in [N]</para>
    /// </summary>
    public double Pbb
    {
      get { return myPbb; }
      set
      {
        myPbb = value;
      }
    }

    /// <summary>
    /// <para>Shank-nut force Pt in [N]</para>
    /// </summary>
    public double Pt
    {
      get { return myPt; }
      set
      {
        myPt = value;
      }
    }

    #endregion
  }
}
