/*
 * Names the two mezzanine floor modules, floor beam and floor structure.
 */
namespace Pelvilor.MezzanineFloors;

internal enum Modules
{
	FloorBeam,
	FloorStructure
}
