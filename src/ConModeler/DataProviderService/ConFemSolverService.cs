/*
 * Runs a batch of nonlinear FEM solver tasks on a background task. Each task launches one external
 * solver process, and the outcome of each run is read from an XML status file next to its input.
 * The cancellation token source, the set of running processes and the reader-writer lock are
 * fields that RunAnalysis creates fresh and shares with OnCancelAnalysis. The callback's
 * CancellationEvent triggers OnCancelAnalysis, which stops the loop and kills every registered
 * process. Progress and messages reach the callback through a named pipe, and ReleaseResources
 * disposes the shared objects when the batch ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AnalysisModel;
using CI;
using CI.Geometry3D;
using CI.K2Solver;
using SyneLin.Common;
using SyneLin.WsBase.CommunicationSupport;
using PrideZa.Diagnostics;

namespace ConModeler.DataProviderService
{
  /// <summary>
  /// CI.K2Solver.IConFemSolverService implementace.
  /// </summary>
  public class ConFemSolverService: IConFemSolverService, IDisposable
  {
    #region Fields 

    private IWsCallback wsCallBack;

    /// <summary>
    /// Created by each RunAnalysis call and cancelled by OnCancelAnalysis; it is null after
    /// ReleaseResources.
    /// </summary>
    private CancellationTokenSource cts;
    /// <summary>
    /// Holds the processes currently running, registered just before they start so OnCancelAnalysis
    /// can kill them; every access goes through solverListLock.
    /// </summary>
    private HashSet<Process> solverProcesses;
    private System.Threading.ReaderWriterLockSlim solverListLock;
    private readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("connectionchecks.confemsolverservice");

    #endregion

    #region Constructors 
    public ConFemSolverService(IWsCallback callback)
    {
      wsCallBack = callback;
    }

    #endregion

    #region Methods
    /// <summary>
    /// Run asynchronoulsy Dotted task for calculating results of FEM computations
    /// </summary>
    public Task RunAnalysis(IEnumerable<FemSolverServiceTask> solverTasks, bool silent)
    {
      ideaLogger.LogDebug("RunAnalysis");

      // Captured on the calling thread and reapplied inside the task and in each loop iteration,
      // because that code can run on pool threads with a different UI culture, and the resource
      // strings shown to the user depend on it.
      var culture = Thread.CurrentThread.CurrentUICulture;

      cts = new CancellationTokenSource();
      solverProcesses = new HashSet<Process>();
      solverListLock = new ReaderWriterLockSlim();

      return Task.Factory.StartNew(() =>
      {

        Thread.CurrentThread.CurrentUICulture = culture;

        // Subscribed inside the task and removed in the outer finally, so cancellation reaches
        // this run only while it executes; a null callback means there is no subscription.
        if (wsCallBack != null)
          wsCallBack.CancellationEvent += OnCancelAnalysis;
        try
        {
          // unique pipe name
          var pipeName = "K2fem" + Guid.NewGuid().ToString().Substring(0, 8);
          ideaLogger.LogDebug("RunAnalysis solver pipe '" + pipeName + "'");

          var parallelOptions = new ParallelOptions();

          double ptask = solverTasks.Count();
          double itask = 0;

          // Runs one task at a time: each solver process is started and awaited before the next
          // begins, which is also why itask is updated without synchronization.
          parallelOptions.MaxDegreeOfParallelism = 1;

          // A cancelled token stops the loop from starting further tasks and makes it throw
          // OperationCanceledException, which is caught below.
          parallelOptions.CancellationToken = cts.Token;

          Parallel.ForEach(solverTasks, parallelOptions, (model) =>
          {

            ideaLogger.LogDebug(string.Format("RunAnalysis : CalcCaseId = {0}, input file : '{1}'", model.CalcCaseId, model.SolverInputFile));

            model.SolverTaskStatus.CurrentStatus = SolverTaskStatus.StatusFlags.RUNNING;
            Thread.CurrentThread.CurrentUICulture = culture;


            parallelOptions.CancellationToken.ThrowIfCancellationRequested();

             

            var analysisMessage = Properties.Resources.NonlinearAnalysis + " - " + model.StructureDescription;
            var inputFile = model.SolverInputFile;

            // Fraction of tasks finished before this one: with 4 tasks the values passed are 0,
            // 0.25, 0.5 and 0.75. An empty sequence never runs the body, so the zero divisor is
            // never used.
            var progressValue = (itask / ptask);
            // CAUTION only access for writing 
            itask = itask + 1;
 

            using (var process = SolverRunner.SolverProcess(model.SolverInputFile, model.Encrypted, pipeName))
            {
              // If no process could be created, the task is skipped and its status stays RUNNING.
              if (process == null)
              {
                return;
              }

              SyneLin.WsBase.CommunicationSupport.SolverPipeControl pipeControl = null;
              try
              {
                pipeControl = new SolverPipeControl(pipeName, wsCallBack);

                // Registered before Start so that a cancel arriving during start-up can already
                // find and kill it.
                solverListLock.EnterWriteLock();
                try
                {
                  solverProcesses.Add(process);
                }
                finally { solverListLock.ExitWriteLock(); }

                pipeControl.StartService(wsCallBack, analysisMessage, model.CalcCaseId, 
                  model.CalcCaseDescription, progressValue, silent, Properties.Resources.Iteration,
                  Properties.Resources.Load, null, false);
                process.EnableRaisingEvents = true;

                ideaLogger.LogDebug(string.Format("RunAnalysis : starting solver"));

                process.Start();

                ideaLogger.LogDebug(string.Format("RunAnalysis : waiting for fem solver processId = {0}", process.Id));

                // Blocks until the solver ends on its own or is killed by OnCancelAnalysis; in
                // both cases the status file is read next.
                process.WaitForExit();

                ideaLogger.LogDebug(string.Format("RunAnalysis : solver processId = {0} is finished", process.Id));

                ISolverStatus state;
                // The status file has the input file's name with the solver error extension; state
                // carries the stop reason when the analysis did not succeed.
                var analysisSucceeded = K2Solver.GetAnalysisStatusFromXmlFile(Path.ChangeExtension(model.SolverInputFile, AnalysisModelK2.SolverErrFileExt), out state);
                // A full success and a stop for local plasticity N4 both copy the plastic result
                // files in the input directory and mark the task SUCCESS; any other stop marks it
                // FAILURE.
                if (analysisSucceeded)
                {
                  ideaLogger.LogDebug("RunAnalysis : success");

                  K2Solver.CopyK2PlasticResFiles(Path.GetDirectoryName(inputFile));
                  model.SolverTaskStatus.CurrentStatus = SolverTaskStatus.StatusFlags.SUCCESS;
                }
                else if (state.StopReason == StopReasonType.LocalPlasticityN4)
                {
                  //copy results
                  K2Solver.CopyK2PlasticResFiles(Path.GetDirectoryName(inputFile));
                  model.SolverTaskStatus.CurrentStatus = SolverTaskStatus.StatusFlags.SUCCESS;
                }
                else
                {
                  ideaLogger.LogDebug("RunAnalysis : failed");

                  model.SolverTaskStatus.CurrentStatus = analysisSucceeded ? SolverTaskStatus.StatusFlags.SUCCESS : SolverTaskStatus.StatusFlags.FAILURE;
                }
                return;
              }
              catch (Win32Exception _exc)
              {
                // Raised when the process cannot be started; the task is marked FAILURE and the
                // loop continues with the next task.
                model.SolverTaskStatus.CurrentStatus = SolverTaskStatus.StatusFlags.FAILURE;

                Trace.TraceError(_exc.GetDescription(10));
              }
              finally
              {
                // Runs after success, failure or a start error, so the pipe is closed and the
                // process stops being a kill target before the using block disposes it.
                pipeControl.DisconnectPipe();

                solverListLock.EnterWriteLock();
                try
                {
                  solverProcesses.Remove(process);
                }
                finally { solverListLock.ExitWriteLock(); }

              }
            }
          });
        }
        catch (OperationCanceledException)
        {
          // do nothing here wsCalback would inform a user, except cancelation token was called from user
        }
        finally
        {

          // After this, later cancel events no longer call OnCancelAnalysis for this run, and
          // ReleaseResources then disposes the shared objects.
          if (wsCallBack != null)
            wsCallBack.CancellationEvent -= OnCancelAnalysis;

          ReleaseResources();

          ideaLogger.LogDebug("RunAnalysis finished");
        }
      });
    }


    /// <summary>
    /// Cancels the token first so the loop starts no further task, then kills every registered
    /// solver under the write lock. The pending WaitForExit then returns and the killed run's
    /// status file is read as usual. A failed Kill is logged as a warning, and the remaining
    /// processes are still tried.
    /// </summary>
    private void OnCancelAnalysis(object sender, EventArgs args)
    {
      ideaLogger.LogDebug("RunAnalysis : OnCancelAnalysis");

      // Tell parallel loop to stop
      cts.Cancel();

      // Kill all solver process
      solverListLock.EnterWriteLock();
      try
      {
        foreach (var process in solverProcesses)
        {
          try
          {
            ideaLogger.LogDebug(string.Format("RunAnalysis : killing solver process {0}", process.Id));

            process.Kill();
          }
          catch (Exception exc)
          {
            ideaLogger.LogWarning(string.Format("RunAnalysis : can not kill solver process {0}", process.Id), exc);
          }
        }
      }
      finally { solverListLock.ExitWriteLock(); }

    }

    #endregion

    #region Helpers

    /// <summary>
    /// Disposes the token source and lock, drops the process set and sets each field to null, so a
    /// second call does nothing.
    /// </summary>
    private void ReleaseResources()
    {
      if (cts != null)
      {
        cts.Dispose();
        cts = null;
      }

      if (solverListLock != null)
      {
        solverListLock.Dispose();
        solverListLock = null;
      }

      if (solverProcesses != null)
      {
        solverProcesses = null;
      }
    }

    #endregion

    #region IDisposable

    private bool disposedValue = false;

    /// <summary>
    /// ReleaseResources runs only on the first call, whatever the value of disposing.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (!disposedValue)
      {
        ReleaseResources();
      }

      disposedValue = true;
    }

    public void Dispose()
    {
      Dispose(true);
    }
    #endregion
  }
}
