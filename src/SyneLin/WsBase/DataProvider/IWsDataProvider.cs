/*
 * Service contract for a data provider over data D and drawing setup S, covering pictures, modeler
 * updates, calculation, project synchronization, plug-in registration and streams looked up by id.
 */
using CI.SceneDrw2D;
using SyneLin.Common;
using SyneLin.WsLib;

namespace SyneLin.WsBase.DataProvider
{
  [WsServiceInterface]
  public interface IWsDataProvider<D, S> : IWsDataProviderBase<D>
  {
    [WsServiceMethod]
    byte[] GetPicture(D data, S drawingSetup, IntParam width, IntParam height);

    /// <summary>
    /// This is the only member without WsServiceMethod, and it returns scene objects where
    /// GetPicture returns bytes.
    /// </summary>
    Scene2D[] GetScene2D(D data, S drawingSetup);

    [WsServiceMethod]
    StringParam UpdateModelerData(D data);

    [WsServiceMethod]
    CalculationEventData GoCalculate();

    [WsServiceMethod]
    SynchronizeEventData CheckProjectSynchronize(BoolParam synchronize);

    [WsServiceMethod]
    D SyncWithCheckProject();

    [WsServiceMethod]
    BoolParam RegistrePlugins(ProjectInfo projectInfo);

    [WsServiceMethod]
    byte[] GetStream(StringParam id, byte[] data);
  }
}
