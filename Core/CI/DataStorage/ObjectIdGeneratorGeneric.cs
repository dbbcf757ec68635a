using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace CI.DataStorage
{
  /// <summary>
  /// Gives the containers of an owner their Ids: 1, 2, ... for each owner.
  /// </summary>
  public class ObjectIdGeneratorGeneric
  {
    private readonly ConditionalWeakTable<object, StrongBox<int>> lastIds = new ConditionalWeakTable<object, StrongBox<int>>();

    public static ObjectIdGeneratorGeneric Instance { get; } = new ObjectIdGeneratorGeneric();

    public int GetNewId(object owner)
    {
      lock (lastIds)
      {
        StrongBox<int> last = lastIds.GetValue(owner, o => new StrongBox<int>(0));
        return ++last.Value;
      }
    }
  }
}
