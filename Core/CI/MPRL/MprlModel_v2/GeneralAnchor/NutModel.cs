namespace CI.MPRL.MprlModel_v2.GeneralAnchor
{
  /// <summary>
  /// The nut of a catalogue anchor (m).
  /// </summary>
  public record NutModel(double Diameter, double DiagonalDiameter, double Height, double Thickness);
}
