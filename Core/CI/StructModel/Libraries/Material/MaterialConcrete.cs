using CI.DataModel;

namespace CI.StructModel.Libraries.Material
{
  /// <summary>
  /// A concrete: its strength, modulus and unit mass.
  /// </summary>
  public class MaterialConcrete : ModelItem, IMatConcrete
  {
    public double Fc { get; set; }

    public double E { get; set; }

    public double Poisson { get; set; } = 0.2;

    public double UnitMass { get; set; } = 2500.0;
  }
}
