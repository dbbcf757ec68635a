using System;

namespace SyneLin.Common
{
  /// <summary>
  /// An object whose changes go on the undo/redo stack of an IUrClientService.
  /// </summary>
  public interface IUrClient
  {
    Guid ClientID { get; }

    UrClientType Type { get; }

    IUrClientService ClientService { set; }

    /// <summary>
    /// The vector that takes back the undo of the given vector.
    /// </summary>
    IUrVector MakeRedoVector(IUrVector vector);

    void ApplyVector(bool isUndo, IUrVector vector);
  }
}
