using System.Collections.Generic;

namespace SyneLin.MprlModel.SteelStrands
{
  /// <summary>
  /// A user's relaxation table of a prestressing steel by the ACI code.
  /// </summary>
  public class MprlRelaxationTableACI : IMprlRelaxationTable
  {
    public bool UseCommonDeltatTable { get; set; }

    public IList<IMprlRatioRelaxationTable> RatioTable { get; } = new List<IMprlRatioRelaxationTable>();

    public IList<IMprlRatioDeltaTable> CommonDeltaTable { get; } = new List<IMprlRatioDeltaTable>();
  }
}
