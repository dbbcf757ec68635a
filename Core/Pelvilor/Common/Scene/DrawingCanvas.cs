using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Pelvilor.Common.Scene
{
    /// <summary>
    /// Draws a Scene2D into its inner Canvas as WPF shapes. The scene is fitted into the canvas
    /// size with the Y axis pointing up; the scene is drawn again when it, the render type or the
    /// size changes.
    /// </summary>
    public class DrawingCanvas : Border, ISceneDrawingContext
    {
        private const double Margin = 20;

        private IScene2D scene2D;
        private RenderType renderType = RenderType.View;
        private double scale = 1;
        private Rect bounds = Rect.Empty;

        public DrawingCanvas()
        {
            Canvas = new Canvas { ClipToBounds = true };
            Child = Canvas;
            SizeChanged += (s, e) => Redraw();
        }

        public Canvas Canvas { get; }

        /// <summary>
        /// A dependency property, so that a view binds the scene its view model holds.
        /// </summary>
        public static readonly DependencyProperty Scene2DProperty = DependencyProperty.Register(nameof(Scene2D), typeof(IScene2D), typeof(DrawingCanvas),
            new PropertyMetadata(null, (d, e) => { var canvas = (DrawingCanvas)d; canvas.scene2D = (IScene2D)e.NewValue; canvas.Redraw(); }));

        public IScene2D Scene2D
        {
            get => scene2D;
            set => SetValue(Scene2DProperty, value);
        }

        /// <summary>
        /// The scale taken when the canvas has no size to fit the scene into (a report image).
        /// </summary>
        public double BoundingScale { get; set; } = 1;

        public RenderType RenderType
        {
            get => renderType;
            set { renderType = value; Redraw(); }
        }

        public void Redraw()
        {
            Canvas.Children.Clear();
            if (scene2D == null)
                return;
            bounds = scene2D.Bounds;
            double width = double.IsNaN(Canvas.Width) ? ActualWidth : Canvas.Width;
            double height = double.IsNaN(Canvas.Height) ? ActualHeight : Canvas.Height;
            scale = bounds.IsEmpty || width <= 2 * Margin || height <= 2 * Margin
                ? BoundingScale
                : Math.Min((width - 2 * Margin) / Math.Max(bounds.Width, 1e-9), (height - 2 * Margin) / Math.Max(bounds.Height, 1e-9));
            scene2D.OnRender(this, renderType);
        }

        private Point ToCanvas(Point p)
        {
            if (bounds.IsEmpty)
                return p;
            return new Point(Margin + (p.X - bounds.Left) * scale, Margin + (bounds.Bottom - p.Y) * scale);
        }

        private int AddChild(UIElement element)
        {
            return Canvas.Children.Add(element);
        }

        public int DrawLine(Line2D line)
        {
            Point a = ToCanvas(line.From), b = ToCanvas(line.To);
            return AddChild(new Line { X1 = a.X, Y1 = a.Y, X2 = b.X, Y2 = b.Y, Stroke = line.Pen?.Brush, StrokeThickness = line.Pen?.Thickness ?? 1 });
        }

        public int DrawText(Text2D text)
        {
            var block = new TextBlock { Text = text.Text, FontSize = text.FontSize, FontWeight = text.FontWeight, Background = text.Background, Foreground = text.Foreground };
            if (text.ValueBinding != null)
                block.SetBinding(TextBlock.TextProperty, text.ValueBinding);
            return Place(block, text.Position, text.Alignment);
        }

        public int DrawPolygon(Polygon2D polygon)
        {
            return AddChild(new Polygon
            {
                Points = new PointCollection(polygon.Points.Select(ToCanvas)),
                Stroke = polygon.Pen?.Brush,
                StrokeThickness = polygon.Pen?.Thickness ?? 1,
                Fill = polygon.Brush
            });
        }

        public int DrawRectangle(Rectangle2D rect)
        {
            var r = new Rect(ToCanvas(rect.Rect.TopLeft), ToCanvas(rect.Rect.BottomRight));
            var shape = new Rectangle { Width = r.Width, Height = r.Height, Stroke = rect.Pen?.Brush, StrokeThickness = rect.Pen?.Thickness ?? 1, Fill = rect.Brush };
            Canvas.SetLeft(shape, r.Left);
            Canvas.SetTop(shape, r.Top);
            return AddChild(shape);
        }

        public int DrawUIElement(UIElementItem item)
        {
            if (item.Property != null && item.Binding != null && item.Element is FrameworkElement fe)
                fe.SetBinding(item.Property, item.Binding);
            return Place(item.Element, item.Position, item.Alignment);
        }

        public Rect DrawDimension(Dimension2D dimension)
        {
            Point a = ToCanvas(dimension.BeginingPoint), b = ToCanvas(dimension.EndingPoint);
            var along = b - a;
            if (along.Length > 0)
                along.Normalize();
            var normal = new Vector(-along.Y, along.X) * (dimension.OffsetScaleable ? dimension.Offset * scale : dimension.Offset);
            Point a1 = a + normal, b1 = b + normal;
            var pen = dimension.Pen;
            AddChild(new Line { X1 = a.X, Y1 = a.Y, X2 = a1.X, Y2 = a1.Y, Stroke = pen?.Brush, StrokeThickness = pen?.Thickness ?? 1 });
            AddChild(new Line { X1 = b.X, Y1 = b.Y, X2 = b1.X, Y2 = b1.Y, Stroke = pen?.Brush, StrokeThickness = pen?.Thickness ?? 1 });
            AddChild(new Line { X1 = a1.X, Y1 = a1.Y, X2 = b1.X, Y2 = b1.Y, Stroke = pen?.Brush, StrokeThickness = pen?.Thickness ?? 1, ToolTip = dimension.Tooltip });
            var block = new TextBlock { FontSize = dimension.FontSize, Foreground = dimension.Brush, IsEnabled = dimension.Enabled };
            if (dimension.ValueBinding != null)
                block.SetBinding(TextBlock.TextProperty, dimension.ValueBinding);
            var middle = a1 + (b1 - a1) / 2;
            Place(block, middle, Alignment.BottomCenter, false);
            var area = new Rect(a, b);
            area.Union(a1);
            area.Union(b1);
            return area;
        }

        public int DrawCircle(Circle2D circle)
        {
            var c = ToCanvas(circle.Center);
            double r = circle.Radius * scale;
            var shape = new Ellipse { Width = 2 * r, Height = 2 * r, Stroke = circle.pen?.Brush, StrokeThickness = circle.pen?.Thickness ?? 1, Fill = circle.brush };
            Canvas.SetLeft(shape, c.X - r);
            Canvas.SetTop(shape, c.Y - r);
            return AddChild(shape);
        }

        /// <summary>
        /// Sets the element so that the corner or middle named by the alignment sits on the point.
        /// </summary>
        private int Place(UIElement element, Point position, Alignment alignment, bool transform = true)
        {
            var p = transform ? ToCanvas(position) : position;
            element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            var size = element.DesiredSize;
            int column = (int)alignment % 3, row = (int)alignment / 3;
            Canvas.SetLeft(element, p.X - column * size.Width / 2);
            Canvas.SetTop(element, p.Y - row * size.Height / 2);
            return AddChild(element);
        }
    }
}
