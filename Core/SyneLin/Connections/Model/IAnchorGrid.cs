using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A grid of anchors through a base plate into a concrete block: the anchors' kind, the base plate, its
  /// contact with the block and how shear is carried to the block.
  /// </summary>
  public interface IAnchorGrid : IFastenerGrid
  {
    AnchorType AnchorTypeData { get; }

    IPlate BasePlate { get; }

    BasePlateContact BasePlateContact { get; }

    IConcreteBlock ConcreteBlock { get; }

    int ConcreteBlockSurfaceId { get; }

    ShearForceTransferMethods ShearForceTransfer { get; }

    IShearIron ShearIron { get; }

    double HeadedStudHeadDiameter { get; }

    double AnchorWasherPlateSize { get; }

    double WasherPlateThickness { get; }

    double AnchorHookLength { get; }

    double ReinforcementMandrelDiameter { get; }
  }
}
