using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A grid of anchors in a concrete block under a base plate (see <see cref="IAnchorGrid"/>).
  /// </summary>
  public class AnchorGrid : FastenerGrid, IAnchorGrid
  {
    public AnchorType AnchorTypeData { get; set; }

    public IPlate BasePlate { get; set; }

    public BasePlateContact BasePlateContact { get; set; }

    public IConcreteBlock ConcreteBlock { get; set; }

    public int ConcreteBlockSurfaceId { get; set; }

    public ShearForceTransferMethods ShearForceTransfer { get; set; }

    public IShearIron ShearIron { get; set; }

    public double HeadedStudHeadDiameter { get; set; }

    public double AnchorWasherPlateSize { get; set; }

    public double WasherPlateThickness { get; set; }

    public double AnchorHookLength { get; set; }

    public double ReinforcementMandrelDiameter { get; set; }
  }
}
