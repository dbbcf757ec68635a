using CI.DataModel;

namespace CI.StructModel.Libraries.Material
{
  public class MatSteel : ModelItem, IMatSteel
  {
    public double fy { get; set; }

    public double fu { get; set; }

    public double E { get; set; }

    public double G { get; set; }

    public double Poisson { get; set; }

    public double UnitMass { get; set; } = 7850.0;

    public double ThermalExpansion { get; set; } = 1.2e-5;
  }
}
