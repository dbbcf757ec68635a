/*
 * Base for fixed 2D snow and structure sketches built on Scene2D, in scene units with y growing
 * downward. Subclasses call these protected helpers from their constructors to place outlines,
 * rectangles, supports, profile markers, load arrows, text and dimensions. The point-list shapes
 * (DrawSnowUniform, DrawProfile, AddPolyline) all go through DrawFilledPolygon. That method builds
 * a WPF Path and hands it to Add at the origin with z-index -2. CreateDimension can bind a
 * dimension's text to a private change notifier, so an edited value reaches the caller's handler.
 */
using Pelvilor.Common;
using Pelvilor.Common.Scene;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
	public class BaseSnowSource : Scene2D
	{
		/// <summary>
		/// z-index for all dimensions
		/// </summary>
		private const int DIM_Z_INDEX = 11;

		/// <summary>
		/// This is per instance, so a subclass can change it before drawing. AddPolyline's
		/// parameter of the same name hides it inside that method.
		/// </summary>
		protected double MainColumnStrokeThickness = 0.16;

		public BaseSnowSource() : base(null)
		{

		}

		private static readonly SolidColorBrush grayBrush = new SolidColorBrush(Color.FromRgb(0, 118, 156));
		protected static readonly SolidColorBrush BlueBrush = new SolidColorBrush(Color.FromRgb(130, 216, 244));
		protected static readonly SolidColorBrush BlueBrushBeam = new SolidColorBrush(Color.FromRgb(0, 128, 176));
		protected static readonly SolidColorBrush WhiteBrush = new SolidColorBrush(Color.FromRgb(255, 255, 255));
		protected static readonly SolidColorBrush BlueBrushSel = new SolidColorBrush(Color.FromRgb(190, 235, 250));

		/// <summary>
		/// Without a unit, the converter's result is cast straight to string. With a unit, the
		/// value text is joined by a space to whatever the converter returns for 1 with parameter
		/// "m". A null converterParameter is passed as an empty string.
		/// </summary>
		protected string ToString(double value, IValueConverter converter, object converterParameter = null, bool withUnit = false)
		{
			if (!withUnit) {
				return (string)converter.Convert(value, typeof(string), converterParameter ?? "", CultureInfo.CurrentUICulture);
			}
			else {
				string formattedValue = converter.Convert(value, typeof(string), converterParameter ?? "", CultureInfo.CurrentUICulture) as string;
				string unit = converter.Convert(1d, typeof(string), "m", CultureInfo.CurrentUICulture) as string;
				return string.Format("{0} {1}", formattedValue, unit);
			}
		}

		protected Dimension2D CreateDimension(Point start, Point end, double offset, DimTextPosition pos, double value, Action<double> handler, bool ignoreBound = false, bool error = false)
		{
			Binding binding = null;
			Brush textColor = Brushes.Black;
			// Only with a handler is the label bound: the value is wrapped in a ValueNotifier and
			// shown through UnitConverters.GLConverter. Each change to the notifier's Value then
			// calls handler with the new value. The error colour below overrides the bound colour.
			if (handler != null) {
				var sceneData = new ValueNotifier() { Value = value };
				sceneData.PropertyChanged += delegate { handler(sceneData.Value); };
				binding = new Binding("Value")
				{	// conver m to wanted unit
					Converter = UnitConverters.GLConverter,
					Source = sceneData
				};
				textColor = grayBrush;
			}

			if (error) {
				textColor = Brushes.Red;
			}
			Pen pen = new Pen(Brushes.Black, 0.4);
			// Every dimension shares DIM_Z_INDEX and a black 0.4 pen. The cast expects
			// AddDimension to return a Dimension2D.
			return (Dimension2D)base.AddDimension(start, end, offset, false, pos, binding, null, DIM_Z_INDEX, pen, textColor, null, ignoreBound: ignoreBound);
		}

		protected void DrawMainRect(double x1, double y, double width, double length, SolidColorBrush brush, double strokeThickness)
		{
			// width is a half-height: the rectangle reaches width above and below y. For example,
			// (0, -1, 3, 20) covers x 0 to 20 and y -4 to 2.
			var rectangleGeometry = new RectangleGeometry(new Rect(new Point(x1, width + y), new Point(x1 + length, y - width)));
			var path = new System.Windows.Shapes.Path
			{
				Fill = brush,
				Stroke = Brushes.Black,
				StrokeThickness = strokeThickness,
				Data = rectangleGeometry,
			};
			Panel.SetZIndex(path, -2);
			Add(default, path, null, false);
		}

		/// <summary>
		/// Adds special element to load view. First parameter means reference point is the middle of the load, so small library of bigger snow objects can be created
		/// </summary>
		public void Add(Vector pos, UIElement element, object tag = null, bool isSelectable = false)
		{
			(element as FrameworkElement).SetValue(FrameworkElement.TagProperty, tag);
			// element must be a FrameworkElement, because the cast result is used directly to set
			// the tag. pos becomes its placement point, aligned middle-centre.
			ISceneItem sceneItem = base.Add(element, (Point)pos, null, null, isSelectable, Alignment.MiddleCenter);
		}

		/// <summary>
		/// List of points is single clock-wise closed path
		/// </summary>
		protected void DrawFilledPolygon(List<(double x, double y)> points, SolidColorBrush brush, double strokeThickness, bool closed = true, object tag = null, bool isSelectable = false)
		{
			// At least one point is needed: points[0] is the start, and each later point adds a
			// straight segment. closed joins the last point back to the start, and a null brush
			// leaves the shape unfilled.
			var geometry = new PathFigure();
			geometry.StartPoint = new Point(points[0].x, points[0].y);
			geometry.IsClosed = closed;

			var continuation = new PathSegmentCollection();
			for (int i = 1; i < points.Count; i++) {
				var line = new LineSegment();
				line.Point = new Point(points[i].x, points[i].y);
				continuation.Add(line);
			}

			geometry.Segments = continuation;

			var figures = new PathFigureCollection();
			figures.Add(geometry);

			var pathGeometry = new PathGeometry();
			pathGeometry.Figures = figures;

			Path path = new Path();
			path.Fill = brush;
			path.Stroke = Brushes.Black;
			path.StrokeThickness = strokeThickness;
			path.Data = pathGeometry;
			Panel.SetZIndex(path, -2);
			Add(default, path, tag, isSelectable);
		}

		protected void DrawSupport(double x, double y, bool posuv)
		{
			double halfWidth = 0.9;
			double width = 1.5;

			var leftSide = base.AddLine(new Point(0 + x, 0 + y), new Point(-halfWidth + x, (0 + width) + y), new Pen(Brushes.Black, 1));
			var baseLine = base.AddLine(new Point(-halfWidth + x, (0 + width) + y), new Point(halfWidth + x, (0 + width) + y), new Pen(Brushes.Black, 1));
			var rightSide = base.AddLine(new Point(halfWidth + x, (0 + width) + y), new Point(0 + x, 0 + y), new Pen(Brushes.Black, 1));
			if (posuv) {
				var rollerLine = base.AddLine(new Point(-halfWidth + x, (0 + width) + y + width / 3), new Point(halfWidth + x, (0 + width) + y + width / 3), new Pen(Brushes.Black, 1));
			}

		}

		protected void DrawSnowUniform(double x, double y, double height, double length, SolidColorBrush brush)
		{
			var points = new List<(double, double)>();

			// For x = 0, y = 0, height 10 and length 20, the points are (0, 10), (20, 10), (20,
			// 7), (14, 7) and (0, 0). The edge therefore slopes from the step back up to (x, y).
			points.Add((x + 0, y + height));
			points.Add((x + length, y + height));
			points.Add((x + length, y + height * 0.7));
			points.Add((x + length * 0.7, y + height * 0.7));
			points.Add((x + 0, y + 0));

			DrawFilledPolygon(points, brush, MainColumnStrokeThickness);

		}

		protected void DrawProfiles(double x, double y, double height, double length, double dist, double thickness, bool text)
		{
			// length is an absolute x limit, not a distance from x. With x = 0, dist = 4 and
			// length = 10, profiles land at 0, 4 and 8, labelled 1 to 3; none are drawn once x is
			// at or past length. dist must be positive for the loop to end.
			double xPos = x;
			for (int i = 0; xPos < length; i++) {
				DrawProfile(xPos, y, height, length, thickness, text, (i + 1).ToString());
				xPos += dist;

				if (xPos > length)
					break;
			}
		}

		protected void DrawProfile(double x, double y, double height, double length, double thickness, bool extext, string text)
		{
			var points = new List<(double, double)>();

			// This is an open, unfilled step line. For height 5 it runs (x, y), (x + 1, y), (x +
			// 1, y + 5), (x + 2, y + 5), and the label sits at (x + 1, y + 5).
			points.Add((x + 0, y + 0));
			points.Add((x + height / 5, y + 0));
			points.Add((x + height / 5, y + height));
			points.Add((x + height / 5 + height / 5, y + height));

			DrawFilledPolygon(points, null, thickness, false);

			if (extext)
				AddText(text, new Point { X = x + height / 5, Y = y + height }, 11, Brushes.Black, Brushes.Transparent);
		}

		/// <summary>
		/// How far the heavy ground line of a sketch overhangs each side.
		/// </summary>
		protected const double BorderOffset = 1;

		protected ISceneItem AddLine(Point from, Point to)
		{
			return AddLine(from, to, DefaultPen);
		}

		protected Text2D AddText(string text, Point position)
		{
			return AddText(text, position, 11, Brushes.Black, Brushes.Transparent);
		}

		/// <summary>
		/// Open (or, with closed, filled) line through the points.
		/// </summary>
		protected void AddPolyline(List<(double x, double y)> points, SolidColorBrush brush = null, double MainColumnStrokeThickness = 0.16, bool closed = false)
		{
			DrawFilledPolygon(points, brush, MainColumnStrokeThickness, closed);
		}

		/// <summary>
		/// Vertical arrow of length 1 hanging from (x, y); isBottomArrow puts the head at its lower
		/// end (y grows downward), else at (x, y).
		/// </summary>
		protected void AddArrow(double x, double y, bool isBottomArrow)
		{
			Pen pen = new Pen(Brushes.Black, MainColumnStrokeThickness);
			// A bottom arrow's head wings run from (x, y + 1) to (x ± 0.2, y + 0.7) and point
			// down. Otherwise they run from (x, y) to (x ± 0.2, y + 0.3) and point up.
			double tip = isBottomArrow ? y + 1 : y;
			double back = isBottomArrow ? -0.3 : 0.3;
			AddLine(new Point(x, y), new Point(x, y + 1), pen);
			AddLine(new Point(x, tip), new Point(x - 0.2, tip + back), pen);
			AddLine(new Point(x, tip), new Point(x + 0.2, tip + back), pen);
		}

		/// <summary>
		/// Load arrows hanging from the level y at eleven points over [0, length], pointing down;
		/// the load falls linearly from startLoad to endLoad, and the largest of scale and maxLoad
		/// is drawn minLength long.
		/// </summary>
		protected void AddArrows(double scale, double y, double minLength, double length, double endLoad, double startLoad, double maxLoad, double thickness)
		{
			Pen pen = new Pen(Brushes.Black, thickness);
			// If top is zero or negative, every arrow gets length 0 instead of dividing by it.
			double top = System.Math.Max(scale, maxLoad);
			for (int i = 0; i <= 10; i++) {
				double xi = length * i / 10;
				// Example: with scale 2, maxLoad 4, minLength 3, startLoad 4 and endLoad 2, arrow
				// 0 is 3 long, arrow 5 is 2.25 and arrow 10 is 1.5.
				double h = top > 0 ? minLength * (startLoad + (endLoad - startLoad) * i / 10) / top : 0;
				AddLine(new Point(xi, y), new Point(xi, y + h), pen);
				// The wings reach h/4 sideways and back to 0.7 h, so the head scales with the
				// arrow.
				AddLine(new Point(xi, y + h), new Point(xi - h / 4, y + h * 0.7), pen);
				AddLine(new Point(xi, y + h), new Point(xi + h / 4, y + h * 0.7), pen);
			}
		}

		/// <summary>
		/// This is the binding source for editable dimensions. PropertyChanged is raised only when
		/// Value really changes, so setting an equal value does not call the handler.
		/// </summary>
		private class ValueNotifier : INotifyPropertyChanged
		{
			private double _val;
			public double Value
			{
				get => _val;
				set
				{
					if (_val == value)
						return;
					_val = value;
					RaiseChanged(nameof(Value));
				}
			}

			public event PropertyChangedEventHandler PropertyChanged;

			private void RaiseChanged(string propName)
			{
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
			}
		}

	}
}
