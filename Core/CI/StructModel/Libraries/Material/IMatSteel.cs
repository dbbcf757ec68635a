namespace CI.StructModel.Libraries.Material
{
  /// <summary>
  /// Steel: yield and ultimate strengths, elastic and shear moduli and Poisson's ratio.
  /// </summary>
  public interface IMatSteel : IMaterial
  {
    double fy { get; set; }

    double fu { get; set; }

    double E { get; set; }

    double G { get; set; }

    double Poisson { get; set; }

    double GetYieldStrength() => fy;

    /// <summary>The yield strength for a plate of the thickness; the grades here give one value for every thickness.</summary>
    double GetFy(double thickness) => fy;

    /// <summary>The ultimate strength for a plate of the thickness.</summary>
    double GetFu(double thickness) => fu;

    /// <summary>A high-strength steel: yield strength above 460 MPa (EN 1993-1-12).</summary>
    bool IsHighStrengthSteel() => fy > 460e6 + 1.0;
  }
}
