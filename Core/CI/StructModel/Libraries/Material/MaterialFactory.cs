using CI.DataModel;

namespace CI.StructModel.Libraries.Material
{
  public class MaterialFactory : IMaterialFactory
  {
    private const double SteelPoisson = 0.3;

    private readonly IContainerStorage storage;

    public MaterialFactory(IContainerStorage storage)
    {
      this.storage = storage;
    }

    /// <summary>
    /// A factory adding to the storage's materials (the library's materials are named by the
    /// library the storage is opened over).
    /// </summary>
    public MaterialFactory(IContainerStorage storage, SyneLin.MPRL.IMprlManager mprlManager)
      : this(storage)
    {
    }

    public IMaterial CreateMatSteel(int id)
    {
      IMaterial steel = new MatSteel { Id = id };
      storage.GetContainer<IMaterial>().Add(steel);
      return steel;
    }

    public IMatSteel CreateMatSteel(double fy, double E)
    {
      var steel = new MatSteel { fy = fy, E = E, Poisson = SteelPoisson };
      steel.G = E / (2.0 * (1.0 + steel.Poisson));
      storage.GetContainer<IMaterial>().Add(steel);
      return steel;
    }
  }
}
