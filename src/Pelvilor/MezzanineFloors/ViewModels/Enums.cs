/*
 * Small enums for the mezzanine floor view models: which view is shown, whether a beam is
 * connected, which load property is meant, nut counts numbered from one, which beam end a
 * connection is at, and detail modes for the beam and structure views.
 */
namespace Pelvilor.MezzanineFloors.ViewModels;

public enum ViewEnum
{
    MainSelectionEnum,
    FloorBeamEnum,
    FloorStructureEnum
}
public enum IsBeamConnected
{
    BeamConnected,
    BeamNotConnected
}

public enum LoadForcePropertyName
{
    ForceValue,
    DistanceToPrevious,
    ForceValue2,
    ForceValue3,
    ForceValue4
}
public enum NumberOfNutsEnum
{
    _1 = 1,
    _2 = 2,
    _3 = 3
}

/// <summary>
/// Orientation of Beam, where 0-left and 1-right Ends of Beam
/// </summary>
public enum ConnectionOrientation
{
    LeftEndOfBeam,
    RightEndOfBeam
}
public enum FloorBeamViewEnum
{
    Whole,
    Detail
}

public enum FloorStructureViewEnum
{
    Whole,
    DetailBeamsConnection,
    DetailGirderConnection
}
