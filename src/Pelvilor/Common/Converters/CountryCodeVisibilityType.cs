/*
 * Combinable bit flags; HideArBr is the union of HideAr and HideBr, so either hide test matches
 * it.
 */
using System;

namespace Pelvilor.Common.Converters {
	[Flags]
	public enum CountryCodeVisibilityType {
		None = 0,
		Inverse = 1,
		DeflectionLimit = 2,
		Snow = 4,
		HideAr = 8,
		HideBr = 16,
		HideArBr = HideAr | HideBr,
		SandwichPanel = 64,
		SnowModul = 128
	}
}
