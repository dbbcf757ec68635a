using System;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy;
using System.Windows.Media;

namespace GALVENO.Presenter.Segment
{
    /// <summary>
    /// Segment data for drawing one edge. It is not an IPresenter, and its label and font members
    /// return fixed empty values.
    /// </summary>
    public class Edge : ISegmentDrawStrategyData
    {
        /// <summary>
        /// Not set by the constructor, so TypeStrategy is null until assigned.
        /// </summary>
        private Enum typeStrategy;

        public Edge(ISegment3D segmentEdge, IModelItem baseElement)
        {
            EdgeSegment = segmentEdge;
            BaseElement = baseElement;
            Initialize();
        }

        #region Public Methods & property(s)
        /// <summary>
        /// Gets or sets the segment of the edge
        /// </summary>
        public ISegment3D EdgeSegment { get; set; }

        /// <summary>
        /// Gets or sets the line style
        /// </summary>
        public LinePattern LineStyle { get; set; }

        /// <summary>
        /// Gets or sets the line thickness
        /// </summary>
        public float LineThickness { get; set; }


        /// <summary>
        /// Gets or sets the flag if it should be drawn as circle
        /// </summary>
        public bool IsCircle { get; set; }

        /// <summary>
        /// Gets or sets the flag if it should be higlihted
        /// </summary>
        public bool IsHighlightLine { get; set; }

        /// <summary>
        /// Gets or sets the edge's color
        /// </summary>
        public Color Color { get; set; }
        #endregion

        #region ISDrawStrategyData Members

        public Enum TypeStrategy
        {
            get { return typeStrategy; }
            set { typeStrategy = value; }
        }

        /// <summary>
        /// Gets the Font Family Name
        /// </summary>
        public string FontFamilyName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets the Font Size
        /// </summary>
        public float FontSize
        {
            get { return 0; }
        }

        public string Label
        {
            get { return string.Empty; }
        }

        public bool FillLabelBackGround
        {
            get { return false; }
        }

        public Color LabelColor
        {
            get { return Color.FromArgb(255, 0, 0, 0); }
        }

        public Color LabelBackgroundColor
        {
            get { return Color.FromArgb(255, 125, 125, 125); }
        }

        public int UniqueID
        {
            // Taken from GetHashCode, so it follows the object's default hash.
            get { return GetHashCode(); }
        }

        public bool IsSelected
        {
            get { return false; }
        }

        public IModelItem BaseElement { get; set; }

        #endregion

        #region Private method(s)

        /// <summary>
        /// Initializes the object variables
        /// </summary>
        private void Initialize()
        {
            // Defaults to a solid, unhighlighted line of thickness 1 that is not drawn as a
            // circle. Color is not set here and keeps default(Color), with every channel at zero,
            // until assigned.
            this.IsCircle = false;
            this.LineThickness = 1;
            this.LineStyle = LinePattern.Solid;
            this.IsHighlightLine = false;
        }
        #endregion
    }
}
