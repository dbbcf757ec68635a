namespace CI.MPRL.MprlModel_v2.GeneralAnchor
{
  /// <summary>
  /// How a catalogue anchor behaves in shear: stiffnesses, limit force (N) and limit displacement (m).
  /// </summary>
  public record BehaviorInShearModel(double Ks, double Fls, double Ksn, double Uls);
}
