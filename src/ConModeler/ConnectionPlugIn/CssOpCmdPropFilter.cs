/*
 * Combinable bit flags for a filter; Nothing is zero, meaning no flag set.
 */
using System;

namespace ConModeler.ConnectionPlugIn;

[Flags]
public enum CssOpCmdPropFilter
{
	Nothing = 0,
	ForUserHide = 1,
	OnlySingleRolled = 2,
	NotGcss = 4,
	I = 8,
	U = 0x10,
	L = 0x20,
	T = 0x40
}
