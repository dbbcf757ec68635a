using System.Collections.Generic;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// What a plate's editor works from: the ids of the parts the edited outline holds on to.
  /// </summary>
  public class PlateEditorSource
  {
    public IList<int> PlateGrips { get; } = new List<int>();
  }
}
