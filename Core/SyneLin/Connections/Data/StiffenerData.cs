namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of a stiffener operation: the member stiffened and the part it faces (by the
  /// operations that made them), where the stiffeners stand, their number, shape, side and
  /// position, size, plate steel and weld, and what a pre-design sets (its connected object and
  /// part, bearing distance, length).
  /// </summary>
  public class StiffenerData : PlateDataBase
  {
    public int ObjectId { get => OperationId; set => OperationId = value; }

    /// <summary>The operation that made the member stiffened.</summary>
    public int MemberOperationId { get; set; }

    /// <summary>The operation that made the part faced (0: none).</summary>
    public int ConnectedPartOperationId { get; set; }

    public string ConnectedObjectId { get; set; }

    public string ConnectedPartId { get; set; }

    public double Height { get; set; }

    public double HeightStep { get; set; }

    public double Count { get; set; } = 1;

    public PlateSideCode Side { get; set; } = PlateSideCode.UpperSide;

    public PlateShapeCode Shape { get; set; } = PlateShapeCode.Rectangular;

    public PositionCode Position { get; set; } = PositionCode.Auto;

    public double Gap { get; set; }

    public double Offset { get; set; }

    public double Angle { get; set; }

    public double ChamferSize { get; set; }

    public string PlateSteel { get; set; }

    public string BaseMetalName { get; set; }

    public StiffenerWeldData Weld { get; set; } = new StiffenerWeldData();

    public bool UseAutoWeld { get; set; }

    public double BearingToStiffenerDistance { get; set; }

    public double LengthOfStiffener { get; set; }
  }
}
