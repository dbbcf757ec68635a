using System;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// How a member stands in a joint: ending in it, or continuous through it.
  /// </summary>
  [Flags]
  public enum ConnectedBeamPosition
  {
    None = 0,
    Ended = 1,
    Continuous = 2,
  }
}
