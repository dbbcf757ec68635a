/*
 * Represents a measurement dimension between two points as a scene item that is never selectable.
 * It holds the endpoints, offset, text position, endings, value and parameter bindings, and
 * drawing resources. Drawing is handed to the scene drawing context. OnRender keeps the rectangle
 * returned by DrawDimension, and Bounds prefers that kept rectangle over the one spanned by the
 * two endpoints.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Pelvilor.Common.Scene
{
    /// <summary>
    /// For measurement
    /// </summary>
    public class Dimension2D : SceneItemBase
    {
        /// <summary>
        /// Null until the first OnRender, then the rectangle DrawDimension reported for the latest
        /// render. Bounds uses it so the reported extent matches what was drawn.
        /// </summary>
        private Rect? bounds;
        public double ArrowSize = 10;
        public double Gap = 5;
        public double OverLap = 5;
        public Dimension2D(Point p1, Point p2, double off, bool offsetScaleable, DimTextPosition pos, DimEndings end, BindingBase valueBinding, BindingBase parameterBinding, int fs, Pen pen, Brush brush, Brush parametrBrush, object tag, SceneItemRenderSpecification spec = SceneItemRenderSpecification.None, string tooltip = "", bool enabled = true, bool ignoreBound = false)
        {
            BeginingPoint = p1;
            EndingPoint = p2;
            Offset = off;
            ValueBinding = valueBinding;
            ParameterBinding = parameterBinding;
            Pos = pos;
            Endings = end;
            Pen = pen;
            Brush = brush;
            ParameterBrush = parametrBrush;
            Tag = tag;
            // Dimensions are not selectable whatever the caller passes. Report always starts false
            // and can be set later through its public setter.
            IsSelectable = false;
            FontSize = fs;
            OffsetScaleable = offsetScaleable;
            Report = false;
            Tooltip = tooltip;
            RenderSpec = spec;
            Enabled = enabled;
            IgnoreBound = ignoreBound;
        }

        /// <summary>
        /// Swaps the endpoints in place. The cached bounds are not cleared, so Bounds keeps the
        /// last rendered rectangle until the next OnRender.
        /// </summary>
        public void SwitchPoints()
        {
            var tmp = BeginingPoint;
            BeginingPoint = EndingPoint;
            EndingPoint = tmp;
        }

        public Point BeginingPoint { get; private set; }
        public Point EndingPoint { get; private set; }
        public Brush Brush { get; }
        public Brush ParameterBrush { get; }
        public double Offset { get; }
        public bool Report { get; set; }
        public bool OffsetScaleable { get; }
        public DimTextPosition Pos { get; set; }
        public DimEndings Endings { get; set; }
        public int FontSize { get; }
        public BindingBase ValueBinding { get; set; }
        public BindingBase ParameterBinding { get; set; }
        public Pen Pen { get; }
        public string Tooltip { get; set; }
        /// <summary>
        /// Order of precedence: IgnoreBound gives Rect.Empty, then the cached rendered bounds, then
        /// the endpoint rectangle. For example, (0,0) and (4,3) before any render give a 4×3
        /// rectangle at the origin.
        /// </summary>
        public override Rect Bounds => IgnoreBound ? Rect.Empty : bounds ?? new Rect(BeginingPoint, EndingPoint);
        public override object Tag { get; protected set; }
        public bool Enabled { get; set; }
        public bool IgnoreBound { get; set; }

        public override void OnRender(ISceneDrawingContext ctx, RenderType render = RenderType.View)
        {
            if (!CanRender(render))
                return;
            // Only reached when CanRender accepts the render type. Skipped renders leave the
            // previous cached bounds in place.
            bounds = ctx.DrawDimension(this);
        }
    }
}
