using System.Collections.Generic;
using CI.DataModel;

namespace CI.StructModel.Loading
{
  public class ResultClass : ModelItem, IResultClass
  {
    public TypeResultsClass Type { get; set; }

    public bool EvaluateCriticalEffects { get; set; }

    public IList<IModelItem> Items { get; } = new List<IModelItem>();
  }
}
