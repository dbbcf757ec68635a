namespace CI.StructModel.Libraries.Fastener
{
  /// <summary>
  /// A washer (m).
  /// </summary>
  public interface IWasher
  {
    double InternalDiameter { get; set; }
    double ExternalDiameter { get; set; }
    double Thickness { get; set; }
  }
}
