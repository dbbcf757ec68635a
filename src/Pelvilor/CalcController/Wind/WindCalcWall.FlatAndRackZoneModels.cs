namespace Pelvilor.CalcController.Wind
{
	using global::System.Windows;
	using global::System.Windows.Controls;
	using global::System.Windows.Media;
	using global::System.Windows.Shapes;
	using Pelvilor.DataModel.Wind;
	using PurlinChecks;

	/// <summary>The wind calc wall.</summary>
	public partial class WindCalcWall : Pelvilor.CalcController.Wind.WindCalcBase
	{
		/// <summary>The get zone rotate model flat.</summary>
		/// <param name="model">The model.</param>
		/// <returns>The <see cref="Canvas" />.</returns>
		public Canvas GetZoneRotateModelFlat(WindLoad model)
		{
			// These statics are set before EditcanvasInLoad runs, so it sees these bounds. The
			// rack methods never set them and use whatever values were left here.
			WindCalcBase.maxModelWidth = 245.0;
			WindCalcBase.minModelWidth = 150.0;
			WindCalcBase.maxModelLength = 245.0;
			WindCalcBase.minModelLength = 150.0;
			Canvas canvas = new Canvas();
			double wideWallD = model.WideWallD;
			double refHeightShiel = model.RefHeightShiel;
			// EditcanvasInLoad rewrites both values by ref into drawing units. From here on,
			// wideWallD and refHeightShiel are canvas sizes, while the model fields stay in real
			// units for the labels.
			WindCalcBase.EditcanvasInLoad(ref wideWallD, ref refHeightShiel);
			// This is the zone reference length: the smaller of the wall length and twice the
			// larger height. For example, B = 20 with heights 6 and 8 gives min(20, 16) = 16.
			double num = global::System.Math.Min(model.LengthWallB, (2.0 * global::System.Math.Max(model.RefHeightWall, model.RefHeightShiel)));
			// These are the real zone widths, one fifth and four fifths of num. With num = 16 they
			// are 3.2 and 12.8, and they are used only in the dimension labels.
			double num2 = (num / 5.0);
			double num3 = ((4.0 * num) / 5.0);
			// This scales num by the same ratio EditcanvasInLoad applied to the width, so zones
			// line up with the drawn wall. With drawn 245 for a model 30, num = 16 gives 130.67.
			double num4 = ((wideWallD * num) / model.WideWallD);
			// A 150 floor keeps the first two zones wide enough to hold their labels. The 130.67
			// example becomes 150, so num5 = 30 and num6 = 120.
			num4 = global::System.Math.Max(150.0, num4);
			double num5 = (num4 / 5.0);
			double num6 = ((4.0 * num4) / 5.0);
			// The second zone is trimmed so that the first two zones never run past the drawn
			// wall's right edge.
			if ((num6 + num5 > wideWallD))
			{
				num6 = (wideWallD - num5);
			}
			// This first polygon covers the whole wall. Whatever the later zones leave uncovered
			// shows this fill.
			Polygon polygon = new Polygon()
			{
				Stroke = Brushes.Black,
				Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(248))),
				StrokeThickness = 1.0,
			};
			polygon.Points = new PointCollection()
			{
				new global::System.Windows.Point(80.0, (60.0 + refHeightShiel)),
				new global::System.Windows.Point(80.0, 60.0),
				new global::System.Windows.Point((80.0 + wideWallD), 60.0),
				new global::System.Windows.Point((80.0 + wideWallD), (60.0 + refHeightShiel)),
			};
			global::System.Windows.Controls.Panel.SetZIndex(polygon, 20);
			global::System.Windows.Controls.Canvas.SetLeft(polygon, 0.0);
			global::System.Windows.Controls.Canvas.SetTop(polygon, 0.0);
			// All polygons share ZIndex 20, so the order of adding decides the stacking, and later
			// zones paint over this one.
			int num7 = canvas.Children.Add(polygon);
			Polygon polygon2 = new Polygon()
			{
				Stroke = Brushes.Black,
				Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(233))),
				StrokeThickness = 1.0,
			};
			// This is true only when the drawn wall is narrower than num5. The whole wall then
			// becomes the first zone, and num5 is clamped so that later tests and label centring
			// use the wall width.
			if ((num5 > wideWallD))
			{
				polygon2.Points = new PointCollection()
				{
					new global::System.Windows.Point(80.0, (60.0 + refHeightShiel)),
					new global::System.Windows.Point(80.0, 60.0),
					new global::System.Windows.Point((80.0 + wideWallD), 60.0),
					new global::System.Windows.Point((80.0 + wideWallD), (60.0 + refHeightShiel)),
				};
				num5 = wideWallD;
			}
			else
			{
				polygon2.Points = new PointCollection()
				{
					new global::System.Windows.Point(80.0, (60.0 + refHeightShiel)),
					new global::System.Windows.Point(80.0, 60.0),
					new global::System.Windows.Point((80.0 + num5), 60.0),
					new global::System.Windows.Point((80.0 + num5), (60.0 + refHeightShiel)),
				};
			}
			global::System.Windows.Controls.Panel.SetZIndex(polygon2, 20);
			global::System.Windows.Controls.Canvas.SetLeft(polygon2, 0.0);
			global::System.Windows.Controls.Canvas.SetTop(polygon2, 0.0);
			int num8 = canvas.Children.Add(polygon2);
			// The third-zone polygon is drawn only when both earlier zones leave room. It spans
			// from num4 to the right edge, and since num5 + num6 equals num4 unless trimmed, it
			// abuts the second zone.
			if ((num5 < wideWallD && num5 + num6 < wideWallD))
			{
				Polygon polygon3 = new Polygon()
				{
					Stroke = Brushes.Black,
					Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(263))),
					StrokeThickness = 1.0,
				};
				polygon3.Points = new PointCollection()
				{
					new global::System.Windows.Point((80.0 + wideWallD), (60.0 + refHeightShiel)),
					new global::System.Windows.Point((80.0 + wideWallD), 60.0),
					new global::System.Windows.Point((80.0 + num4), 60.0),
					new global::System.Windows.Point((80.0 + num4), (60.0 + refHeightShiel)),
				};
				global::System.Windows.Controls.Panel.SetZIndex(polygon3, 20);
				global::System.Windows.Controls.Canvas.SetLeft(polygon3, 0.0);
				global::System.Windows.Controls.Canvas.SetTop(polygon3, 0.0);
				int num9 = canvas.Children.Add(polygon3);
			}
			TextBlock textBlock2 = WindCalcBase.TextBlockCreate(TextResources.GetText(278));
			global::System.Windows.Controls.Panel.SetZIndex(textBlock2, 20);
			// Labels are centred inside their zone from ActualWidth/ActualHeight. The offsets are
			// correct only if TextBlockCreate returns a block that already has a size.
			global::System.Windows.Controls.Canvas.SetLeft(textBlock2, (80.0 + ((num5 - textBlock2.ActualWidth) / 2.0)));
			global::System.Windows.Controls.Canvas.SetTop(textBlock2, (60.0 + ((refHeightShiel - textBlock2.ActualHeight) / 2.0)));
			int num10 = canvas.Children.Add(textBlock2);
			if ((num5 < wideWallD))
			{
				TextBlock textBlock3 = WindCalcBase.TextBlockCreate(TextResources.GetText(284));
				global::System.Windows.Controls.Panel.SetZIndex(textBlock3, 20);
				global::System.Windows.Controls.Canvas.SetLeft(textBlock3, (80.0 + num5 + ((num6 - textBlock3.ActualWidth) / 2.0)));
				global::System.Windows.Controls.Canvas.SetTop(textBlock3, (60.0 + ((refHeightShiel - textBlock3.ActualHeight) / 2.0)));
				int num11 = canvas.Children.Add(textBlock3);
			}
			// The third label shows under the same width test as its polygon, so the label and the
			// shading appear together.
			if ((num5 + num6 < wideWallD))
			{
				TextBlock textBlock4 = WindCalcBase.TextBlockCreate(TextResources.GetText(287));
				global::System.Windows.Controls.Panel.SetZIndex(textBlock4, 20);
				global::System.Windows.Controls.Canvas.SetLeft(textBlock4, (80.0 + num4 + ((wideWallD - num4 - textBlock4.ActualWidth) / 2.0)));
				global::System.Windows.Controls.Canvas.SetTop(textBlock4, (60.0 + ((refHeightShiel - textBlock4.ActualHeight) / 2.0)));
				int num12 = canvas.Children.Add(textBlock4);
			}
			WindCalcBase.CreateTextBlockHorizontalDimArrow(65.0, (60.0 + refHeightShiel), wideWallD, ref canvas);
			WindCalcBase.CreateTextBlockHorizontalDimArrow(TextResources.GetText(290) + model.WideWallD.ToString() + TextResources.GetText(228), 80.0, 40.0, wideWallD, ref canvas, false);
			WindCalcBase.CreateTextBlockVerticalDimArrow(TextResources.GetText(310) + model.RefHeightWall.ToString() + TextResources.GetText(228), (80.0 + wideWallD + 45.0), 60.0, refHeightShiel, ref canvas, true);
			// The canvas is padded 80 to the left and 60 to the right, and 60 above and below, to
			// leave room for the dimension lines and side labels.
			canvas.Width = (80.0 + wideWallD + 60.0);
			canvas.Height = (60.0 + refHeightShiel + 60.0);
			if ((num5 < wideWallD))
			{
				// The dimension line spans the drawn width num5, but its text shows the real width
				// num2, because the drawing is scaled and the text is not.
				WindCalcBase.CreateTextBlockHorizontalDimArrow(TextResources.GetText(1261) + num2.ToString() + TextResources.GetText(228), 80.0, (60.0 + refHeightShiel + 30.0), num5, ref canvas, false);
			}
			// The num6 > 0 test skips the label when trimming has left no second zone.
			if ((num6 > 0.0 && num5 + num6 < wideWallD))
			{
				WindCalcBase.CreateTextBlockHorizontalDimArrow(TextResources.GetText(1274) + num3.ToString() + TextResources.GetText(228), (80.0 + num5), (60.0 + refHeightShiel + 30.0), num6, ref canvas, true);
			}
			this.AddWind(50.0, (60.0 + refHeightShiel / 2.0), ref canvas);
			WindCalcBase.CreateLegendTitleTwoSize();
			return canvas;
		}

		/// <summary>The get zone rotate model cross flat.</summary>
		/// <param name="model">The model.</param>
		/// <returns>The <see cref="Canvas" />.</returns>
		public Canvas GetZoneRotateModelCrossFlat(WindLoad model)
		{
			WindCalcBase.maxModelWidth = 245.0;
			WindCalcBase.minModelWidth = 150.0;
			WindCalcBase.maxModelLength = 245.0;
			WindCalcBase.minModelLength = 150.0;
			Canvas canvas = new Canvas();
			double wideWallD = model.WideWallD;
			double refHeightShiel = model.RefHeightShiel;
			WindCalcBase.EditcanvasInLoad(ref wideWallD, ref refHeightShiel);
			// This method uses the same reference length and scaling as the flat version. Here
			// num6 covers num4 in full (4/5 + 1/5), because the cross case draws a single zone.
			double num = global::System.Math.Min(model.LengthWallB, (2.0 * global::System.Math.Max(model.RefHeightWall, model.RefHeightShiel)));
			double num4 = ((wideWallD * num) / model.WideWallD);
			num4 = global::System.Math.Max(150.0, num4);
			double num5 = (num4 / 5.0);
			double num6 = (4.0 * num4 / 5.0 + num5);
			Polygon polygon = new Polygon()
			{
				Stroke = Brushes.Black,
				Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(248))),
				StrokeThickness = 1.0,
			};
			polygon.Points = new PointCollection()
			{
				new global::System.Windows.Point(80.0, (60.0 + refHeightShiel)),
				new global::System.Windows.Point(80.0, 60.0),
				new global::System.Windows.Point((80.0 + wideWallD), 60.0),
				new global::System.Windows.Point((80.0 + wideWallD), (60.0 + refHeightShiel)),
			};
			global::System.Windows.Controls.Panel.SetZIndex(polygon, 20);
			global::System.Windows.Controls.Canvas.SetLeft(polygon, 0.0);
			global::System.Windows.Controls.Canvas.SetTop(polygon, 0.0);
			int num8 = canvas.Children.Add(polygon);
			TextBlock textBlock2 = WindCalcBase.TextBlockCreate(TextResources.GetText(1289));
			global::System.Windows.Controls.Panel.SetZIndex(textBlock2, 20);
			// The label starts at the midpoint instead of being centred on its own width, so it
			// sits right of centre.
			global::System.Windows.Controls.Canvas.SetLeft(textBlock2, (80.0 + (wideWallD / 2.0)));
			global::System.Windows.Controls.Canvas.SetTop(textBlock2, (60.0 + ((refHeightShiel - textBlock2.ActualHeight) / 2.0)));
			int num9 = canvas.Children.Add(textBlock2);
			WindCalcBase.CreateTextBlockHorizontalDimArrow(65.0, (60.0 + refHeightShiel), wideWallD, ref canvas);
			WindCalcBase.CreateTextBlockHorizontalDimArrow(TextResources.GetText(290) + model.WideWallD.ToString() + TextResources.GetText(228), 80.0, 40.0, wideWallD, ref canvas, false);
			WindCalcBase.CreateTextBlockVerticalDimArrow(TextResources.GetText(310) + model.RefHeightWall.ToString() + TextResources.GetText(228), (80.0 + wideWallD + 45.0), 60.0, refHeightShiel, ref canvas, true);
			canvas.Width = (80.0 + wideWallD + 60.0);
			canvas.Height = (60.0 + refHeightShiel + 60.0);
			WindCalcBase.CreateLegendTitleTwoSize();
			return canvas;
		}

		/// <summary>The get zone rotate model rack.</summary>
		/// <param name="model">The model.</param>
		/// <returns>The <see cref="Canvas" />.</returns>
		public Canvas GetZoneRotateModelRack(WindLoad model)
		{
			Canvas canvas = new Canvas();
			double refHeightRidge = model.RefHeightRidge;
			// This is the rise of the sloped top, in real units: the wall width times sin of
			// AngleAlpha in degrees. With D = 10 and 30°, the rise is 5.
			double num = (global::System.Math.Sin(((model.AngleAlpha * global::System.Math.PI) / 180.0)) * model.WideWallD);
			double wideWallD = model.WideWallD;
			double refHeightShiel = model.RefHeightShiel;
			// Unlike the flat version, the reference length here uses only RefHeightWall and not
			// the larger of the two heights.
			double num2 = global::System.Math.Min(model.LengthWallB, (2.0 * model.RefHeightWall));
			double num3 = (num2 / 5.0);
			double num4 = ((4.0 * num2) / 5.0);
			WindCalcBase.EditcanvasInLoad(ref wideWallD, ref refHeightShiel);
			// The rise is converted to drawing units by the height scale, the drawn height over
			// RefHeightWall.
			double num5 = ((refHeightShiel * num) / model.RefHeightWall);
			if ((num5 > refHeightShiel))
			{
				num5 = (refHeightShiel - 10.0);
			}
			// After both caps, num5 never exceeds one third of the drawn height, so a steep roof
			// cannot flatten the diagram.
			if ((num5 > (refHeightShiel / 3.0)))
			{
				num5 = (refHeightShiel / 3.0);
			}
			double num6 = ((wideWallD * num2) / model.WideWallD);
			num6 = global::System.Math.Max(150.0, num6);
			double num7 = (num6 / 5.0);
			double num8 = ((4.0 * num6) / 5.0);
			if ((num8 + num7 > wideWallD))
			{
				num8 = (wideWallD - num7);
			}
			// The sloped edge runs from y = num5 at x = 0 to y = 0 at the right edge, so its
			// height at x is num5/D·(D − x). This line gives the edge height at the first zone
			// boundary. With num5 = 30, D = 245 and num7 = 30, the result is 30·215/245 ≈ 26.33.
			double num9 = (((num5 / wideWallD) * (wideWallD - num7)));
			// This gives the edge height at num6, where the second zone ends, so the third-zone
			// polygon meets the slope.
			double num10 = (((num5 / wideWallD) * (wideWallD - num6)));
			Polygon polygon = new Polygon()
			{
				Stroke = Brushes.Black,
				Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(248))),
				StrokeThickness = 1.0,
			};
			polygon.Points = new PointCollection()
			{
				new global::System.Windows.Point(80.0, (60.0 + refHeightShiel)),
				new global::System.Windows.Point(80.0, (60.0 + num5)),
				new global::System.Windows.Point((80.0 + wideWallD), 60.0),
				new global::System.Windows.Point((80.0 + wideWallD), (60.0 + refHeightShiel)),
			};
			// ZIndex 15 puts the whole-wall polygon beneath the zone polygons, which are at 19 and
			// 20.
			global::System.Windows.Controls.Panel.SetZIndex(polygon, 15);
			global::System.Windows.Controls.Canvas.SetLeft(polygon, 0.0);
			global::System.Windows.Controls.Canvas.SetTop(polygon, 0.0);
			int num11 = canvas.Children.Add(polygon);
			Polygon polygon2 = new Polygon()
			{
				Stroke = Brushes.Black,
				Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(233))),
				StrokeThickness = 1.0,
			};
			if ((num7 > wideWallD))
			{
				polygon2.Points = new PointCollection()
				{
					new global::System.Windows.Point(80.0, (60.0 + refHeightShiel)),
					new global::System.Windows.Point(80.0, (60.0 + num5)),
					new global::System.Windows.Point((80.0 + wideWallD), 60.0),
					new global::System.Windows.Point((80.0 + wideWallD), (60.0 + refHeightShiel)),
				};
				num7 = wideWallD;
			}
			else
			{
				polygon2.Points = new PointCollection()
				{
					new global::System.Windows.Point(80.0, (60.0 + refHeightShiel)),
					new global::System.Windows.Point(80.0, (60.0 + num5)),
					new global::System.Windows.Point((80.0 + num7), (60.0 + num9)),
					new global::System.Windows.Point((80.0 + num7), (60.0 + refHeightShiel)),
				};
			}
			global::System.Windows.Controls.Panel.SetZIndex(polygon2, 20);
			global::System.Windows.Controls.Canvas.SetLeft(polygon2, 0.0);
			global::System.Windows.Controls.Canvas.SetTop(polygon2, 0.0);
			int num12 = canvas.Children.Add(polygon2);
			// With three zones, the full-wall polygon is recoloured to the third-zone fill. A
			// polygon with the base fill, covering 0..num6 at ZIndex 19, then sits over it. The
			// first zone at ZIndex 20 paints over both, which leaves three bands.
			if ((num7 < wideWallD && num7 + num8 < wideWallD))
			{
				polygon.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(263)));
				Polygon polygon3 = new Polygon()
				{
					Stroke = Brushes.Black,
					Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(248))),
					StrokeThickness = 1.0,
				};
				polygon3.Points = new PointCollection()
				{
					new global::System.Windows.Point(80.0, (60.0 + refHeightShiel)),
					new global::System.Windows.Point(80.0, (60.0 + num5)),
					new global::System.Windows.Point((80.0 + num6), (60.0 + num10)),
					new global::System.Windows.Point((80.0 + num6), (60.0 + refHeightShiel)),
				};
				global::System.Windows.Controls.Panel.SetZIndex(polygon3, 19);
				global::System.Windows.Controls.Canvas.SetLeft(polygon3, 0.0);
				global::System.Windows.Controls.Canvas.SetTop(polygon3, 0.0);
				int num13 = canvas.Children.Add(polygon3);
			}
			TextBlock textBlock2 = WindCalcBase.TextBlockCreate(TextResources.GetText(278));
			global::System.Windows.Controls.Panel.SetZIndex(textBlock2, 20);
			global::System.Windows.Controls.Canvas.SetLeft(textBlock2, (80.0 + ((num7 - textBlock2.ActualWidth) / 2.0)));
			// Labels are centred vertically in the part below the slope's left height, num5, so
			// that they stay inside the shape.
			global::System.Windows.Controls.Canvas.SetTop(textBlock2, (60.0 + num5 + ((refHeightShiel - num5 - textBlock2.ActualHeight) / 2.0)));
			int num14 = canvas.Children.Add(textBlock2);
			if ((num7 < wideWallD))
			{
				TextBlock textBlock3 = WindCalcBase.TextBlockCreate(TextResources.GetText(284));
				global::System.Windows.Controls.Panel.SetZIndex(textBlock3, 20);
				global::System.Windows.Controls.Canvas.SetLeft(textBlock3, (80.0 + num7 + ((num8 - textBlock3.ActualWidth) / 2.0)));
				global::System.Windows.Controls.Canvas.SetTop(textBlock3, (60.0 + num5 + ((refHeightShiel - num5 - textBlock3.ActualHeight) / 2.0)));
				int num15 = canvas.Children.Add(textBlock3);
			}
			if ((num7 + num8 < wideWallD))
			{
				TextBlock textBlock4 = WindCalcBase.TextBlockCreate(TextResources.GetText(287));
				global::System.Windows.Controls.Panel.SetZIndex(textBlock4, 20);
				global::System.Windows.Controls.Canvas.SetLeft(textBlock4, (80.0 + num6 + ((wideWallD - num6 - textBlock4.ActualWidth) / 2.0)));
				global::System.Windows.Controls.Canvas.SetTop(textBlock4, (60.0 + num5 + ((refHeightShiel - num5 - textBlock4.ActualHeight) / 2.0)));
				int num16 = canvas.Children.Add(textBlock4);
			}
			WindCalcBase.CreateTextBlockHorizontalDimArrow(65.0, (60.0 + refHeightShiel), wideWallD, ref canvas);
			WindCalcBase.CreateTextBlockHorizontalDimArrow(TextResources.GetText(290) + model.WideWallD.ToString() + TextResources.GetText(228), 80.0, 40.0, wideWallD, ref canvas, false);
			WindCalcBase.CreateTextBlockVerticalDimArrow(TextResources.GetText(310) + model.RefHeightWall.ToString() + TextResources.GetText(228), (80.0 + wideWallD + 45.0), 60.0, refHeightShiel, ref canvas, true);
			// The right margin is 80 here rather than the 60 used in the flat versions.
			canvas.Width = (80.0 + wideWallD + 80.0);
			canvas.Height = (60.0 + refHeightShiel + 60.0);
			if ((num7 < wideWallD))
			{
				WindCalcBase.CreateTextBlockHorizontalDimArrow(TextResources.GetText(1261) + num3.ToString() + TextResources.GetText(228), 80.0, (60.0 + refHeightShiel + 30.0), num7, ref canvas, false);
			}
			if ((num7 + num8 < wideWallD))
			{
				WindCalcBase.CreateTextBlockHorizontalDimArrow(TextResources.GetText(1274) + num4.ToString() + TextResources.GetText(228), (80.0 + num7), (60.0 + refHeightShiel + 30.0), num8, ref canvas, true);
			}
			this.AddWind(50.0, (60.0 + refHeightShiel / 2.0), ref canvas);
			return canvas;
		}

		/// <summary>The get zone rotate model cross rack.</summary>
		/// <param name="model">The model.</param>
		/// <returns>The <see cref="Canvas" />.</returns>
		public Canvas GetZoneRotateModelCrossRack(WindLoad model)
		{
			Canvas canvas = new Canvas();
			double refHeightRidge = model.RefHeightRidge;
			double num = (global::System.Math.Sin(((model.AngleAlpha * global::System.Math.PI) / 180.0)) * model.WideWallD);
			double wideWallD = model.WideWallD;
			double refHeightShiel = model.RefHeightShiel;
			double num2 = global::System.Math.Min(model.LengthWallB, (2.0 * model.RefHeightWall));
			WindCalcBase.EditcanvasInLoad(ref wideWallD, ref refHeightShiel);
			double num5 = ((refHeightShiel * num) / model.RefHeightWall);
			if ((num5 > refHeightShiel))
			{
				num5 = (refHeightShiel - 10.0);
			}
			if ((num5 > (refHeightShiel / 3.0)))
			{
				num5 = (refHeightShiel / 3.0);
			}
			double num6 = (wideWallD * num2 / model.WideWallD);
			num6 = global::System.Math.Max(150.0, num6);
			double num7 = (num6 / 5.0);
			// In this cross case only num7 is used after this point, to place the single label.
			// num8 is computed and then left unused.
			double num8 = (4.0 * num6 / 5.0 + num7);
			Polygon polygon = new Polygon()
			{
				Stroke = Brushes.Black,
				Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(248))),
				StrokeThickness = 1.0,
			};
			polygon.Points = new PointCollection()
			{
				new global::System.Windows.Point(80.0, (60.0 + refHeightShiel)),
				new global::System.Windows.Point(80.0, (60.0 + num5)),
				new global::System.Windows.Point((80.0 + wideWallD), 60.0),
				new global::System.Windows.Point((80.0 + wideWallD), (60.0 + refHeightShiel)),
			};
			global::System.Windows.Controls.Panel.SetZIndex(polygon, 15);
			global::System.Windows.Controls.Canvas.SetLeft(polygon, 0.0);
			global::System.Windows.Controls.Canvas.SetTop(polygon, 0.0);
			int num12 = canvas.Children.Add(polygon);
			TextBlock textBlock2 = WindCalcBase.TextBlockCreate(TextResources.GetText(1289));
			global::System.Windows.Controls.Panel.SetZIndex(textBlock2, 20);
			global::System.Windows.Controls.Canvas.SetLeft(textBlock2, (80.0 + ((num7 - textBlock2.ActualWidth) / 2.0)));
			global::System.Windows.Controls.Canvas.SetTop(textBlock2, (60.0 + num5 + ((refHeightShiel - num5 - textBlock2.ActualHeight) / 2.0)));
			int num13 = canvas.Children.Add(textBlock2);
			WindCalcBase.CreateTextBlockHorizontalDimArrow(65.0, (60.0 + refHeightShiel), wideWallD, ref canvas);
			WindCalcBase.CreateTextBlockHorizontalDimArrow(TextResources.GetText(290) + model.WideWallD.ToString() + TextResources.GetText(228), 80.0, 40.0, wideWallD, ref canvas, false);
			WindCalcBase.CreateTextBlockVerticalDimArrow(TextResources.GetText(310) + model.RefHeightWall.ToString() + TextResources.GetText(228), (80.0 + wideWallD + 45.0), 60.0, refHeightShiel, ref canvas, true);
			canvas.Width = (80.0 + wideWallD + 80.0);
			canvas.Height = (60.0 + refHeightShiel + 60.0);
			return canvas;
		}
	}
}
