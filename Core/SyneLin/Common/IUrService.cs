using System;

namespace SyneLin.Common
{
  /// <summary>
  /// The undo/redo service a data view model is connected to: the stack its clients push their steps on,
  /// telling when the count of its undo or redo steps changes.
  /// </summary>
  public interface IUrService : IUrClientService
  {
    event EventHandler UndoCountChanged;

    event EventHandler RedoCountChanged;
  }
}
