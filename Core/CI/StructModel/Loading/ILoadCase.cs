using System.Collections.Generic;
using CI.DataModel;

namespace CI.StructModel.Loading
{
  /// <summary>
  /// A load case: its kind, its group and the loads it holds.
  /// </summary>
  public interface ILoadCase : IModelItem
  {
    LoadCaseType LoadType { get; set; }

    LoadCaseSubType Type { get; set; }

    VariableType Variable { get; set; }

    ILoadGroup LoadGroup { get; set; }

    IList<ILoadOnLine> LoadsOnLine { get; }

    IList<IPointLoadOnLine> PointLoadsOnLine { get; }

    /// <summary>
    /// True when the case holds the structure's self weight.
    /// </summary>
    bool IsSelfWeight { get; }

    void SetName(string name);
  }
}
