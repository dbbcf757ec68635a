/*
 * Extends the model with calculation. Update and calculate return success as a bool and put
 * details in an out message, and Draw returns a pair of scenes built from data and status.
 */
using System;
using System.IO;
using CI.SceneDrw2D;
using GALVENO.Services.Common;
using SyneLin.Common;

namespace SyneLin.WsBase.DataProvider
{
  public interface IModelProvider<D, S> : IModel<D>, IDisposable where D : class
  {
    bool IsCalculate { get; set; }

    IServiceInputParam ServiceInputParam { get; }

    bool UpdateModelerData(D data, IWsServiceCallback callback, out string message);

    bool GoCalculate(IWsServiceCallback callback, out string message);

    Tuple<Scene2D, Scene2D> Draw(D data, S status);

    MemoryStream CreateStream(string id, byte[] data);
  }
}
