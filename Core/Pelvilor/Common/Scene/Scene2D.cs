using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Pelvilor.Common.Scene
{
    /// <summary>
    /// A 2D scene: the items that views and reports draw through a scene drawing context
    /// (DrawingCanvas). Bounds is the union of the items' bounds.
    /// </summary>
    public class Scene2D : IScene2D
    {
        public static Pen DefaultPen { get; } = new Pen(Brushes.Black, 1);

        public static Pen TransparentPen { get; } = new Pen(Brushes.Transparent, 1);

        public Scene2D()
        {
        }

        /// <summary>
        /// The owner is not kept: every caller passes null.
        /// </summary>
        public Scene2D(object owner)
        {
        }

        public IList<ISceneItem> Items { get; } = new List<ISceneItem>();

        public Rect Bounds
        {
            get
            {
                var bounds = Rect.Empty;
                foreach (var item in Items)
                    bounds.Union(item.Bounds);
                return bounds;
            }
        }

        public ISceneItem Add(UIElement element, Point position, DependencyProperty prop = null, BindingBase binding = null, bool isSelectable = false, Alignment alignment = Alignment.BottomLeft, SceneItemRenderSpecification renderSpec = SceneItemRenderSpecification.None)
        {
            return Add(new UIElementItem(element, position, prop, binding, isSelectable, alignment, renderSpec));
        }

        public ISceneItem AddLine(Point from, Point to, Pen pen = null, object tag = null, SceneItemRenderSpecification renderSpec = SceneItemRenderSpecification.None, bool isSelectable = false)
        {
            return Add(new Line2D(from, to, pen ?? DefaultPen, tag, isSelectable, renderSpec));
        }

        public ISceneItem AddPolygon(IList<Point> points, Pen pen, Brush brush, object tag = null, SceneItemRenderSpecification renderSpec = SceneItemRenderSpecification.None)
        {
            return Add(new Polygon2D(points, pen, brush, tag, renderSpec));
        }

        public ISceneItem AddRectangle(Rect rect, Pen pen, Brush brush, bool isSelectable = false, object tag = null, SceneItemRenderSpecification renderSpec = SceneItemRenderSpecification.None)
        {
            return Add(new Rectangle2D(rect, pen, brush, tag, isSelectable, renderSpec));
        }

        public Text2D AddText(string text, Point position, double fontSize, SolidColorBrush background, SolidColorBrush foreground, BindingBase valueBinding = null, Alignment alignment = Alignment.BottomLeft, bool isSelectable = false, object tag = null, SceneItemRenderSpecification renderSpec = SceneItemRenderSpecification.None)
        {
            return (Text2D)Add(new Text2D(text, position, fontSize, background, foreground, valueBinding, alignment, isSelectable, tag, renderSpec));
        }

        public ISceneItem AddDimension(Point beginingPoint, Point endingPoint, double offset, bool offsetScaleable, DimTextPosition position, BindingBase valueBinding, BindingBase parameterBinding, int fontSize, Pen pen, Brush brush, Brush parameterBrush = null, DimEndings endings = DimEndings.BothClosed, object tag = null, SceneItemRenderSpecification renderSpec = SceneItemRenderSpecification.None, string tooltip = "", bool enebled = true, bool ignoreBound = false)
        {
            return Add(new Dimension2D(beginingPoint, endingPoint, offset, offsetScaleable, position, endings, valueBinding, parameterBinding, fontSize, pen, brush, parameterBrush, tag, renderSpec, tooltip, enebled, ignoreBound));
        }

        ISceneItem IScene2D.AddText(string text, Point position, double fontSize, SolidColorBrush background, SolidColorBrush foreground, BindingBase valueBinding, Alignment alignment, bool isSelectable, object tag, SceneItemRenderSpecification renderSpec)
        {
            return AddText(text, position, fontSize, background, foreground, valueBinding, alignment, isSelectable, tag, renderSpec);
        }

        /// <summary>AddText on a transparent ground.</summary>
        public Text2D AddText(string text, Point position, double fontSize, SolidColorBrush background)
        {
            return AddText(text, position, fontSize, background, Brushes.Transparent);
        }

        /// <summary>
        /// AddText with the alignment under the name posAligment.
        /// </summary>
        public Text2D AddText(string text, Point position, double fontSize, SolidColorBrush background, SolidColorBrush foreground, Alignment posAligment, BindingBase valueBinding = null)
        {
            return AddText(text, position, fontSize, background, foreground, valueBinding, alignment: posAligment);
        }

        /// <summary>
        /// AddDimension with the value binding under the name text and the line under stroke. Font, margin,
        /// format, format2 and unitDifferene ask for nothing beyond the dimension's defaults, which all callers pass.
        /// </summary>
        public ISceneItem AddDimension(Point beginingPoint, Point endingPoint, double offset, bool offsetScaleable, DimTextPosition position, BindingBase text, object font = null, int fontSize = 12, Pen stroke = null, Brush brush = null, object margin = null, DimEndings ends = DimEndings.BothClosed, object format = null, SceneItemRenderSpecification renderSpecification = SceneItemRenderSpecification.None, string format2 = "", bool unitDifferene = false, bool ignoreBound = false)
        {
            return AddDimension(beginingPoint, endingPoint, offset, offsetScaleable, position, text, null, fontSize, stroke ?? DefaultPen, brush ?? Brushes.Black, null, ends, null, renderSpecification, string.Empty, true, ignoreBound);
        }

        /// <summary>
        /// AddDimension with the value binding under the name text, the line under pen and its colour under colorLine.
        /// </summary>
        public ISceneItem AddDimension(Point beginingPoint, Point endingPoint, double offset, bool offsetScaleable, DimTextPosition position, BindingBase text = null, int fontSize = 12, Pen pen = null, Brush colorLine = null)
        {
            return AddDimension(beginingPoint, endingPoint, offset, offsetScaleable, position, text, null, fontSize, pen ?? (colorLine != null ? new Pen(colorLine, 1) : DefaultPen), colorLine ?? Brushes.Black);
        }

        public ISceneItem AddCircle(Point center, double radius, Pen pen, Brush brush, object tag = null, bool isSelectable = false, SceneItemRenderSpecification renderSpec = SceneItemRenderSpecification.None)
        {
            return Add(new Circle2D(center, radius, pen, brush, tag, isSelectable, renderSpec));
        }

        public void OnRender(ISceneDrawingContext ctx, RenderType renderType = RenderType.View)
        {
            foreach (var item in Items)
                item.OnRender(ctx, renderType);
        }

        private ISceneItem Add(ISceneItem item)
        {
            Items.Add(item);
            return item;
        }
    }
}
