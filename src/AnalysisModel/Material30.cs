/*
 * Holds a subsoil-style material, with Winkler and Pasternak moduli, a nonlinearity flag and a
 * reduction factor under one ID, and writes it as a MAT30 line. Each property reads and writes its
 * own private field directly. The copy constructor duplicates all five fields from another
 * instance.
 */
using CI;
using CI.Geometry3D;
using CI.DataModel;
using System.Globalization;

namespace AnalysisModel
{
  public class Material30 : AnalysisElemBase, IMaterial30
  {
    /// <summary>
    /// Defaults are a zero id, zero moduli, a zero reduction factor and the nonlinear flag turned
    /// on.
    /// </summary>
    public Material30()
    {
      mid = 0;
      winklerModul = 0.0;
      pasternakModul = 0.0;
      flagNonlinear = true;
      reductionFactor = 0.0;
    }

    /// <summary>
    /// Reads the fields of src directly, so a null src throws a NullReferenceException.
    /// </summary>
    public Material30(Material30 src)
    {
      mid = src.mid;
      winklerModul = src.winklerModul;
      pasternakModul = src.pasternakModul;
      flagNonlinear = src.flagNonlinear;
      reductionFactor = src.reductionFactor;
    }

    private int mid;
    private double winklerModul;
    private double pasternakModul;
    private bool flagNonlinear;
    private double reductionFactor;

    public int ID
    {
      get
      {
        return mid;
      }
      set
      {
        mid = value;
      }
    }
    public double WinklerModul
    {
      get
      {
        return winklerModul;
      }
      set
      {
        winklerModul = value;
      }
    }
    public double PasternakModul
    {
      get
      {
        return pasternakModul;
      }
      set
      {
        pasternakModul = value;
      }
    }
    public bool FlagNonlinear
    {
      get
      {
        return flagNonlinear;
      }
      set
      {
        flagNonlinear = value;
      }
    }
    public double ReductionFactor
    {
      get
      {
        return reductionFactor;
      }
      set
      {
        reductionFactor = value;
      }
    }

    public override string ToString()
    {
      string valueStr1 = NastranFormat.DoubleToStringFormated(winklerModul);
      string valueStr2 = NastranFormat.DoubleToStringFormated(pasternakModul);
      // The flag is written as YES or NO, between the Pasternak modulus and the reduction factor.
      string nonLin = flagNonlinear ? "YES" : "NO";
      string valueStr3 = NastranFormat.DoubleToStringFormated(reductionFactor);

      return string.Format(CultureInfo.InvariantCulture,"{0,-8}{1,-8}{2,-8}{3,-8}{4,-8}{5,-8}","MAT30", ID, valueStr1, valueStr2, nonLin, valueStr3);
    }
  }
}
