using CI.DataModel;

namespace CI.Common.CheckMember
{
  /// <summary>
  /// A member as it is designed and checked: one or more members of the structure.
  /// </summary>
  public interface IDesignMember : IModelItem
  {
  }
}
