namespace CI.Geometry3D
{
    /// <summary>
    /// A local coordinate system: its origin and its unit axes, given in the global system.
    /// </summary>
    public interface IMatrix44
    {
        IPoint3D Origin { get; set; }

        Vector3D AxisX { get; set; }

        Vector3D AxisY { get; set; }

        Vector3D AxisZ { get; set; }

        /// <summary>The point given in this system, in the global system.</summary>
        IPoint3D TransformToGCS(IPoint3D point);

        /// <summary>The global point in this system.</summary>
        IPoint3D TransformToLCS(IPoint3D point);

        /// <summary>The vector given in this system, in the global system.</summary>
        Vector3D TransformToGCS(Vector3D vector);

        /// <summary>The global vector in this system.</summary>
        Vector3D TransformToLCS(Vector3D vector);

        /// <summary>Turns the system's axes by the angle (rad) about the axis.</summary>
        void Rotate(double angle, Vector3D axis);

        /// <summary>Makes the system the global one (at the origin).</summary>
        void SetToIdentity();
    }
}
