using System;

namespace SyneLin.ConnectionCalculator
{
  /// <summary>
  /// A base plate's bearing on its concrete block (EN 1993-1-8, 6.2.5 and 6.3.2): the joint's bearing strength,
  /// the additional bearing width around the plate's walls and the stiffness of the block under the plate.
  /// </summary>
  public static class CalculatorConcreteBlock
  {
    /// <summary>
    /// The bearing strength of the joint, f_jd = beta_j alpha (factor f_ck) / gamma_c: the joint coefficient, the
    /// concentration factor (the block's area over the loaded one), the concrete's strength and its factor.
    /// </summary>
    public static double ConcreteBlockCompressiveResistance(double factor, double jointCoefficient, double concentrationFactor, double fck, double gammaC)
    {
      return jointCoefficient * concentrationFactor * factor * fck / gammaC;
    }

    /// <summary>The additional bearing width c = t sqrt(f_y / (3 f_jd gamma_M0)) of a plate of the thickness (6.5).</summary>
    public static double AdditionalBearingWidth(double thickness, double fy, double fjd, double gammaM0)
    {
      return thickness * Math.Sqrt(fy / (3.0 * fjd * gammaM0));
    }

    /// <summary>
    /// The block's subgrade modulus under a rigid plate of the bearing area (N/m3): E / ((1 - nu^2) 0.88 b), with
    /// b the width the block settles over, the square root of the area but no more than the plate's shorter side
    /// or the block's depth.
    /// </summary>
    public static double Kstiffness(double concreteE, double poisson, double area, double blockDepth, double shorterSide)
    {
      double width = Math.Min(Math.Sqrt(area), Math.Min(shorterSide, blockDepth));
      return concreteE / ((1.0 - (poisson * poisson)) * 0.88 * width);
    }
  }
}
