using SyneLin.Connections.Data;
using CI.StructModel.Libraries.Material;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The parameters of a rib operation: the member the ribs stand on (ParentBeam) and its plate,
  /// the part they rise from (BaseObject: a plate, or a member whose plate is found), their shape,
  /// size, number and spacing, side, distribution, material and weld, and for a tube the angles
  /// they stand at.
  /// </summary>
  public interface IRibParam
  {
    IConnectedBeam ParentBeam { get; }

    IPlate ParentPlate { get; }

    IConnectionPart BaseObject { get; }

    PlateShapeCode PlateShapeCode { get; }

    PlateSideCode PlateSide { get; }

    PositionCode DistributionCode { get; }

    double LengthPlate { get; }

    double HeightPlate { get; }

    double Thickness { get; }

    double OutWeldableLengthLeft { get; }

    double OutWeldableLengthRight { get; }

    double MarginPositionOfPlate { get; }

    double SpacingOfPlate { get; }

    int NumberOfPlates { get; }

    int PlacementType { get; }

    string MaterialPlate { get; }

    IWeldDataParam Weld { get; }

    int RibCount { get; }

    double StartAngle { get; }

    double AngleRange { get; }

    bool IncludeEndRib { get; }
  }
}
