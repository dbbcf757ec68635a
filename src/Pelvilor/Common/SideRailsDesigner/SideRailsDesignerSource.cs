/*
 * Which module requests the side rails designer, passed to ShowSideRailsDesignerDialog.
 */
namespace Pelvilor.Common.SideRailsDesigner {
	public enum SideRailsDesignerSource {
		PurlinsEavesBeam,
		SideRailsWall
	}
}
