using System.Runtime.Serialization;

namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// Base of the library materials: kind, code, elastic and thermal values.
  /// </summary>
  public abstract class MprlMaterialBase : MprlElement, IMprlMaterial
  {
    public MaterialType MaterialType { get; set; }
    public CI.CountryCode CountryCode { get; set; }
    public double E { get; set; }
    public double G { get; set; }
    public double Poisson { get; set; }
    public double SpecificHeat { get; set; }
    public double ThermalConductivity { get; set; }
    public double ThermalExpansion { get; set; }
    public double UnitMass { get; set; }
  }
}
