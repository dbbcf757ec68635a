using CI.DataModel;

namespace CI.StructModel.Loading
{
  /// <summary>
  /// A group of load cases.
  /// </summary>
  public interface ILoadGroup : IModelItem
  {
  }
}
