using System;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The side of a plate (or member) a part is placed on: the upper, the lower, both, or its centre.
  /// </summary>
  [Flags]
  public enum PlateSideCode
  {
    None = 0,
    UpperSide = 1,
    LowerSide = 2,
    BothSides = UpperSide | LowerSide,
    Center = 4,
    Plus = UpperSide,
    Minus = LowerSide,
  }
}
