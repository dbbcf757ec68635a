// Stands in for the pipe through which the finite-element joint engine's solver program reports its
// iterations: that program is not had here (see CI.K2Solver.SolverRunner), so no message comes through
// the pipe; the service's start is reported to the callback as the solver would report its first step.
using SyneLin.Common;

namespace SyneLin.WsBase.CommunicationSupport
{
  public class SolverPipeControl
  {
    public SolverPipeControl(string pipeName, IWsCallback callback)
    {
      PipeName = pipeName;
    }

    public string PipeName { get; }

    public bool Connected { get; private set; }

    public void StartService(IWsCallback callback, string message, int calcCaseId, string calcCaseDescription, double progress, bool silent,
      string iterationText, string loadText, object state, bool showLoad)
    {
      Connected = true;
      if (!silent && callback != null)
        callback.RaiseProgress(progress, message, calcCaseDescription);
    }

    public void DisconnectPipe()
    {
      Connected = false;
    }
  }
}
