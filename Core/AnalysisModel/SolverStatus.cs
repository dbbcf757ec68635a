using System.Collections.Generic;

namespace AnalysisModel
{
  /// <summary>
  /// The outcome of a solver run, as read from its status file.
  /// </summary>
  public class SolverStatus : ISolverStatus
  {
    public SolverStatus(string message, int messageId, StopReasonType stopReason, bool result, IDictionary<string, string> additionalInfo)
    {
      Message = message;
      MessageId = messageId;
      StopReason = stopReason;
      Result = result;
      AdditionalInfo = additionalInfo;
    }

    public string Message { get; }

    public int MessageId { get; }

    public StopReasonType StopReason { get; }

    public bool Result { get; }

    public IDictionary<string, string> AdditionalInfo { get; }
  }
}
