/*
 * Two link targets: side rails wall and purlins eaves beam.
 */
namespace Pelvilor.Common.Events {
	public enum LinkModules {
		SideRailsWall,
		PurlinsEavesBeam
	}
}
