using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A grid of anchors through a base plate into a concrete block: the anchors' kind and ends, the
    /// base plate's contact with the concrete and how the base plate's shear is carried.
    /// </summary>
    public interface IOpenAnchorGrid : IOpenGrid
    {
        IConcreteBlock ConcreteBlock { get; }

        IOpenPlate BasePlate { get; }

        BasePlateContact BasePlateContact { get; }

        AnchorType AnchorTypeData { get; }

        ShearForceTransferMethods ShearForceTransfer { get; }

        IShearIron ShearIron { get; }

        double HeadedStudHeadDiameter { get; }

        double AnchorWasherPlateSize { get; }

        double AnchorHookLength { get; }

        double ReinforcementMandrelDiameter { get; }

        /// <summary>The face of the concrete block the grid's base plate bears on.</summary>
        int ConcreteBlockSurfaceId { get; }

        IOpenAnchorGrid CloneOpenAnchorGrid();
    }
}
