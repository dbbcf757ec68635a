namespace SyneLin.ConnectionService.Model
{
    /// <summary>A point or rotation of a plate's location in the joint's data (m, rad).</summary>
    public struct Point3D
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public static implicit operator Point3D(System.Windows.Media.Media3D.Point3D point) => new Point3D { X = point.X, Y = point.Y, Z = point.Z };
    }
}
