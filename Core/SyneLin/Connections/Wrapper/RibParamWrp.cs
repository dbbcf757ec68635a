using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Wrapper
{
  /// <summary>
  /// The parameters the data of the library's Rib operation makes for a model: the ribs' material
  /// and thickness (0: the thickness of the plate they stand on). The data names no member or part
  /// the ribs stand on, nor their shape, size, number or weld, so those are none; the command then
  /// refuses the operation as not allowed for the selected part.
  /// </summary>
  public class RibParamWrp : ParamWrapper<RibData>, IRibParam
  {
    public RibParamWrp(IConnectionScriptEngine engine, RibData data)
      : base(engine, data)
    {
    }

    public IConnectedBeam ParentBeam => null;

    public IPlate ParentPlate => null;

    public IConnectionPart BaseObject => null;

    public PlateShapeCode PlateShapeCode => default;

    public PlateSideCode PlateSide => PlateSideCode.None;

    public PositionCode DistributionCode => default;

    public double LengthPlate => 0.0;

    public double HeightPlate => 0.0;

    public double Thickness => CommandData.Thickness;

    public double OutWeldableLengthLeft => 0.0;

    public double OutWeldableLengthRight => 0.0;

    public double MarginPositionOfPlate => 0.0;

    public double SpacingOfPlate => 0.0;

    public int NumberOfPlates => 0;

    public int PlacementType => 0;

    public string MaterialPlate => CommandData.PlateMaterialName;

    public IWeldDataParam Weld => null;

    public int RibCount => 0;

    public double StartAngle => 0.0;

    public double AngleRange => 0.0;

    public bool IncludeEndRib => false;
  }
}
