/*
 * Pairs an Uls and a Char combination, each with its own critical index, plus a load-case flag.
 */
using System;

namespace Pelvilor.CalcController {
	public interface IDangerousCombinationUlsSls {
		IDangerousCombination Char { get; }
		bool IsLoadCase { get; }
		IDangerousCombination Uls { get; }
		int IndexOfCombinationCriticalUls { get; }
		int IndexOfCombinationCriticalChar { get; }
	}
}
