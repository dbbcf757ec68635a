using System.Collections.Generic;

namespace SyneLin.MprlModel.SteelStrands
{
  /// <summary>
  /// The relaxation of a prestressing steel at one stress ratio, with its own time table.
  /// </summary>
  public interface IMprlRatioRelaxationTable
  {
    double Ratio { get; set; }

    double FinalRelaxation { get; set; }

    IList<IMprlRatioDeltaTable> DeltaTable { get; }
  }
}
