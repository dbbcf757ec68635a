namespace SyneLin.ConnectionService.Model
{
    /// <summary>A point or rotation of a plate's location in the joint's data (m, rad).</summary>
    public struct Point3D
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }
    }
}
