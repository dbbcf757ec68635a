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
  }
}
