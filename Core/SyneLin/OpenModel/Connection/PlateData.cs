namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// A plate of a connection in the open model: the open model's part it stands for (OriginalModelId), its
  /// outline in its own plane, origin and axes, and whether it is a negative volume (an opening).
  /// </summary>
  public class PlateData : OpenElementId
  {
    public int Id { get; set; }

    public string Name { get; set; }

    /// <summary>The thickness (m).</summary>
    public double Thickness { get; set; }

    /// <summary>The name of its steel in the open model's MatSteel.</summary>
    public string Material { get; set; }

    public string OriginalModelId { get; set; }

    public Geometry2D.Region2D Geometry { get; set; }

    public Geometry3D.Point3D Origin { get; set; }

    public Geometry3D.Vector3D AxisX { get; set; }

    public Geometry3D.Vector3D AxisY { get; set; }

    public Geometry3D.Vector3D AxisZ { get; set; }

    public bool IsNegativeObject { get; set; }
  }
}
