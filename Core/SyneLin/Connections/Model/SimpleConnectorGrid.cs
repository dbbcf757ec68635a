using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A model's fastener grid as the code bridges and the checks take it: its connectors, plates and system,
  /// with the bolts' shear kind and the anchors' data where the grid has them.
  /// </summary>
  public class SimpleConnectorGrid : IOpenConnectorGrid, IOpenAnchorGrid
  {
    private class Part : IOpenConnectorGridPart
    {
      public IOpenPlate Plate { get; set; }
    }

    public SimpleConnectorGrid(IFastenerGrid grid)
    {
      Id = grid.Id;
      Fasteners = grid.Fasteners.ToList();
      ConnectedParts = grid.Parts.Select(p => (IOpenConnectorGridPart)new Part { Plate = new OpenPlate(p.Plate) }).ToList();
      LCS = grid.LCS;
      if (grid is IBoltGrid bolts)
      {
        ApplyInteractionBolt = bolts.ApplyInteractionBolt;
        ShearPlaneThread = bolts.ShearPlaneThread;
      }
      if (grid is IAnchorGrid anchors)
      {
        ConcreteBlock = anchors.ConcreteBlock;
        BasePlate = anchors.BasePlate == null ? null : new OpenPlate(anchors.BasePlate);
        BasePlateContact = anchors.BasePlateContact;
        AnchorTypeData = anchors.AnchorTypeData;
        ShearForceTransfer = anchors.ShearForceTransfer;
        ShearIron = anchors.ShearIron;
        HeadedStudHeadDiameter = anchors.HeadedStudHeadDiameter;
        AnchorWasherPlateSize = anchors.AnchorWasherPlateSize;
        AnchorHookLength = anchors.AnchorHookLength;
        ReinforcementMandrelDiameter = anchors.ReinforcementMandrelDiameter;
        ConcreteBlockSurfaceId = anchors.ConcreteBlockSurfaceId;
      }
    }

    public int Id { get; }

    public IList<IConnector> Fasteners { get; }

    public IList<IOpenConnectorGridPart> ConnectedParts { get; }

    public IMatrix44 LCS { get; }

    public bool ShearPlaneThread { get; }

    public BoltShearType ApplyInteractionBolt { get; }

    public IConcreteBlock ConcreteBlock { get; }

    public IOpenPlate BasePlate { get; }

    public BasePlateContact BasePlateContact { get; }

    public AnchorType AnchorTypeData { get; }

    public ShearForceTransferMethods ShearForceTransfer { get; }

    public IShearIron ShearIron { get; }

    public double HeadedStudHeadDiameter { get; }

    public double AnchorWasherPlateSize { get; }

    public double AnchorHookLength { get; }

    public double ReinforcementMandrelDiameter { get; }

    public int ConcreteBlockSurfaceId { get; }

    public IOpenAnchorGrid CloneOpenAnchorGrid() => (IOpenAnchorGrid)MemberwiseClone();
  }
}
