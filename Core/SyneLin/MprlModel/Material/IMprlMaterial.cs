namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A library material: its kind, code, elastic and thermal values.
  /// </summary>
  public interface IMprlMaterial : IMprlElement
  {
    MaterialType MaterialType { get; set; }
    CI.CountryCode CountryCode { get; set; }
    double E { get; set; }
    double G { get; set; }
    double Poisson { get; set; }
    double SpecificHeat { get; set; }
    double ThermalConductivity { get; set; }
    double ThermalExpansion { get; set; }
    double UnitMass { get; set; }
  }
}
