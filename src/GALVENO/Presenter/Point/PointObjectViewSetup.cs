using CI.Geometry3D;
using CI.GraphicModel.Strategy.PointStrategy;
using System;
using System.Windows.Media;

namespace GALVENO.Presenter.Point
{
    /// <summary>
    /// Display settings for a point symbol; the defaults give an upright 3D arrow at the point with
    /// no offset, rotation or extra scale.
    /// </summary>
    public class PointObjectViewSetup : IPointViewSetup
    {
        public PointObjectViewSetup()
        {
            Is3DArrow = true;
            OffsetX = 0;
            OffsetY = 0;
            OffsetZ = 0;
            ScaleXYZ = 1;
            TypeStrategy = PointStrategyTypes.Position;
            // Alpha 150 of 255 makes the default symbol partly transparent.
            Color = Color.FromArgb(150, 0, 90, 10);
            CrossSection = null;
            Direction = new Vector3D(0, 0, 1);
            Height = 6;
            RotationX = 0;
            RotationY = 0;
            RotationZ = 0;
            ScaleY = 1;
            ScaleZ = 1;
            Size = 0.05;
            Upwards = false;
            Value = 1;
        }
        /// <summary>
        /// Copies every setting, so a changed copy does not alter the setup it came from;
        /// CrossSection and Direction are assigned, not cloned.
        /// </summary>
        public PointObjectViewSetup(PointObjectViewSetup pointStrategy)
        {
            Is3DArrow = pointStrategy.Is3DArrow;
            OffsetX = pointStrategy.OffsetX;
            OffsetY = pointStrategy.OffsetY;
            OffsetZ = pointStrategy.OffsetZ;
            ScaleXYZ = pointStrategy.ScaleXYZ;
            TypeStrategy = pointStrategy.TypeStrategy;
            Color = pointStrategy.Color;
            CrossSection = pointStrategy.CrossSection;
            Direction = pointStrategy.Direction;
            Height = pointStrategy.Height;
            RotationX = pointStrategy.RotationX;
            RotationY = pointStrategy.RotationY;
            RotationZ = pointStrategy.RotationZ;
            ScaleY = pointStrategy.ScaleY;
            ScaleZ =pointStrategy.ScaleZ;
            Size=pointStrategy.Size;
            Upwards=pointStrategy.Upwards;
            Value = pointStrategy.Value;
        }
        #region Properties
        /// <summary>
        /// Gets or sets the colour of the point.
        /// </summary>
        public virtual System.Windows.Media.Color Color
        {
            get;
            set;
        }
        /// <summary>
        /// Returns the type of the point symbol
        /// </summary>
        public Enum TypeStrategy { get; set; }
        /// <summary>
        /// Gets or sets whether to draw 3d
        /// </summary>
        public bool Is3DArrow { get; set; }
        /// <summary>
        /// Gets or sets the point symbol X offset
        /// </summary>
        public double OffsetX { get; set; }
        /// <summary>
        /// Gets or sets the point symbol Y offset
        /// </summary>
        public double OffsetY { get; set; }
        /// <summary>
        /// Gets or sets the point symbol Z offset
        /// </summary>
        public double OffsetZ { get; set; }
        /// <summary>
        /// Gets or sets the point symbol scale applied along XYZ
        /// </summary>
        public double ScaleXYZ { get; set; }
        #endregion
        #region IPointSymbolConfiguration Members

        /// <summary>
        /// Gets or sets the cross section to be used for drawing symbol
        /// </summary>
        public IPolyLine3D CrossSection
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or set the direction of visualization in stratetic
        /// </summary>
        public Vector3D Direction { get; set; }
        /// <summary>
        /// Height, rotations, scales, size, upward flag and value are stored here and read by the
        /// presenters; rotations are kept in degrees.
        /// </summary>
        public double Height { get; set; }
        public double RotationX { get; set; }
        public double RotationY { get; set; }
        public double RotationZ { get; set; }
        public double ScaleY { get; set; }
        public double ScaleZ { get; set; }
        public double Size { get; set; }
        public bool Upwards { get; set; }
        public double Value { get; set; }
        #endregion



    }
}
