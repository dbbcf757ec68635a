namespace SyneLin.OpenModel.Material
{
  /// <summary>
  /// A steel material of the open model: a material with its shear modulus (Pa) and Poisson's ratio.
  /// </summary>
  public class MatSteel : Material
  {
    public double G { get; set; }

    public double Poisson { get; set; }
  }
}
