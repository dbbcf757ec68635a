namespace CI.Geometry3D
{
    /// <summary>
    /// A local coordinate system: its origin and its unit axes, given in the global system.
    /// </summary>
    public interface IMatrix44
    {
        IPoint3D Origin { get; }

        Vector3D AxisX { get; }

        Vector3D AxisY { get; }

        Vector3D AxisZ { get; }

        /// <summary>The point given in this system, in the global system.</summary>
        IPoint3D TransformToGCS(IPoint3D point);

        /// <summary>The global point in this system.</summary>
        IPoint3D TransformToLCS(IPoint3D point);

        /// <summary>The vector given in this system, in the global system.</summary>
        Vector3D TransformToGCS(Vector3D vector);

        /// <summary>The global vector in this system.</summary>
        Vector3D TransformToLCS(Vector3D vector);
    }
}
