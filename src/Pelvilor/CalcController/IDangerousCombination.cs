/*
 * One combination given by id, coefficient array, description, load situation and a
 * critical-combination index.
 */
using CI.StructModel.Loading;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController {
	public interface IDangerousCombination {
		float[] Coeffs { get; }
		CombiDescription CombiDescr { get; }
		int Id { get; }
		LoadSituationType LoadSituation { get; }
		int IndexOfCombinationCritical { get; }
	}
}
