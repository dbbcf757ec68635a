using System.Collections.Generic;
using CI.DataModel;

namespace CI.StructModel.Loading
{
  public class LoadCase : ModelItem, ILoadCase
  {
    public LoadCaseType LoadType { get; set; }

    public LoadCaseSubType Type { get; set; }

    public VariableType Variable { get; set; }

    public ILoadGroup LoadGroup { get; set; }

    public IList<ILoadOnLine> LoadsOnLine { get; } = new List<ILoadOnLine>();

    public IList<IPointLoadOnLine> PointLoadsOnLine { get; } = new List<IPointLoadOnLine>();

    public bool IsSelfWeight => Type == LoadCaseSubType.SelfWeight || Type == LoadCaseSubType.Load_dead_include_self_weightA1_A2;
  }
}
