using System;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Which ends of a member are in the joint; straight beam ends mark a member ending square.
  /// </summary>
  [Flags]
  public enum BeamEnd
  {
    None = 0,
    Begin = 1,
    End = 2,
    Both = Begin | End,
    StraightBeamEnds = 4,
  }
}
