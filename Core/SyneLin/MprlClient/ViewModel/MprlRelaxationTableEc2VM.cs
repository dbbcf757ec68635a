using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SyneLin.MprlClient.ViewModel
{
  /// <summary>
  /// The relaxation table of a prestressing steel (EN 1992-1-1 3.3.2): the relaxation loss (%) by the
  /// ratio of the initial stress to the strength, edited in rows and written back to the table.
  /// </summary>
  public class MprlRelaxationTableEc2VM
  {
    private readonly IDictionary<double, double> data;

    public MprlRelaxationTableEc2VM(IDictionary<double, double> data)
    {
      this.data = data;
      LoadFromData();
    }

    public ObservableCollection<RelaxationRow> Rows { get; } = new ObservableCollection<RelaxationRow>();

    /// <summary>Fills the rows from the table, by ratio, dropping the edits.</summary>
    public void LoadFromData()
    {
      Rows.Clear();
      foreach (KeyValuePair<double, double> pair in data.OrderBy(p => p.Key))
      {
        Rows.Add(new RelaxationRow { Ratio = pair.Key, Delta = pair.Value });
      }
    }

    /// <summary>
    /// Writes the rows to the table; false, writing nothing, when a ratio is outside (0, 1] or
    /// repeated or a loss is negative.
    /// </summary>
    public bool SaveToData()
    {
      if (Rows.Any(r => r.Ratio <= 0.0 || r.Ratio > 1.0 || r.Delta < 0.0) || Rows.Select(r => r.Ratio).Distinct().Count() != Rows.Count)
      {
        return false;
      }
      data.Clear();
      foreach (RelaxationRow row in Rows)
      {
        data.Add(row.Ratio, row.Delta);
      }
      return true;
    }
  }
}
