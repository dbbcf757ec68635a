/*
 * Tells girder-to-column joints from floor-beam-to-girder joints in mezzanine floors.
 */
namespace Pelvilor.CalcController.MezzanineFloors;

public enum JointType
{
    GirderToColumn,
    FloorBeamToGirder
}
