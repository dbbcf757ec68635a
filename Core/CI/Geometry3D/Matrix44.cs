using System;

namespace CI.Geometry3D
{
    /// <summary>
    /// A local coordinate system held as its origin and three orthonormal axes in the global system.
    /// </summary>
    public class Matrix44 : IMatrix44
    {
        /// <summary>The global system.</summary>
        public Matrix44()
            : this(new Point3D(0, 0, 0), new Vector3D(1, 0, 0), new Vector3D(0, 1, 0), new Vector3D(0, 0, 1))
        {
        }

        public Matrix44(IMatrix44 other)
            : this(new Point3D(other.Origin.X, other.Origin.Y, other.Origin.Z), other.AxisX, other.AxisY, other.AxisZ)
        {
        }

        public Matrix44(IPoint3D origin, Vector3D axisX, Vector3D axisY, Vector3D axisZ)
        {
            Origin = origin;
            AxisX = axisX.Normalize;
            AxisY = axisY.Normalize;
            AxisZ = axisZ.Normalize;
        }

        public IPoint3D Origin { get; set; }

        public Vector3D AxisX { get; set; }

        public Vector3D AxisY { get; set; }

        public Vector3D AxisZ { get; set; }

        /// <summary>
        /// A system at the origin with x along axisX and y in the plane of axisX and axisY.
        /// </summary>
        public static Matrix44 CreateTranslation(IPoint3D origin, Vector3D axisX, Vector3D axisY)
        {
            Vector3D z = (axisX * axisY).Normalize;
            return new Matrix44(new Point3D(origin.X, origin.Y, origin.Z), axisX, z * axisX.Normalize, z);
        }

        public void SetOrigin(IPoint3D origin) => Origin = new Point3D(origin.X, origin.Y, origin.Z);

        public void SetXAxis(Vector3D axis) => AxisX = axis.Normalize;

        public void SetYAxis(Vector3D axis) => AxisY = axis.Normalize;

        public void SetZAxis(Vector3D axis) => AxisZ = axis.Normalize;

        public void SetToIdentity()
        {
            Origin = new Point3D(0, 0, 0);
            AxisX = new Vector3D(1, 0, 0);
            AxisY = new Vector3D(0, 1, 0);
            AxisZ = new Vector3D(0, 0, 1);
        }

        /// <summary>
        /// Turns the system's axes by the angle (radians, right-handed) about the axis through its origin.
        /// </summary>
        public void Rotate(double angle, Vector3D axis)
        {
            Vector3D k = axis.Normalize;
            AxisX = Rotated(AxisX, k, angle);
            AxisY = Rotated(AxisY, k, angle);
            AxisZ = Rotated(AxisZ, k, angle);
        }

        /// <summary>Turns the system's axes by the angle about the global axis through its origin.</summary>
        public void Rotate(double angle, Axis axis) => Rotate(angle, axis == Axis.X ? new Vector3D(1, 0, 0) : axis == Axis.Y ? new Vector3D(0, 1, 0) : new Vector3D(0, 0, 1));

        /// <summary>The point, given in the system's local coordinates, in global coordinates.</summary>
        public Point3D TransformToGCS(Point3D point) => new Point3D(TransformToGCS((IPoint3D)point));

        public IPoint3D TransformToGCS(IPoint3D point)
        {
            Vector3D v = TransformToGCS(new Vector3D(point.X, point.Y, point.Z));
            return new Point3D(Origin.X + v.DirectionX, Origin.Y + v.DirectionY, Origin.Z + v.DirectionZ);
        }

        public IPoint3D TransformToLCS(IPoint3D point)
        {
            Vector3D v = TransformToLCS(new Vector3D(point.X - Origin.X, point.Y - Origin.Y, point.Z - Origin.Z));
            return new Point3D(v.DirectionX, v.DirectionY, v.DirectionZ);
        }

        public Vector3D TransformToGCS(Vector3D vector)
        {
            return AxisX * vector.DirectionX + AxisY * vector.DirectionY + AxisZ * vector.DirectionZ;
        }

        public Vector3D TransformToLCS(Vector3D vector)
        {
            return new Vector3D(vector | AxisX, vector | AxisY, vector | AxisZ);
        }

        /// <summary>Rodrigues' rotation of v about the unit axis k.</summary>
        private static Vector3D Rotated(Vector3D v, Vector3D k, double angle)
        {
            double cos = Math.Cos(angle), sin = Math.Sin(angle);
            return v * cos + (k * v) * sin + k * ((k | v) * (1 - cos));
        }
    }
}
