/*
 * Stores a bolt grade material's strengths and elongation as plain values without checks; the
 * constructor marks it as a bolt material with the General country code.
 */
using CI.DataModel;
using SyneLin.MprlModel.Material;

namespace SyneLin.MprlModel.Mat.BoltGrade
{
  public class MaterialBoltGrade 
    : MprlMaterialBase, IMprlMaterialBoltGrade
  {
    double fub;
    double fyb;
    double elongation;


    /// <summary>
    /// A derived constructor runs after this one and can replace CountryCode, as
    /// MaterialBoltGradeHKG does when it sets HKG.
    /// </summary>
    public MaterialBoltGrade()
    {
      MaterialType = MaterialType.Bolt;
      CountryCode = CI.CountryCode.General;
    }

    #region IMprlMaterialBoltGrade properties
    /// <summary>
    /// <para>Fub in [Pa]</para>
    /// </summary>
    public double Fub
    {
      get { return fub; }
      set
      {
        fub = value;
      }
    }

    /// <summary>
    /// <para>fyb in [Pa]</para>
    /// </summary>
    public double Fyb
    {
      get { return fyb; }
      set
      {
        fyb = value;
      }
    }

    /// <summary>
    /// <para>Elongation A5 </para>
    /// </summary>
    public double Elongation
    {
      get { return elongation; }
      set
      {
        elongation = value;
      }
    }

    #endregion
  }
}
