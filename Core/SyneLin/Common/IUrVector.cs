using System;

namespace SyneLin.Common
{
  /// <summary>
  /// One undo/redo step that a client records: the client it belongs to.
  /// </summary>
  public interface IUrVector
  {
    Guid ClientID { get; }
  }
}
