namespace CI.MPRL.MprlModel_v2.GeneralAnchor
{
  /// <summary>
  /// How a catalogue anchor behaves in tension: stiffnesses, limit force (N) and limit displacement (m).
  /// </summary>
  public record BehaviorInTensionModel(double Kt, double Flt, double Ktn, double Ult);
}
