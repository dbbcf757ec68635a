/*
 * Produces a UI element of side rail geometry for a report, and validation warning strings built
 * for the given culture from geometry, cladding weight and type.
 */
using Pelvilor.DataModel;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;

namespace Pelvilor.Common.SideRailsDesigner {
	public interface ISideRailsSceneProvider {
		UIElement GetUIElementForReport(WallCladdingType claddingType, SideRailsGeometry sideRailsGeometry);
		List<string> GetValidationWarnings(SideRailsGeometry sideRailsGeometry, double wallCladdingWeight, WallCladdingType claddingType, CultureInfo cultureInfo);
	}
}
