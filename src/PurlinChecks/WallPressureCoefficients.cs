/*
 * Reads a wall's length, width and reference height from a WindLoad once, derives two size ratios
 * and three zone widths from them in the constructor, and exposes all eight values as read-only
 * properties.
 */
using System;
using System.Linq;
using Pelvilor.Resources;
using Pelvilor.DataModel.Wind;

namespace PurlinChecks
{
    internal class WallPressureCoefficients
    {
        private readonly double length;
        private readonly double width;
        private readonly double height;
        private readonly double heightRatio;
        private readonly double lengthRatio;
        private readonly double edgeZoneWidth;
        private readonly double cornerZoneWidth;
        private readonly double farZoneWidth;

        public WallPressureCoefficients(WindLoad windLoad)
        {
            this.length = windLoad.LengthWallB;
            this.width = windLoad.WideWallD;
            this.height = windLoad.RefHeightWall;
            // Ratios and widths read the properties, so the three base fields must be assigned
            // first; a zero Width gives Infinity or NaN rather than an exception.
            this.heightRatio = this.Height / this.Width;
            this.lengthRatio = this.Length / this.Width;
            // Example: Length 20, Width 12, Height 5 gives max(5, 4) = 5, then min(5, 10) = 5.
            this.edgeZoneWidth = Math.Min(Math.Max(this.Length / 4, this.Width / 3), 2 * this.Height);
            // Same input: min(5, 2.4) = 2.4.
            this.cornerZoneWidth = Math.Min(this.Height, 0.2 * this.Width);
            // Same input: min(10, 6) = 6.
            this.farZoneWidth = Math.Min(2 * this.Height, this.Width / 2);
        }

        public double Length
        {
            get { return this.length; }
        }

        public double Width
        {
            get { return this.width; }
        }
        
        public double Height
        {
            get { return this.height; }
        }

        public double HeightRatio
        {
            get { return this.heightRatio; }
        }

        public double LengthRatio
        {
            get { return this.lengthRatio; }
        }

        public double EdgeZoneWidth
        {
            get { return this.edgeZoneWidth; }
        }

        public double CornerZoneWidth
        {
            get { return this.cornerZoneWidth; }
        }

        public double FarZoneWidth
        {
            get { return this.farZoneWidth; }
        }
    }
}
