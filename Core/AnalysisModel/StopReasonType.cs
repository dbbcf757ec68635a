namespace AnalysisModel
{
  /// <summary>
  /// Why the solver stopped, as its status file gives it.
  /// </summary>
  public enum StopReasonType
  {
    didNotStop,
    couldNotConverge,
    ucritExceeded,
    sol207MaxIter,
    otherError,
    notConverged,
    LocalPlasticityN4,
    SingularMatrix,
    SingularityDetected,
  }
}
