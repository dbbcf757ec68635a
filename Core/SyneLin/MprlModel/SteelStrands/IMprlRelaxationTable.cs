using System.Collections.Generic;

namespace SyneLin.MprlModel.SteelStrands
{
  /// <summary>
  /// A user's relaxation table of a prestressing steel: the final relaxation per stress ratio, with a time
  /// table per ratio or one common to all.
  /// </summary>
  public interface IMprlRelaxationTable
  {
    bool UseCommonDeltatTable { get; set; }

    IList<IMprlRatioRelaxationTable> RatioTable { get; }

    IList<IMprlRatioDeltaTable> CommonDeltaTable { get; }
  }
}
