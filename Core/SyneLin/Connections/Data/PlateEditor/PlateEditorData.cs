using System.Collections.Generic;

namespace SyneLin.Connections.Data.PlateEditor
{
  /// <summary>
  /// A plate editor's changes for the plates of one kind: the outline it gives them in their own
  /// system (its points) and what it holds on to.
  /// </summary>
  public class PlateEditorData
  {
    public ConnectionPartType PartType { get; set; }

    /// <summary>The edited outline's points in the plate's system (x, y).</summary>
    public List<double[]> Outline { get; set; } = new List<double[]>();

    public List<int> PlateEditorSourceItems { get; set; } = new List<int>();
  }
}
