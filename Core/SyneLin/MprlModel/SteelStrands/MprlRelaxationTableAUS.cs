using System.Collections.Generic;

namespace SyneLin.MprlModel.SteelStrands
{
  /// <summary>
  /// A user's relaxation table of a prestressing steel by the AUS code.
  /// </summary>
  public class MprlRelaxationTableAUS : IMprlRelaxationTable
  {
    public bool UseCommonDeltatTable { get; set; }

    public IList<IMprlRatioRelaxationTable> RatioTable { get; } = new List<IMprlRatioRelaxationTable>();

    public IList<IMprlRatioDeltaTable> CommonDeltaTable { get; } = new List<IMprlRatioDeltaTable>();
  }
}
