using System.Collections.Generic;
using SyneLin.Connections.Data.PlateEditor;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The base of the stored data of an operation that makes plates: the plates' material, thickness
  /// and the editors' changes to their outlines.
  /// </summary>
  public class PlateDataBase : ConnectionPartDataBase
  {
    public string PlateMaterialName { get; set; }

    public double Thickness { get; set; }

    public List<PlateEditorData> PlateEditorData { get; set; } = new List<PlateEditorData>();
  }
}
