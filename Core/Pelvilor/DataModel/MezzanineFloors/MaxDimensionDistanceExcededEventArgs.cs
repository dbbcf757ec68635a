using System;

namespace Pelvilor.DataModel.MezzanineFloors
{
    /// <summary>The largest spacing of beams that a refused one exceeded (m).</summary>
    public class MaxDimensionDistanceExcededEventArgs : EventArgs
    {
        public MaxDimensionDistanceExcededEventArgs(double maxDistance)
        {
            MaxDistance = maxDistance;
        }

        public double MaxDistance { get; }
    }
}
