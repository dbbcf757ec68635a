namespace AnalysisModel
{
  /// <summary>
  /// The analysis a connection's mesh setup asks for (MeshSetupData.AnalysisCheck), numbered as the connection
  /// header's analysis checks (stress 0, stiffness 1, max capacity 2, total capacity 3, fatigue 4, fire 5,
  /// horizontal tying 6, total capacity by load levels 7); the fatigue check by the stress ranges of the
  /// slip-resistant joint comes after them.
  /// </summary>
  public enum CheckType
  {
    FatigueAllNCS = 4,
    FatigueAllSFS = 8
  }
}
