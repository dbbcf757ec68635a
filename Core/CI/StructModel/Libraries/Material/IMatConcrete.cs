namespace CI.StructModel.Libraries.Material
{
  /// <summary>
  /// Concrete: its compressive strength (Pa) and density (kg/m3).
  /// </summary>
  public interface IMatConcrete : IMaterial
  {
    double Fc { get; set; }

    double UnitMass { get; set; }
  }
}
