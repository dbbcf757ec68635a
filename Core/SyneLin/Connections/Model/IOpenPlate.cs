using CI.Geometry3D;
using CI.StructModel.Libraries.Material;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A plate of a connection: its id, name, thickness, material and system.
    /// </summary>
    public interface IOpenPlate
    {
        int UniqueId { get; }

        string Name { get; }

        double Thickness { get; }

        IMatSteel Material { get; }

        IMatrix44 LCS { get; }
    }
}
