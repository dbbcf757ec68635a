using CI.DataModel;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// A 2D element of the structure (a wall or a slab).
  /// </summary>
  public interface IElement2D : IModelItem
  {
  }
}
