using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A concrete block that anchors are cast in: its id, material, depth and system; its top face
    /// lies in the system's XY plane.
    /// </summary>
    public interface IConcreteBlock
    {
        int UniqueId { get; }

        double Depth { get; }

        IMatrix44 LCS { get; }
    }
}
