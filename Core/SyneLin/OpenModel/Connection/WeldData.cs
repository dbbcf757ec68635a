using System.Collections.Generic;

namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// A weld of a connection in the open model: the parts it joins (their OriginalModelIds), its ends,
  /// throat thickness, kind and material.
  /// </summary>
  public class WeldData
  {
    public int Id { get; set; }

    public string Name { get; set; }

    public List<string> ConnectedPartIds { get; set; }

    public Geometry3D.Point3D Start { get; set; }

    public Geometry3D.Point3D End { get; set; }

    public double Thickness { get; set; }

    public WeldType WeldType { get; set; }

    public string Material { get; set; }
  }
}
