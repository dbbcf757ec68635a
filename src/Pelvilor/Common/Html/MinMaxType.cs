/*
 * Bit flags marking min, max or both; MinMax is Min | Max, and No is neither.
 */
using System;

namespace Pelvilor.Common.Html {
	[Flags]
	public enum MinMaxType {
		No = 0,
		Min = 1,
		Max = 2,
		MinMax = Min | Max
	}
}
