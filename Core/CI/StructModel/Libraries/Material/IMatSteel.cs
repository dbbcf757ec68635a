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
  }
}
