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

        public ISceneItem AddLine(Point from, Point to, Pen pen, object tag = null, SceneItemRenderSpecification renderSpec = SceneItemRenderSpecification.None, bool isSelectable = false)
        {
            return Add(new Line2D(from, to, pen, tag, isSelectable, renderSpec));
        }

        public ISceneItem AddPolygon(IList<Point> points, Pen pen, Brush brush, object tag = null, SceneItemRenderSpecification renderSpec = SceneItemRenderSpecification.None)
        {
            return Add(new Polygon2D(points, pen, brush, tag, renderSpec));
        }

        public ISceneItem AddRectangle(Rect rect, Pen pen, Brush brush, bool isSelectable = false, object tag = null, SceneItemRenderSpecification renderSpec = SceneItemRenderSpecification.None)
        {
            return Add(new Rectangle2D(rect, pen, brush, tag, isSelectable, renderSpec));
        }

        public ISceneItem AddText(string text, Point position, double fontSize, SolidColorBrush background, SolidColorBrush foreground, BindingBase valueBinding = null, Alignment alignment = Alignment.BottomLeft, bool isSelectable = false, object tag = null, SceneItemRenderSpecification renderSpec = SceneItemRenderSpecification.None)
        {
            return Add(new Text2D(text, position, fontSize, background, foreground, valueBinding, alignment, isSelectable, tag, renderSpec));
        }

        public ISceneItem AddDimension(Point beginingPoint, Point endingPoint, double offset, bool offsetScaleable, DimTextPosition position, BindingBase valueBinding, BindingBase parameterBinding, int fontSize, Pen pen, Brush brush, Brush parameterBrush = null, DimEndings endings = DimEndings.BothClosed, object tag = null, SceneItemRenderSpecification renderSpec = SceneItemRenderSpecification.None, string tooltip = "", bool enebled = true, bool ignoreBound = false)
        {
            return Add(new Dimension2D(beginingPoint, endingPoint, offset, offsetScaleable, position, endings, valueBinding, parameterBinding, fontSize, pen, brush, parameterBrush, tag, renderSpec, tooltip, enebled, ignoreBound));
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
