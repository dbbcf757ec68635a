/*
 * Client-side model and provider contracts: the model exposes a provider, and most provider
 * operations mirror a service operation but answer through a callback instead of returning a
 * value.
 */
using System;
using CI.SceneDrw2D;
using SyneLin.Common;

namespace SyneLin.WsBase
{
  public interface IWsDalModel<D, S> : IDalModel<D> where D : class
  {
    IWsDataProviderDAL<D, S> Provider { get; }
  }

  public interface IWsDataProviderDAL<D, S> : IDataProvider<D> where D : class
  {
    void GetScene2D(S drawingSetup, Action<Scene2D[]> callback);

    void UpdateModelerData(IDataViewModelValidator validator, Action<string> callback);

    bool CalculateIsStarted { get; }

    void GoCalculate(Action<CalculationEventData> callback);

    void CheckProjectSynchronize(bool synchronize, Action<SynchronizeEventData> callback);

    void SyncWithCheckProject(Action<D> callback);

    void RegistrePlugins(ProjectInfo projectInfo, Action<bool> callback);

    void GetStream(string id, byte[] data, Action<byte[]> callback);

    /// <summary>
    /// Calculate takes no data argument, while CalculateData passes the data in; both answer with
    /// calculation event data.
    /// </summary>
    void Calculate(Action<CalculationEventData> callback);

    void CalculateData(D data, Action<CalculationEventData> callback);
  }
}
