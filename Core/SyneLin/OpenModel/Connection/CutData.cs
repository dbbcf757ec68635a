namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// A cut of a member by a plane: a point of the plane, its normal, the side kept and the plane's offset.
  /// </summary>
  public class CutData
  {
    public Geometry3D.Point3D PlanePoint { get; set; }

    public Geometry3D.Vector3D NormalVector { get; set; }

    public CutOrientation Direction { get; set; }

    public double Offset { get; set; }
  }
}
