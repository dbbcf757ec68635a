using System.Collections.Generic;

namespace AnalysisModel
{
  /// <summary>
  /// The outcome of a solver run, as read from its status file.
  /// </summary>
  public interface ISolverStatus
  {
    /// <summary>
    /// Caption of the solver's message.
    /// </summary>
    string Message { get; }

    int MessageId { get; }

    StopReasonType StopReason { get; }

    /// <summary>
    /// True when the solver finished with no error.
    /// </summary>
    bool Result { get; }

    /// <summary>
    /// Further values of the status file by name, such as "LCsNotConverged".
    /// </summary>
    IDictionary<string, string> AdditionalInfo { get; }
  }
}
