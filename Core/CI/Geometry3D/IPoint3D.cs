namespace CI.Geometry3D
{
  /// <summary>
  /// A point in 3D space.
  /// </summary>
  public interface IPoint3D : CI.DataModel.IModelItem
  {
    double X { get; set; }

    double Y { get; set; }

    double Z { get; set; }

    /// <summary>The vector from b to a.</summary>
    static Vector3D operator -(IPoint3D a, IPoint3D b) => new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
  }
}
