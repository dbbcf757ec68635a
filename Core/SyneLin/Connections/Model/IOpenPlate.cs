using CI.Geometry3D;
using CI.StructModel.Libraries.Material;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A plate of a connection: its id, name, thickness, material, system, outline and welds.
    /// </summary>
    public interface IOpenPlate
    {
        int UniqueId { get; }

        string Name { get; }

        double Thickness { get; }

        IMaterial Material { get; }

        /// <summary>The plate of the joint model this one stands for.</summary>
        IPlate Plate { get; }

        /// <summary>The welds on the plate.</summary>
        System.Collections.Generic.IList<IOpenWeld> MyWelds { get; }

        IRegion3D Geometry { get; }

        IMatrix44 LCS { get; }
    }
}
