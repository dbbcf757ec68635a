using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A grid of anchors of a connection's model: how it transfers the base plate's shear, and its
    /// shear lug where it has one.
    /// </summary>
    public interface IAnchorGrid
    {
        ShearForceTransferMethods ShearForceTransfer { get; }

        IShearIron ShearIron { get; }
    }
}
