namespace SyneLin.Common.PlugIn
{
  /// <summary>
  /// Raised by a data recorder after an undo or redo step is applied to its data.
  /// </summary>
  public delegate void AfterApplyUndoRedoDelegate();
}
