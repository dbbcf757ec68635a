using Pelvilor.DataModel.MezzanineFloors;

namespace Pelvilor.CalcController.MezzanineFloors
{
    /// <summary>
    /// A floor beam with its place on the girder, as Controller.InitializeBeamWrappers sets it:
    /// its index, the distances from the girder start and to the girder end, and the load width it
    /// carries to the right.
    /// </summary>
    public class BeamWrapper
    {
        public int BeamIndex { get; set; }

        public string Name { get; set; }

        public Beam BeamM { get; set; }

        public double DistanceToBeamCollection { get; set; }

        public double DistanceToTheFirstBeamFromOrigin { get; set; }

        public double LoadTransferenceToRight { get; set; }
    }
}
