namespace SyneLin.MprlModel
{
  /// <summary>
  /// A library fastener: a bolt assembly, bolt, nut, washer or pin.
  /// </summary>
  public interface IMprlFastener : IMprlElement
  {
    FastenerType TypeOfFastener { get; set; }
    CI.CountryCode CountryCode { get; set; }
  }
}
