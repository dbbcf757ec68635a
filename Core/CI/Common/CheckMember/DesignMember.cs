using System.Collections.Generic;
using CI.DataModel;

namespace CI.Common.CheckMember
{
  /// <summary>
  /// A designed member: the members of the structure it is made of, in their order along it.
  /// </summary>
  public class DesignMember : ModelItem, IDesignMember
  {
    public IList<IModelItem> Members { get; } = new List<IModelItem>();
  }
}
