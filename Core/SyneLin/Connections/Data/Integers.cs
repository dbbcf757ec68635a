using System.Collections.Generic;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A list of whole numbers, as a command's data and a library item's property keep it (the indexes of a
  /// part's welded edges).
  /// </summary>
  public class Integers : List<int>
  {
  }
}
