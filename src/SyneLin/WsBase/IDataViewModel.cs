/*
 * View-model contract over data D and a status type S, which must be a class with a parameterless
 * constructor; it raises data and UI change events and connects to an undo/redo service.
 */
using System;
using SyneLin.Common;

namespace SyneLin.WsBase
{
  public interface IDataViewModelValidator
  {
    string CalcValidator();
  }

  public interface IDataViewModel<D, S> : IDataViewModelValidator, IDisposable where S : class, new()
  {
    D Data { get; }

    bool IsCalculate { get; set; }

    void Initialize(D data);

    void Close();

    IProjectInfo ProjectInfo { get; }

    void RaiseSceneRegenerate();

    event EventHandler OnChangedData;

    event EventHandler OnChangedForUI;

    void OnAppUIStatusChanged(NavigatorEventArg<D> arg);

    void ConnectUndoRedo(IUrService ur);

    IUrService UndoRedo { get; }

    UrClientComplex<S> GetStatusWrapper();
  }
}
