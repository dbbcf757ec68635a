using System.Collections.Generic;

namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// A weld's check in the open model: its unity check (in percent), the load case that gives it,
  /// whether it passed, and the welds it stands for.
  /// </summary>
  public class CheckResWeld
  {
    public int Id { get; set; }

    public string Name { get; set; }

    public double UnityCheck { get; set; }

    public bool CheckStatus { get; set; }

    public int LoadCaseId { get; set; }

    public List<int> Items { get; set; }
  }
}
