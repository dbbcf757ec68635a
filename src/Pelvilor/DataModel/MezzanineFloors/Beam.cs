/*
 * Value-type record of one floor beam: distance to the previous beam, group id and load.
 */
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.DataModel.MezzanineFloors
{
    public struct Beam
    {
        public double DistanceToPrevious;
        public int BeamGroupId;
        public LoadForce Load;
    }
}
