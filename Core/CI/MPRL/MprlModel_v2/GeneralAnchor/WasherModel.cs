namespace CI.MPRL.MprlModel_v2.GeneralAnchor
{
  /// <summary>
  /// The washer at the head of a catalogue anchor (m).
  /// </summary>
  public record WasherModel(double Thickness);
}
