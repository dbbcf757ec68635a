using System.Collections.Generic;
using CI.DataModel;

namespace CI.Common.CheckMember
{
  /// <summary>
  /// A member as it is designed and checked: one or more members of the structure.
  /// </summary>
  public interface IDesignMember : IModelItem
  {
    /// <summary>
    /// The members of the structure it is made of, in their order along it.
    /// </summary>
    IList<IModelItem> Members { get; }
  }
}
