using System.Collections.Generic;
using CI.DataModel;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// A 2D member of the structure (a plate): its 2D elements.
  /// </summary>
  public interface IMember2D : IModelItem
  {
    IList<IElement2D> Elements2D { get; }
  }
}
