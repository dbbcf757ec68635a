using System.Collections.Generic;
using CI.DataModel;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// A 2D member of the structure (a plate): its 2D elements.
  /// </summary>
  public class Member2D : ModelItem, IMember2D
  {
    public IList<IElement2D> Elements2D { get; } = new List<IElement2D>();
  }
}
