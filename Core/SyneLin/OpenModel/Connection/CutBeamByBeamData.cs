namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// A member or plate (ModifiedObject) cut by another member or plate (CuttingObject), with the cut's method,
  /// side, plane, part and offset, and the weld it leaves.
  /// </summary>
  public class CutBeamByBeamData
  {
    public ReferenceElement ModifiedObject { get; set; }

    public ReferenceElement CuttingObject { get; set; }

    public bool IsWeld { get; set; }

    public double WeldThickness { get; set; }

    public WeldType WeldType { get; set; }

    public CutMethod Method { get; set; }

    public CutOrientation Orientation { get; set; }

    public DistanceComparison PlaneOnCuttingObject { get; set; }

    public CutPart CutPart { get; set; }

    public double Offset { get; set; }
  }
}
