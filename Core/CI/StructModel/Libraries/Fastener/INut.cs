namespace CI.StructModel.Libraries.Fastener
{
  /// <summary>
  /// A nut (m).
  /// </summary>
  public interface INut
  {
    double InternalDiameter { get; set; }
    double ExternalDiameter { get; set; }
    double Thickness { get; set; }
    double Diameter { get; set; }
  }
}
