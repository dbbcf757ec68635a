namespace CI.StructModel.Libraries.Fastener
{
  /// <summary>
  /// A pin (m).
  /// </summary>
  public interface IPin
  {
    double Diameter { get; set; }
    double HoleDiameter { get; set; }
    bool HasPinCap { get; set; }
    double PinCapDiameter { get; set; }
    double PinCapThickness { get; set; }
    double PinOverlap { get; set; }
  }
}
