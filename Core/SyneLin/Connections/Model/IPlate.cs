using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A plate of the joint model: the assembly it belongs to (a connected member or the joint),
    /// its shape kind and its system.
    /// </summary>
    public interface IPlate : IWeldable
    {
        object Assembly { get; }

        PartType PartType { get; }

        IMatrix44 LCS { get; }

        /// <summary>The plate's name for a report when it has none: its assembly's name with its own short name and number.</summary>
        string GetAssemblyNameCombinedWithShortPlateNameWithSequenceNumber();
    }
}
