/*
 * Gives derived icon classes a Scene2D base with shared brushes and drawing helpers, which they
 * call from their constructors to build fixed pictures. DrawFilledPolygon and DrawMainRect wrap
 * geometry in a Path at z-index -2 and pass it to Add. Add tags the element and registers it with
 * the scene at detail render level. Dimensions created with a handler stay editable, and changes
 * to their bound value are passed back through that handler.
 */
using Pelvilor.Common;
using Pelvilor.Common.Behaviours;
using Pelvilor.Common.Dialogs;
using Pelvilor.Common.Scene;
using Pelvilor.Common.Scene.Api;
using Pelvilor.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
	public class BaseSnowSource : Scene2D
	{
		private const int DimensionFontSize = 11;
		protected double MainColumnStrokeThickness = 0.16;
	
		public BaseSnowSource() : base(null)
		{
		}

		/// <summary>
		/// Despite its name, this brush is RGB(0, 118, 156); CreateDimension uses it for the text
		/// of editable dimensions.
		/// </summary>
		private static readonly SolidColorBrush BlackBrush = new(System.Windows.Media.Color.FromRgb(0, 118, 156));
		protected static readonly SolidColorBrush BlueBrush = new(System.Windows.Media.Color.FromRgb(130, 216, 244));
		protected static readonly SolidColorBrush BlueBrushBeam = new(System.Windows.Media.Color.FromRgb(0, 128, 176));
		protected static readonly SolidColorBrush WhiteBrush = new(System.Windows.Media.Color.FromRgb(255, 255, 255));
		protected static readonly SolidColorBrush BlueBrushSel = new(System.Windows.Media.Color.FromRgb(190, 235, 250));

		protected string ToString(double value, IValueConverter converter, object converterParameter = null, bool withUnit = false)
		{
			// Without a unit, the converter's text is returned as is, using "F2" unless a
			// parameter is given. With a unit, the text is combined with the converter's "F0" text
			// for 1.0 into a DimensionText markup string, where the doubled braces become literal
			// braces.
			if (!withUnit)
				return (string)converter.Convert(value, typeof(string), converterParameter ?? "F2", System.Globalization.CultureInfo.CurrentUICulture);
			else
			{
				string strDim = converter.Convert(value, typeof(string), converterParameter ?? "F2", System.Globalization.CultureInfo.CurrentUICulture) as string;
				string strDimOffset = converter.Convert(1.0, typeof(string), "F0", System.Globalization.CultureInfo.CurrentUICulture) as string;
				return String.Format("{0} {{DimensionText Prefix=\"\" Suffix=\" {1}\"}}", strDim, strDimOffset);
			}
		}

		protected Dimension2D CreateDimension(Point start, Point end, double offset, DimTextPosition pos, double value, System.Action<double> handler, bool ignoreBound = false, bool error = false)
		{
			Binding binding = null;
			Brush fillTextBrush = Brushes.Black;
			// A handler makes the dimension editable: the value is held in a DimensionBindingClass
			// and shown through GLConverter, and each property change calls the handler with the
			// new value. Without a handler, the binding stays null and the text is black. An error
			// turns the text red in both cases.
			if (handler != null)
			{
				var bind = new DimensionBindingClass() { Value = value };
				bind.PropertyChanged += (_, _) =>
				{
					handler(bind.Value);
				};
				binding = new Binding("Value");
				binding.Converter = UnitConverters.GLConverter;
				binding.Source = bind;
				fillTextBrush = BlackBrush;
			}
			if (error)
				fillTextBrush = Brushes.Red;
			var pen = new Pen(Brushes.Black, 0.4);
			return (Dimension2D)AddDimension(start, end, offset, false, pos, binding, null, DimensionFontSize, pen, fillTextBrush, null, DimEndings.DotFilled, null, SceneItemRenderSpecification.Detail, "", true, ignoreBound);
		}

		protected void DrawMainRect(double x1, double y, double width, double length, SolidColorBrush brush, double strokeThickness)
		{
			// width is a half-extent around y, so DrawMainRect(0, -1, 3, 20) spans x from 0 to 20
			// and y from -4 to 2.
			Rect r = new Rect(new Point(x1, width+y), new Point(x1 + length, y-width));
			var path = new Path
			{
				Fill = brush,
				Stroke = Brushes.Black,
				StrokeThickness = strokeThickness,
				Data = new RectangleGeometry(r)
			};
			Panel.SetZIndex(path, -2);
			Add(new(), path);
		}

		public void Add(Vector pos, UIElement element, object tag = null, bool isSelectable = false)
		{
			var s = element as FrameworkElement;
			s.SetValue(FrameworkElement.TagProperty, tag);
			ISceneItem item = Add(element, (Point)pos, isSelectable: isSelectable, renderDetail: SceneItemRenderSpecification.Detail);
		}

		/// <summary>
		/// points[0] is the start point, so the list needs at least one entry; when closed is true,
		/// the last point joins back to it. A null brush leaves only the black outline.
		/// </summary>
		protected void DrawFilledPolygon(List<(double X, double Y)> points, SolidColorBrush brush, double strokeThickness, bool closed=true, object tag=null, bool isSelectable=false)
		{
			PathFigure pathFigure = new PathFigure();
			pathFigure.StartPoint = new Point(points[0].X, points[0].Y);
			pathFigure.IsClosed = closed;
			PathSegmentCollection pathSegmentCollection = new PathSegmentCollection();
			for (int i = 1; i < points.Count; i++)
			{
				LineSegment lineSegment = new LineSegment();
				lineSegment.Point = new Point(points[i].X, points[i].Y);
				pathSegmentCollection.Add(lineSegment);
			}
			pathFigure.Segments = pathSegmentCollection;
			PathFigureCollection pathFigureCollection = new PathFigureCollection();
			pathFigureCollection.Add(pathFigure);
			PathGeometry pathGeometry = new PathGeometry();
			pathGeometry.Figures = pathFigureCollection;
			Path path = new Path();
			path.Fill = brush;
			path.Stroke = Brushes.Black;
			path.StrokeThickness = strokeThickness;
			path.Data = pathGeometry;
			Panel.SetZIndex(path, -2);
			Add(new(), path, tag, isSelectable);
		}

		protected void DrawSupport(double x, double y, bool posuv)
		{
			double windowDist = 0.9;
			double windowH = 1.5;
			var p1 = new Point(0 + x, 0 + y);
			var p2 = new Point(-windowDist + x, windowH + y);
			AddLine(p1, p2, new Pen(Brushes.Black, 1), null, SceneItemRenderSpecification.Detail);

			p1 = new Point(-windowDist + x, windowH + y);
			p2 = new Point(windowDist + x, windowH + y);
			AddLine(p1, p2, new Pen(Brushes.Black, 1), null, SceneItemRenderSpecification.Detail);

			p1 = new Point(windowDist + x, windowH + y);
			p2 = new Point(0 + x, 0 + y);
			AddLine(p1, p2, new Pen(Brushes.Black, 1), null, SceneItemRenderSpecification.Detail);

			if (posuv)
			{
				p1 = new Point(-windowDist + x, windowH + y + windowH / 3);
				p2 = new Point(windowDist + x, windowH + y + windowH / 3);
				AddLine(p1, p2, new Pen(Brushes.Black, 1), null, SceneItemRenderSpecification.Detail);
			}
		}

		protected void DrawSnowUniform(
			double x, double y, double height, double length, SolidColorBrush brush)
		{
			// For height 10 and length 20, the outline runs along y + 10, drops at the right end
			// to y + 7, steps back to x + 14 and slopes down to (x, y).
			var points = new List<(double X, double Y)>
			{
				(x+0, y+0 + height),
				(x+length, y+height),
				(x+length, y+height*0.7),
				(x+length*0.7, y+height*0.7),
				(x+0, y+0)
			};
			DrawFilledPolygon(points, brush, MainColumnStrokeThickness);
		}

		protected void DrawProfiles(double x, double y, double height, double length, double dist,
			double firstPurlinDistance, List<double> positions, double thickness, bool text)
		{
			var x1 = x;
			int i = 0;
			// Each step is the gap to the next profile, so the last step only advances x1. The
			// length check runs after drawing, so one profile past length can still appear. For
			// example, x 0 with steps [5, 5] and length 8 draws labels 1 and 2 at 0 and 5.
			if (positions != null && positions.Any())
			{
				foreach (var step in positions)
				{
					DrawProfile(x1, y, height, length, thickness, text, (i+1).ToString());
					++i;
					if (x1 > length)
						return;
					x1 += step;
				}
				return;
			}
			// Otherwise profiles are spaced by dist while x1 is below length: x 0, dist 4 and
			// length 10 give profiles at 0, 4 and 8.
			while (x1 < length)
			{
				DrawProfile(x1, y, height, length, thickness, text, (i+1).ToString());
				x1 += dist;
				++i;
			}
		}

		protected void DrawProfile(double x, double y, double height,
			double length, double thickness, bool extext, string text)
		{
			// Closed outline through (x, y), (x + h/5, y), (x + h/5, y + h) and (x + 2h/5, y + h);
			// the optional label sits at the top of the vertical edge.
			var points = new List<(double X, double Y)>
			{
				(x+0, y+0),
				(x+height/5, y+0),
				(x+height/5, y+height),
				(x+height/5+height/5, y+height)
			};
			DrawFilledPolygon(points, null, thickness);

			if(extext)
			{
				var textItem = AddText(text, new Point() { X = x + height / 5, Y = y + height });
			}		
		}
	}
}
