using System.Collections.Generic;

namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// A grid of bolts (or anchors) of a connection: the bolt assembly and its sizes (m), its grade, the grid's
  /// origin and axes, each bolt's position and the plates it joins (by id, and by the parts' OriginalModelIds).
  /// </summary>
  public class BoltGrid
  {
    public int Id { get; set; }

    public string BoltAssemblyName { get; set; }

    public double Diameter { get; set; }

    public double HeadDiameter { get; set; }

    public double DiagonalHeadDiameter { get; set; }

    public double HeadHeight { get; set; }

    public double BoreHole { get; set; }

    public double HoleDiameter { get; set; }

    public double TensileStressArea { get; set; }

    public double NutThickness { get; set; }

    public double AnchorLen { get; set; }

    public bool ShearInThread { get; set; }

    public Parameters.BoltShearType BoltInteraction { get; set; }

    public bool IsAnchor { get; set; }

    /// <summary>The bolt grade's name.</summary>
    public string Material { get; set; }

    public Geometry3D.Point3D Origin { get; set; }

    public Geometry3D.Vector3D AxisX { get; set; }

    public Geometry3D.Vector3D AxisY { get; set; }

    public Geometry3D.Vector3D AxisZ { get; set; }

    public List<Geometry3D.Point3D> Positions { get; set; }

    public List<int> ConnectedPlates { get; set; }

    public List<string> ConnectedPartIds { get; set; }
  }
}
