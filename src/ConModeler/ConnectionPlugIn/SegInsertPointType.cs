/*
 * Flags whose low two bits, taken with PositionMask, give Start, Center or End; for example
 * (Center | LoadedInXY) & PositionMask is Center.
 */
using System;

namespace ConModeler.ConnectionPlugIn;

[Flags]
public enum SegInsertPointType
{
	Start = 0,
	Center = 1,
	End = 2,
	PositionMask = 3,
	LoadedInXY = 0x10,
	LoadedInXZ = 8,
	LoadedInX = 0x18,
	Rod = 0x60
}
