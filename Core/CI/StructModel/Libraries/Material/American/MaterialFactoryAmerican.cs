using System.Text.RegularExpressions;
using CI.DataModel;

namespace CI.StructModel.Libraries.Material.American
{
  /// <summary>
  /// Makes ASTM steels by their names (AISC 360 Manual Table 2-4): A36, A572, A992, A500, A529, each with its
  /// usual grade, or the grade its name gives in ksi ("Gr. 65"); a name that gives no known steel makes the default A36.
  /// </summary>
  public class MaterialFactoryAmerican : MaterialFactory
  {
    private const double Ksi = 6.894757e6;

    private static readonly (string Steel, double FyKsi, double FuKsi)[] Steels =
    {
      ("A36", 36, 58), ("A572", 50, 65), ("A992", 50, 65), ("A500", 46, 58), ("A529", 50, 70),
    };

    public MaterialFactoryAmerican(IContainerStorage storage, SyneLin.MPRL.IMprlManager mprlManager)
      : base(storage, mprlManager)
    {
    }

    /// <summary>The steel the name gives, named by it (kept in the storage where there is one).</summary>
    public override IMaterial CreateMatSteel(string name)
    {
      string text = (name ?? string.Empty).ToUpperInvariant();
      (string Steel, double FyKsi, double FuKsi) values = System.Array.Find(Steels, s => text.Contains(s.Steel));
      if (values.Steel == null)
      {
        values = Steels[0];
      }

      Match grade = Regex.Match(text, @"GR(?:ADE)?\.?\s*(\d{2})");
      double fy = grade.Success ? double.Parse(grade.Groups[1].Value) : values.FyKsi;
      double fu = grade.Success && fy > values.FyKsi ? values.FuKsi + (fy - values.FyKsi) : values.FuKsi;
      return Keep(new MatSteel { Name = name, fy = fy * Ksi, fu = fu * Ksi, E = 29000 * Ksi, Poisson = SteelPoisson });
    }
  }
}
