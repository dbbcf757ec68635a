namespace SyneLin.Common
{
  /// <summary>
  /// The undo/redo stack that clients push their steps on.
  /// </summary>
  public interface IUrClientService
  {
    /// <summary>
    /// True while the service applies an undo or redo step.
    /// </summary>
    bool IsProcessed { get; }

    void PushVector(IUrVector vector);
  }
}
