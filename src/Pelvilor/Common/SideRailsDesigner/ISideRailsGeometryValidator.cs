/*
 * Checks side rail geometry against the cladding weight and cladding type and returns a validator
 * result.
 */
using Pelvilor.DataModel;

namespace Pelvilor.Common.SideRailsDesigner {
	public interface ISideRailsGeometryValidator {
		/// <param name="geometry"></param>
		/// <param name="claddingWeight">N/mm</param>
		SideRailsGeometryValidatorResult Validate(SideRailsGeometry geometry, double claddingWeight, WallCladdingType claddingType);
	}
}
