/*
 * Derives the wind-zone dimensions of a pitched roof from a wind load's plan length B, width D,
 * ridge height and roof angle. The constructor computes each value once, and read-only properties
 * expose them. Later values build on earlier ones: the eaves height feeds the edge width C, which
 * feeds its half and its minimum with D, so the assignment order matters.
 */
using System;
using System.Linq;
using Pelvilor.DataModel.Wind;

namespace PurlinChecks
{
    class WindZoneGeometry
    {
        private readonly double _lengthB;
        private readonly double _wideD;
        private readonly double _edgeC;
        private readonly double _heightAtWall;
        private readonly double _heightRatioB;
        private readonly double _hpHeightRatio;
        private readonly double _minEdgeDistance;
        private readonly double _ratioAB;
        private readonly double _halfSpanA;
        private readonly double _halfSpanC;
        private readonly double _thirdWidth;
        private readonly double _halfWidth;
        private readonly double _minLengthWide;
        /// <summary>
        /// A null windLoad throws a NullReferenceException on the first member read.
        /// </summary>
        public WindZoneGeometry(Pelvilor.DataModel.Wind.WindLoad windLoad)
        {
            _lengthB = windLoad.LengthB;
            _wideD = windLoad.WideD;
            // Eaves height is the ridge height less the rise over the full width D, with the angle
            // turned from degrees to radians; e.g. ridge 5, tan of angle 1/6 and D 12 give 5 - 2 =
            // 3.
            _heightAtWall = windLoad.RefHeightRidge - Math.Tan(windLoad.AngleAlpha * Math.PI / 180) * windLoad.WideD;
            // Eaves height over D; a zero D yields infinity or NaN under double division rather
            // than an exception.
            _heightRatioB = HeightAtWall / WideD;
            // Edge zone width: the larger of B/4 and D/3, capped at twice the eaves height; e.g.
            // B 40, D 12, eaves 3 give min(max(10, 4), 6) = 6.
            _edgeC = Math.Min(Math.Max(LengthB / 4, WideD / 3), 2 * HeightAtWall);
            // The smaller of 15% of D and the eaves height; D 12 and eaves 3 give min(1.8, 3) =
            // 1.8.
            _minEdgeDistance = Math.Min(0.15 * WideD, HeightAtWall);
            _ratioAB = LengthB / WideD;
            _halfSpanA = LengthB / 2;
            // Reads EdgeC, so it must come after _edgeC is set, or it would halve 0.
            _halfSpanC = EdgeC / 2;
            _thirdWidth = WideD / 3;
            _halfWidth = WideD / 2;
            // Also depends on _edgeC being set first; the example above gives min(12, 6) = 6.
            _minLengthWide = Math.Min(WideD, EdgeC);
        }
        public double LengthB
        {
            get
            {
                return this._lengthB;
            }
        }
        public double WideD
        {
            get
            {
                return this._wideD;
            }
        }
        public double EdgeC
        {
            get
            {
                return this._edgeC;
            }
        }
        public double HeightAtWall
        {
            get
            {
                return this._heightAtWall;
            }
        }
        public double HeightRatioB
        {
            get
            {
                return this._heightRatioB;
            }
        }
        public double HpHeightRatio
        {
            get
            {
                return this._hpHeightRatio;
            }
        }
        public double MinEdgeDistance
        {
            get
            {
                return this._minEdgeDistance;
            }
        }
        public double RatioAB
        {
            get
            {
                return this._ratioAB;
            }
        }
        public double HalfSpanA
        {
            get
            {
                return this._halfSpanA;
            }
        }
        public double HalfSpanC
        {
            get
            {
                return this._halfSpanC;
            }
        }
        public double ThirdWidth
        {
            get
            {
                return this._thirdWidth;
            }
        }
        public double HalfWidth
        {
            get
            {
                return this._halfWidth;
            }
        }
        public double MinLengthWide
        {
            get
            {
                return this._minLengthWide;
            }
        }
    }
}
