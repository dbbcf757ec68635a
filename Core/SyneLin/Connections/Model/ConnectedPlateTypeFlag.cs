using System;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// What a plate is in the connection besides its kind: a plate that cuts others.
  /// </summary>
  [Flags]
  public enum ConnectedPlateTypeFlag
  {
    None = 0,
    Cutting = 1,
  }
}
