using System.Text.RegularExpressions;
using CI.DataModel;

namespace CI.StructModel.Libraries.Material
{
  public class MaterialFactory : IMaterialFactory
  {
    protected const double SteelPoisson = 0.3;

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

    /// <summary>
    /// The EN steel of the grade the name gives (EN 1993-1-1 Table 3.1, nominal values for t up to 40 mm: S235,
    /// S275, S355, S420, S450, S460), named by it; a name that gives no known grade makes the default S235.
    /// </summary>
    public virtual IMaterial CreateMatSteel(string name)
    {
      (int Grade, double Fy, double Fu)[] grades = { (235, 235e6, 360e6), (275, 275e6, 430e6), (355, 355e6, 490e6), (420, 420e6, 520e6), (450, 440e6, 550e6), (460, 460e6, 540e6) };
      Match match = Regex.Match(name ?? string.Empty, @"S\s*(\d{3})");
      int grade = match.Success ? int.Parse(match.Groups[1].Value) : 235;
      (int Grade, double Fy, double Fu) values = System.Array.Find(grades, g => g.Grade == grade);
      if (values.Grade == 0)
      {
        values = grades[0];
      }

      return Keep(new MatSteel { Name = name, fy = values.Fy, fu = values.Fu, E = 210e9, Poisson = SteelPoisson });
    }

    /// <summary>The steel with its shear modulus, kept in the storage where there is one.</summary>
    protected IMaterial Keep(MatSteel steel)
    {
      steel.G = steel.E / (2.0 * (1.0 + steel.Poisson));
      storage?.GetContainer<IMaterial>().Add(steel);
      return steel;
    }
  }
}
