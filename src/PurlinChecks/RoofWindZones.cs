/*
 * Derives fixed roof wind-zone dimensions and ratios from a wind load's length, width, ridge
 * height and HeightAtic value, and exposes them as read-only properties.
 */
namespace PurlinChecks
{
    internal class RoofWindZones
    {
        private readonly double lengthB;
        private readonly double widthD;
        private readonly double edgeZoneWidth;
        private readonly double ridgeHeight;
        private readonly double heightToWidthRatio;
        private readonly double aticHeightRatio;
        private readonly double minHeightOffset;
        private readonly double lengthToWidthRatio;
        private readonly double halfLength;
        private readonly double halfSpan;
        private readonly double thirdWidth;
        private readonly double halfWidth;
        /// <summary>
        /// Later assignments read getters of fields set earlier, so moving a line above the one it
        /// depends on would make it read 0.
        /// </summary>
        public RoofWindZones(Pelvilor.DataModel.Wind.WindLoad windLoad)
        {
            lengthB = windLoad.LengthB;
            widthD = windLoad.WideD;
            ridgeHeight = windLoad.RefHeightRidge;
            // A zero WidthD or RidgeHeight gives infinity or NaN here and below, not an exception.
            heightToWidthRatio = RidgeHeight / WidthD;
            // The larger of a quarter of the length and a third of the width, capped at twice the
            // ridge height: 40, 12, 8 give min(max(10, 4), 16) = 10.
            edgeZoneWidth = System.Math.Min(System.Math.Max(LengthB / 4d, WidthD / 3d), 2d * RidgeHeight);
            minHeightOffset = System.Math.Min(RidgeHeight, 0.15 * WidthD);
            lengthToWidthRatio = LengthB / WidthD;
            halfLength = LengthB / 2d;
            // Half of HalfLength, so a quarter of LengthB.
            halfSpan = HalfLength / 2d;
            thirdWidth = WidthD / 3d;
            halfWidth = WidthD / 2d;
            aticHeightRatio = windLoad.HeightAtic / RidgeHeight;
        }
        public double LengthB { get { return lengthB; } }
        public double WidthD { get { return widthD; } }
        public double EdgeZoneWidth { get { return edgeZoneWidth; } }
        public double RidgeHeight { get { return ridgeHeight; } }
        public double HeightToWidthRatio { get { return heightToWidthRatio; } }
        public double AticHeightRatio { get { return aticHeightRatio; } }
        public double MinHeightOffset { get { return minHeightOffset; } }
        public double LengthToWidthRatio { get { return lengthToWidthRatio; } }
        public double HalfLength { get { return halfLength; } }
        public double HalfSpan { get { return halfSpan; } }
        public double ThirdWidth { get { return thirdWidth; } }
        public double HalfWidth { get { return halfWidth; } }
    }
}
