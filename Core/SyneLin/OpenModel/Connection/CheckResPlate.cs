using System.Collections.Generic;

namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// A plate's check in the open model: its largest plastic strain (in units of 1e-4) and stress (MPa), the
  /// load case that gives them, whether it passed, and the plates it stands for.
  /// </summary>
  public class CheckResPlate
  {
    public string Name { get; set; }

    public double MaxStrain { get; set; }

    public double MaxStress { get; set; }

    public bool CheckStatus { get; set; }

    public int LoadCaseId { get; set; }

    public List<int> Items { get; set; }
  }
}
