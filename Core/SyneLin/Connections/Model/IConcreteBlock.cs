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

        string Name { get; }

        double Depth { get; }

        CI.StructModel.Libraries.Material.IMatConcrete Material { get; }

        /// <summary>The block's top face, in the global system.</summary>
        IRegion3D Geometry { get; }

        IMatrix44 LCS { get; }
    }
}
