using System.Collections.Generic;

namespace SyneLin.MprlModel.SteelStrands
{
  /// <summary>
  /// The relaxation of a prestressing steel at one stress ratio, with its own time table.
  /// </summary>
  public class MprlRatioRelaxationTable : IMprlRatioRelaxationTable
  {
    public double Ratio { get; set; }

    public double FinalRelaxation { get; set; }

    public IList<IMprlRatioDeltaTable> DeltaTable { get; } = new List<IMprlRatioDeltaTable>();
  }
}
