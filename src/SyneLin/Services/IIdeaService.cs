/*
 * WCF duplex contract for opening a project. A session is required, and the server reports errors
 * and state changes through one-way callbacks. Clients receive the outcome as an event and as a
 * state object.
 */
using System;
using System.ServiceModel;

namespace SyneLin.Services
{
  [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IIdeaServiceCallback))]
  public interface IIdeaService
  {
    /// <summary>
    /// Opens the Idea project
    /// </summary>
    /// <param name="projectId"></param>
    [FaultContract(typeof(IdeaServiceException))]
    [OperationContract(AsyncPattern = true)]
    IAsyncResult BeginOpenProject(string projectId, AsyncCallback callback, object asyncState);
    /// <summary>
    /// This End half of the asynchronous pattern carries no OperationContract, and WCF pairs it
    /// with BeginOpenProject by name.
    /// </summary>
    IIdeaServiceState EndOpenProject(IAsyncResult result);
  }

  public enum ServiceState
  {
    Opened,
    Finished,
    Error
  }

  public interface IIdeaServiceCallback
  {
    /// <summary>
    /// This callback is one-way, so the server does not wait for the client to handle it.
    /// </summary>
    [OperationContract(IsOneWay = true)]
    void ExceptionMessage(string function, string message);

    [OperationContract(IsOneWay = true)]
    void OnServiceStateChanged(ServiceState serviceState);
  }

  public interface IIdeaServiceClient
  {
    event IdeaServiceEventHandler IdeaServiceEvent;

    void OpenProject(string projectId);

    IIdeaServiceState ServiceState { get; }
  }

  public interface IIdeaServiceState
  {
    ServiceState State { get; set; }

    bool IsSolverCalculated { get; set; }

    bool CalculationNeeded { get; set; }

    bool DataSynchronizationNeeded { get; set; }
  }

  public delegate void IdeaServiceEventHandler(object sender, IdeaServiceEventArgs arg);
}
