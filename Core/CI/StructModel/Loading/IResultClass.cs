using System.Collections.Generic;
using CI.DataModel;

namespace CI.StructModel.Loading
{
  /// <summary>
  /// A named group of load cases or combinations whose results are checked together.
  /// </summary>
  public interface IResultClass : IModelItem
  {
    TypeResultsClass Type { get; set; }

    /// <summary>True to check only the critical effects of the group, false to check every one.</summary>
    bool EvaluateCriticalEffects { get; set; }

    IList<IModelItem> Items { get; }
  }
}
