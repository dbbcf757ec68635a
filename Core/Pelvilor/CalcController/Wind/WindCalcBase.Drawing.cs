using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using Pelvilor.CalcController.Extensions;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Drawing helpers that the roof and wall drawings share: the bounds a drawing is fitted into,
    /// labels and dimension lines with arrows.
    /// </summary>
    public abstract partial class WindCalcBase
    {
        /// <summary>
        /// Bounds of the drawn model in canvas units, set by each drawing before it calls
        /// EditcanvasInLoad: width is the horizontal extent, length the vertical one.
        /// </summary>
        public static double maxModelWidth = 245, minModelWidth = 150, maxModelLength = 245, minModelLength = 150;

        /// <summary>
        /// Scales a model of the given horizontal and vertical size by one factor so that it fits
        /// within the max bounds, then raises each side to its min bound, so the drawing is always
        /// seen whole.
        /// </summary>
        protected internal static void EditcanvasInLoad(ref double width, ref double length)
        {
            double scale = Math.Min(maxModelWidth / width, maxModelLength / length);
            width = Math.Max(width * scale, minModelWidth);
            length = Math.Max(length * scale, minModelLength);
        }

        /// <summary>
        /// Drawing of the roof with its values; the base draws the legend alone.
        /// </summary>
        public virtual Canvas GetModel(WindLoad model, TypeModelLegend legend, bool disableLegend = false)
        {
            Canvas canvas = new Canvas();
            if (!disableLegend)
                AddLegend(model, legend, 0, 0, ref canvas);
            return canvas;
        }

        /// <summary>
        /// Drawing of the roof turned for the other wind direction; the base draws it as GetModel.
        /// </summary>
        public virtual Canvas GetRotateModel(WindLoad model, TypeModelLegend legend, bool disableLegend = false)
        {
            return GetModel(model, legend, disableLegend);
        }

        /// <summary>
        /// Zone plan for longitudinal wind whose zones call eventZ1 when clicked; empty in the base.
        /// </summary>
        public virtual Canvas GetZoneModel(MouseButtonEventHandler eventZ1, WindLoad model, ZoneTypes SelectedZone, ViewState openFromModule)
        {
            return new Canvas();
        }

        /// <summary>
        /// Zone plan for cross wind; empty in the base.
        /// </summary>
        public virtual Canvas GetZoneModelCross(MouseButtonEventHandler eventZ1, WindLoad model, ZoneTypes SelectedZone, ViewState openFromModule)
        {
            return new Canvas();
        }

        /// <summary>
        /// Legend of the drawing at (StartX, StartY); the roof types that draw one override it.
        /// </summary>
        public virtual void AddLegend(WindLoad model, TypeModelLegend legend, double StartX, double StartY, ref Canvas canvasPanel)
        {
        }

        /// <summary>
        /// Strips of one wind direction side by side, each as wide as its share of the total
        /// length, with its name and the pressure and suction it carries.
        /// </summary>
        public virtual Canvas GetEvlatraModel(List<EvlatraZoneResult> zones)
        {
            Canvas canvas = new Canvas();
            if (zones == null || zones.Count == 0)
                return canvas;
            double total = zones.Sum(z => z.Length);
            double x = 0;
            foreach (EvlatraZoneResult zone in zones)
            {
                double width = total > 0 ? maxModelWidth * zone.Length / total : maxModelWidth / zones.Count;
                Rectangle strip = new Rectangle() { Width = width, Height = 40, Fill = GetPlaneColor(), Stroke = Brushes.Black, StrokeThickness = 1 };
                Canvas.SetLeft(strip, x);
                canvas.Children.Add(strip);
                TextBlock label = TextBlockCreate(string.Format("{0}\n{1:0.###}\n{2:0.###}", zone.Name, zone.Pressure, zone.Sucction));
                Canvas.SetLeft(label, x + 2);
                Canvas.SetTop(label, 42);
                canvas.Children.Add(label);
                x += width;
            }
            canvas.Width = x;
            canvas.Height = 100;
            return canvas;
        }

        /// <summary>
        /// Wind arrow at (x, y) pointing right, at the drawn building.
        /// </summary>
        protected internal void AddWind(double x, double y, ref Canvas canvas)
        {
            canvas.Children.Add(new Line() { X1 = x - 25, Y1 = y, X2 = x, Y2 = y, Stroke = Brushes.Black, StrokeThickness = 2 });
            canvas.Children.Add(Arrow(x, y, -8, 0));
        }

        /// <summary>
        /// Ground line under a drawn wall: from (x, y) across the wall of the given length and a
        /// little past it.
        /// </summary>
        protected internal static void DrawArr(double x, double y, double length, ref Canvas canvas)
        {
            canvas.Children.Add(new Line() { X1 = x, Y1 = y, X2 = x + length + 30, Y2 = y, Stroke = Brushes.Black, StrokeThickness = 2 });
        }

        /// <summary>
        /// Outline of a circular arc of the given radius from start to end (both shifted by
        /// origin), bulging upwards, drawn as one quadratic Bezier curve whose control point lies
        /// twice the arc's rise above the chord's middle.
        /// </summary>
        protected internal static void DrawArcWithQuadraticBezier(Point origin, double radius, Point start, Point end, ref Canvas canvas, int zIndex = 0)
        {
            start.Offset(origin.X, origin.Y);
            end.Offset(origin.X, origin.Y);
            double halfChord = (end - start).Length / 2;
            double rise = radius > halfChord ? radius - Math.Sqrt(radius * radius - halfChord * halfChord) : halfChord;
            Point control = new Point((start.X + end.X) / 2, (start.Y + end.Y) / 2 - 2 * rise);
            PathFigure figure = new PathFigure() { StartPoint = start };
            figure.Segments.Add(new QuadraticBezierSegment(control, end, true));
            PathGeometry geometry = new PathGeometry();
            geometry.Figures.Add(figure);
            Path path = new Path() { Data = geometry, Stroke = Brushes.Black, StrokeThickness = 1 };
            Panel.SetZIndex(path, zIndex);
            canvas.Children.Add(path);
        }

        /// <summary>
        /// Legend column at (StartX, StartY): the title, then one row per zone of this roof type
        /// with the zone's value of the named result (Cpe10, W10, ...) as the converter shows it,
        /// followed by the unit.
        /// </summary>
        public virtual void AddLegendModel(string proterty, WindLoad model, double StartX, double StartY, IValueConverter converter, ref Canvas canvasPanel,
            List<Run> unit = null, List<Run> title = null)
        {
            StackPanel panel = new StackPanel();
            Panel.SetZIndex(panel, 20);
            Canvas.SetLeft(panel, StartX);
            Canvas.SetTop(panel, StartY);
            TextBlock titleBlock = new TextBlock();
            if (title != null)
                titleBlock.AddText(title);
            panel.Children.Add(titleBlock);
            foreach (TypeRegion region in types.Where(model.RegionResults.ContainsKey))
            {
                TextBlock row = TextBlockCreate(region + ": " + model.RegionResults[region][proterty].AsMultiBinding(converter, "c", false) + " ");
                if (unit != null)
                    row.AddText(unit.Select(run => new Run(run.Text) { BaselineAlignment = run.BaselineAlignment, FontSize = run.FontSize }).ToList());
                panel.Children.Add(row);
            }
            canvasPanel.Children.Add(panel);
        }

        /// <summary>
        /// Legend of the turned drawing; the base shows the same column as AddLegendModel.
        /// </summary>
        public virtual void AddLegendModelR(string proterty, WindLoad model, double StartX, double StartY, IValueConverter converter, ref Canvas canvasPanel,
            List<Run> unit = null, List<Run> title = null)
        {
            AddLegendModel(proterty, model, StartX, StartY, converter, ref canvasPanel, unit, title);
        }

        /// <summary>
        /// Left and top margins of the roof drawings: dimension lines stand at Tabs, the roof
        /// starts at Tabs1.
        /// </summary>
        protected const double Tabs = 30, Tabs1 = 60;

        /// <summary>
        /// Dimension of the given length from (x, y) with its text: vertical when hasMore is set,
        /// else horizontal.
        /// </summary>
        protected static void appendText(string text, double x, double y, double length, ref Canvas canvas, bool hasMore)
        {
            if (hasMore)
                CreateTextBlockVerticalDimArrow(text, x, y, length, ref canvas);
            else
                CreateTextBlockHorizontalDimArrow(text, x, y, length, ref canvas);
        }

        protected static TextBlock GetLegendBlock()
        {
            return new TextBlock() { Foreground = Brushes.Black };
        }

        protected static void AddRunsToTextBlock(ref TextBlock textBlock, List<Run> runs)
        {
            textBlock.AddText(runs);
        }

        /// <summary>
        /// The value as the converter shows it for the given parameter (see AsMultiBinding).
        /// </summary>
        protected static object ConvertValueGetString(double value, IValueConverter converter, string parameter = null, bool back = false)
        {
            return value.AsMultiBinding(converter, parameter, back);
        }

        /// <summary>
        /// The value with two decimals, a zero before the point below one.
        /// </summary>
        protected static string ToPrecisionWithLeadingZeros(double value)
        {
            return value.ToString("0.00", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// A zone under the mouse is outlined thicker, and goes back when the mouse leaves it.
        /// </summary>
        protected static void OnRectangleMouseEnter(object sender, MouseEventArgs e)
        {
            if (sender is Shape shape)
                shape.StrokeThickness += 1;
        }

        protected static void OnRectangleMouseLeave(object sender, MouseEventArgs e)
        {
            if (sender is Shape shape)
                shape.StrokeThickness = Math.Max(shape.StrokeThickness - 1, 0);
        }

        /// <summary>
        /// Outline of the zone chosen in the select box.
        /// </summary>
        protected static void DrawSelectedBorder(Shape shape)
        {
            shape.Stroke = Brushes.Red;
            shape.StrokeThickness = 2;
        }

        protected static Brush GetPlaneColor()
        {
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFB0B7C6"));
        }

        protected internal static TextBlock TextBlockCreate(string text)
        {
            return new TextBlock() { Text = text, Foreground = Brushes.Black };
        }

        /// <summary>
        /// Called by a drawing once it is finished; nothing it could set is read afterwards, so it
        /// has nothing to do.
        /// </summary>
        protected internal static void CreateLegendTitleTwoSize()
        {
        }

        /// <summary>
        /// Horizontal dimension line from (x, y) of the given length, with arrow heads at both
        /// ends; the text, if any, stands above its middle, or below it when under is set.
        /// </summary>
        protected internal static void CreateTextBlockHorizontalDimArrow(string text, double x, double y, double length, ref Canvas canvas, bool under = false)
        {
            CreateTextBlockHorizontalDimArrow(x, y, length, ref canvas);
            TextBlock label = TextBlockCreate(text);
            label.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            Canvas.SetLeft(label, x + (length - label.DesiredSize.Width) / 2);
            Canvas.SetTop(label, under ? y + 2 : y - label.DesiredSize.Height - 2);
            canvas.Children.Add(label);
        }

        protected internal static void CreateTextBlockHorizontalDimArrow(double x, double y, double length, ref Canvas canvas)
        {
            canvas.Children.Add(new Line() { X1 = x, Y1 = y, X2 = x + length, Y2 = y, Stroke = Brushes.Black, StrokeThickness = 1 });
            canvas.Children.Add(Arrow(x, y, 5, 0));
            canvas.Children.Add(Arrow(x + length, y, -5, 0));
        }

        /// <summary>
        /// Vertical dimension line from (x, y) down by the given length, with arrow heads at both
        /// ends; the text is turned to read upwards beside its middle, on the left or, when right
        /// is set, on the right.
        /// </summary>
        protected internal static void CreateTextBlockVerticalDimArrow(string text, double x, double y, double length, ref Canvas canvas, bool right = false)
        {
            canvas.Children.Add(new Line() { X1 = x, Y1 = y, X2 = x, Y2 = y + length, Stroke = Brushes.Black, StrokeThickness = 1 });
            canvas.Children.Add(Arrow(x, y, 0, 5));
            canvas.Children.Add(Arrow(x, y + length, 0, -5));
            TextBlock label = TextBlockCreate(text);
            label.LayoutTransform = new RotateTransform(-90);
            label.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            Canvas.SetLeft(label, right ? x + 2 : x - label.DesiredSize.Width - 2);
            Canvas.SetTop(label, y + (length - label.DesiredSize.Height) / 2);
            canvas.Children.Add(label);
        }

        /// <summary>
        /// Arrow head at the tip (x, y), its sides running back by (dx, dy).
        /// </summary>
        private static Polygon Arrow(double x, double y, double dx, double dy)
        {
            var polygon = new Polygon() { Fill = Brushes.Black };
            polygon.Points.Add(new Point(x, y));
            polygon.Points.Add(new Point(x + dx - dy / 2, y + dy - dx / 2));
            polygon.Points.Add(new Point(x + dx + dy / 2, y + dy + dx / 2));
            return polygon;
        }
    }
}
