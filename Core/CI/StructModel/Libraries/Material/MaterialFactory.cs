using CI.DataModel;

namespace CI.StructModel.Libraries.Material
{
  public class MaterialFactory : IMaterialFactory
  {
    private const double SteelPoisson = 0.3;

    private readonly ContainerStorage storage;

    public MaterialFactory(ContainerStorage storage)
    {
      this.storage = storage;
    }

    public IMaterial CreateMatSteel(int id)
    {
      return storage.Add<IMaterial>(new MatSteel { Id = id });
    }

    public IMatSteel CreateMatSteel(double fy, double E)
    {
      var steel = new MatSteel { fy = fy, E = E, Poisson = SteelPoisson };
      steel.G = E / (2.0 * (1.0 + steel.Poisson));
      storage.Add<IMaterial>(steel);
      return steel;
    }
  }
}
