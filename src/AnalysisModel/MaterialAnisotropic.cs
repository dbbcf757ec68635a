/*
 * Links two material ids, MIDX and MIDY, under one ID together with a density for each direction,
 * and writes them as a MATSHRF line. Both densities start at 0.001. Setting DensY to NaN leaves
 * out both the MIDY and DensY fields.
 */
using CI;
using CI.Geometry3D;
using CI.DataModel;
using System.Globalization;

namespace AnalysisModel
{
  public class MaterialAnisotropic : AnalysisElemBase, IMaterialAnisotropic
  {
    public MaterialAnisotropic()
    {
      densx = 0.001;
      densy = 0.001;
    }

    private int mid;
    private int midx;
    private int midy;
    private double densx;
    private double densy;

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

    public int MIDX
    {
      get
      {
        return midx;
      }
      set
      {
        midx = value;
      }
    }

    public int MIDY
    {
      get
      {
        return midy;
      }
      set
      {
        midy = value;
      }
    }

    public double DensX
    {
      get
      {
        return densx;
      }
      set
      {
        densx = value;
      }
    }

    public double DensY
    {
      get
      {
        return densy;
      }
      set
      {
        densy = value;
      }
    }

    public override string ToString()
    {
      string valueStr1 = NastranFormat.DoubleToStringFormated(densx);
      // A NaN DensY blanks both the Y density and MIDY in the output.
      string valueStr2 = double.IsNaN(densy) ? "" : NastranFormat.DoubleToStringFormated(densy);
      string valueStr3 = double.IsNaN(densy) ? "" : midy.ToString();
      // The fields are written as ID, MIDX and DensX, then MIDY before DensY, which is not the
      // order in which the strings are built.
      return string.Format(CultureInfo.InvariantCulture,"{0,-8}{1,-8}{2,-8}{3,-8}{4,-8}{5,-8}","MATSHRF", mid, midx, valueStr1, valueStr3, valueStr2);
    }
  }

}
