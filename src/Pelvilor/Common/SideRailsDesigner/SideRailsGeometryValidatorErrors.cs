/*
 * Error kinds a side rails geometry validation can report; several rules come in plain,
 * self-bearing and self-bearing-with-holes variants, and others cover ranges and counts.
 */
namespace Pelvilor.Common.SideRailsDesigner {
	public enum SideRailsGeometryValidatorErrors {
		WallWidthOutOfRange,
		WallHeightOutOfRange,
		StiffenersRequiredEverywhere,
		NonStandardCladding,
		MoreStiffenersRequired,
		MoreStiffenersRequiredAboveHole,
		InvalidStiffenersAngle,
		NumberOfSideRailsWeightGroupsOverLimit,
		RowHeightOutOfRange,
		InvalidStrutCount,
		SelfBearingWeightTransfer,
		NonStandardCladdingSelfBearing,
		StiffenersRequiredEverywhereSelfBearing,
		StiffenersRequiredEverywhereSelfBearingWithHoles,
		NonStandardCladdingSelfBearingWithHoles,
		HasAHoleMessage
	}
}
