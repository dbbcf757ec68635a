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

    /// <summary>
    /// Appends the member of the structure (which the storage holds) to the design member, which
    /// takes the member's name when it has none.
    /// </summary>
    void AddMember(IModelItem member, IContainerStorage storage)
    {
      Members.Add(member);
      if (string.IsNullOrEmpty(Name))
      {
        Name = member.Name;
      }
    }
  }
}
