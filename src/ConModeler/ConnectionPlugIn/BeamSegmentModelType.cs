/*
 * Flag values for how a beam segment is loaded; LoadedInX equals LoadedInXY | LoadedInXZ.
 */
using System;

namespace ConModeler.ConnectionPlugIn;

[Flags]
public enum BeamSegmentModelType
{
	LoadedInXYZ = 0,
	LoadedInXY = 4,
	LoadedInXZ = 2,
	LoadedInX = 6,
	Rod = 0x12,
	LoadedInXYZ_NoBending = 0x20
}
