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
    }
}
