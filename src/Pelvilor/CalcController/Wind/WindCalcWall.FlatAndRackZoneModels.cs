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
			double zoneReferenceLength = global::System.Math.Min(model.LengthWallB, (2.0 * global::System.Math.Max(model.RefHeightWall, model.RefHeightShiel)));
			// These are the real zone widths, one fifth and four fifths of zoneReferenceLength. With zoneReferenceLength = 16 they
			// are 3.2 and 12.8, and they are used only in the dimension labels.
			double firstZoneWidth = (zoneReferenceLength / 5.0);
			double secondZoneWidth = ((4.0 * zoneReferenceLength) / 5.0);
			// This scales zoneReferenceLength by the same ratio EditcanvasInLoad applied to the width, so zones
			// line up with the drawn wall. With drawn 245 for a model 30, zoneReferenceLength = 16 gives 130.67.
			double drawnReferenceLength = ((wideWallD * zoneReferenceLength) / model.WideWallD);
			// A 150 floor keeps the first two zones wide enough to hold their labels. The 130.67
			// example becomes 150, so drawnFirstZoneWidth = 30 and drawnSecondZoneWidth = 120.
			drawnReferenceLength = global::System.Math.Max(150.0, drawnReferenceLength);
			double drawnFirstZoneWidth = (drawnReferenceLength / 5.0);
			double drawnSecondZoneWidth = ((4.0 * drawnReferenceLength) / 5.0);
			// The second zone is trimmed so that the first two zones never run past the drawn
			// wall's right edge.
			if ((drawnSecondZoneWidth + drawnFirstZoneWidth > wideWallD))
			{
				drawnSecondZoneWidth = (wideWallD - drawnFirstZoneWidth);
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
			int polygonIndex = canvas.Children.Add(polygon);
			Polygon firstZonePolygon = new Polygon()
			{
				Stroke = Brushes.Black,
				Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(233))),
				StrokeThickness = 1.0,
			};
			// This is true only when the drawn wall is narrower than drawnFirstZoneWidth. The whole wall then
			// becomes the first zone, and drawnFirstZoneWidth is clamped so that later tests and label centring
			// use the wall width.
			if ((drawnFirstZoneWidth > wideWallD))
			{
				firstZonePolygon.Points = new PointCollection()
				{
					new global::System.Windows.Point(80.0, (60.0 + refHeightShiel)),
					new global::System.Windows.Point(80.0, 60.0),
					new global::System.Windows.Point((80.0 + wideWallD), 60.0),
					new global::System.Windows.Point((80.0 + wideWallD), (60.0 + refHeightShiel)),
				};
				drawnFirstZoneWidth = wideWallD;
			}
			else
			{
				firstZonePolygon.Points = new PointCollection()
				{
					new global::System.Windows.Point(80.0, (60.0 + refHeightShiel)),
					new global::System.Windows.Point(80.0, 60.0),
					new global::System.Windows.Point((80.0 + drawnFirstZoneWidth), 60.0),
					new global::System.Windows.Point((80.0 + drawnFirstZoneWidth), (60.0 + refHeightShiel)),
				};
			}
			global::System.Windows.Controls.Panel.SetZIndex(firstZonePolygon, 20);
			global::System.Windows.Controls.Canvas.SetLeft(firstZonePolygon, 0.0);
			global::System.Windows.Controls.Canvas.SetTop(firstZonePolygon, 0.0);
			int firstZonePolygonIndex = canvas.Children.Add(firstZonePolygon);
			// The third-zone polygon is drawn only when both earlier zones leave room. It spans
			// from drawnReferenceLength to the right edge, and since drawnFirstZoneWidth + drawnSecondZoneWidth equals drawnReferenceLength unless trimmed, it
			// abuts the second zone.
			if ((drawnFirstZoneWidth < wideWallD && drawnFirstZoneWidth + drawnSecondZoneWidth < wideWallD))
			{
				Polygon thirdZonePolygon = new Polygon()
				{
					Stroke = Brushes.Black,
					Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(263))),
					StrokeThickness = 1.0,
				};
				thirdZonePolygon.Points = new PointCollection()
				{
					new global::System.Windows.Point((80.0 + wideWallD), (60.0 + refHeightShiel)),
					new global::System.Windows.Point((80.0 + wideWallD), 60.0),
					new global::System.Windows.Point((80.0 + drawnReferenceLength), 60.0),
					new global::System.Windows.Point((80.0 + drawnReferenceLength), (60.0 + refHeightShiel)),
				};
				global::System.Windows.Controls.Panel.SetZIndex(thirdZonePolygon, 20);
				global::System.Windows.Controls.Canvas.SetLeft(thirdZonePolygon, 0.0);
				global::System.Windows.Controls.Canvas.SetTop(thirdZonePolygon, 0.0);
				int thirdZonePolygonIndex = canvas.Children.Add(thirdZonePolygon);
			}
			TextBlock firstZoneLabel = WindCalcBase.TextBlockCreate(TextResources.GetText(278));
			global::System.Windows.Controls.Panel.SetZIndex(firstZoneLabel, 20);
			// Labels are centred inside their zone from ActualWidth/ActualHeight. The offsets are
			// correct only if TextBlockCreate returns a block that already has a size.
			global::System.Windows.Controls.Canvas.SetLeft(firstZoneLabel, (80.0 + ((drawnFirstZoneWidth - firstZoneLabel.ActualWidth) / 2.0)));
			global::System.Windows.Controls.Canvas.SetTop(firstZoneLabel, (60.0 + ((refHeightShiel - firstZoneLabel.ActualHeight) / 2.0)));
			int firstZoneLabelIndex = canvas.Children.Add(firstZoneLabel);
			if ((drawnFirstZoneWidth < wideWallD))
			{
				TextBlock secondZoneLabel = WindCalcBase.TextBlockCreate(TextResources.GetText(284));
				global::System.Windows.Controls.Panel.SetZIndex(secondZoneLabel, 20);
				global::System.Windows.Controls.Canvas.SetLeft(secondZoneLabel, (80.0 + drawnFirstZoneWidth + ((drawnSecondZoneWidth - secondZoneLabel.ActualWidth) / 2.0)));
				global::System.Windows.Controls.Canvas.SetTop(secondZoneLabel, (60.0 + ((refHeightShiel - secondZoneLabel.ActualHeight) / 2.0)));
				int secondZoneLabelIndex = canvas.Children.Add(secondZoneLabel);
			}
			// The third label shows under the same width test as its polygon, so the label and the
			// shading appear together.
			if ((drawnFirstZoneWidth + drawnSecondZoneWidth < wideWallD))
			{
				TextBlock thirdZoneLabel = WindCalcBase.TextBlockCreate(TextResources.GetText(287));
				global::System.Windows.Controls.Panel.SetZIndex(thirdZoneLabel, 20);
				global::System.Windows.Controls.Canvas.SetLeft(thirdZoneLabel, (80.0 + drawnReferenceLength + ((wideWallD - drawnReferenceLength - thirdZoneLabel.ActualWidth) / 2.0)));
				global::System.Windows.Controls.Canvas.SetTop(thirdZoneLabel, (60.0 + ((refHeightShiel - thirdZoneLabel.ActualHeight) / 2.0)));
				int thirdZoneLabelIndex = canvas.Children.Add(thirdZoneLabel);
			}
			WindCalcBase.CreateTextBlockHorizontalDimArrow(65.0, (60.0 + refHeightShiel), wideWallD, ref canvas);
			WindCalcBase.CreateTextBlockHorizontalDimArrow(TextResources.GetText(290) + model.WideWallD.ToString() + TextResources.GetText(228), 80.0, 40.0, wideWallD, ref canvas, false);
			WindCalcBase.CreateTextBlockVerticalDimArrow(TextResources.GetText(310) + model.RefHeightWall.ToString() + TextResources.GetText(228), (80.0 + wideWallD + 45.0), 60.0, refHeightShiel, ref canvas, true);
			// The canvas is padded 80 to the left and 60 to the right, and 60 above and below, to
			// leave room for the dimension lines and side labels.
			canvas.Width = (80.0 + wideWallD + 60.0);
			canvas.Height = (60.0 + refHeightShiel + 60.0);
			if ((drawnFirstZoneWidth < wideWallD))
			{
				// The dimension line spans the drawn width drawnFirstZoneWidth, but its text shows the real width
				// firstZoneWidth, because the drawing is scaled and the text is not.
				WindCalcBase.CreateTextBlockHorizontalDimArrow(TextResources.GetText(1261) + firstZoneWidth.ToString() + TextResources.GetText(228), 80.0, (60.0 + refHeightShiel + 30.0), drawnFirstZoneWidth, ref canvas, false);
			}
			// The drawnSecondZoneWidth > 0 test skips the label when trimming has left no second zone.
			if ((drawnSecondZoneWidth > 0.0 && drawnFirstZoneWidth + drawnSecondZoneWidth < wideWallD))
			{
				WindCalcBase.CreateTextBlockHorizontalDimArrow(TextResources.GetText(1274) + secondZoneWidth.ToString() + TextResources.GetText(228), (80.0 + drawnFirstZoneWidth), (60.0 + refHeightShiel + 30.0), drawnSecondZoneWidth, ref canvas, true);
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
			// drawnSecondZoneWidth covers drawnReferenceLength in full (4/5 + 1/5), because the cross case draws a single zone.
			double zoneReferenceLength = global::System.Math.Min(model.LengthWallB, (2.0 * global::System.Math.Max(model.RefHeightWall, model.RefHeightShiel)));
			double drawnReferenceLength = ((wideWallD * zoneReferenceLength) / model.WideWallD);
			drawnReferenceLength = global::System.Math.Max(150.0, drawnReferenceLength);
			double drawnFirstZoneWidth = (drawnReferenceLength / 5.0);
			double drawnSecondZoneWidth = (4.0 * drawnReferenceLength / 5.0 + drawnFirstZoneWidth);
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
			int polygonIndex = canvas.Children.Add(polygon);
			TextBlock zoneLabel = WindCalcBase.TextBlockCreate(TextResources.GetText(1289));
			global::System.Windows.Controls.Panel.SetZIndex(zoneLabel, 20);
			// The label starts at the midpoint instead of being centred on its own width, so it
			// sits right of centre.
			global::System.Windows.Controls.Canvas.SetLeft(zoneLabel, (80.0 + (wideWallD / 2.0)));
			global::System.Windows.Controls.Canvas.SetTop(zoneLabel, (60.0 + ((refHeightShiel - zoneLabel.ActualHeight) / 2.0)));
			int zoneLabelIndex = canvas.Children.Add(zoneLabel);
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
			double roofRise = (global::System.Math.Sin(((model.AngleAlpha * global::System.Math.PI) / 180.0)) * model.WideWallD);
			double wideWallD = model.WideWallD;
			double refHeightShiel = model.RefHeightShiel;
			// Unlike the flat version, the reference length here uses only RefHeightWall and not
			// the larger of the two heights.
			double zoneReferenceLength = global::System.Math.Min(model.LengthWallB, (2.0 * model.RefHeightWall));
			double firstZoneWidth = (zoneReferenceLength / 5.0);
			double secondZoneWidth = ((4.0 * zoneReferenceLength) / 5.0);
			WindCalcBase.EditcanvasInLoad(ref wideWallD, ref refHeightShiel);
			// The rise is converted to drawing units by the height scale, the drawn height over
			// RefHeightWall.
			double drawnRise = ((refHeightShiel * roofRise) / model.RefHeightWall);
			if ((drawnRise > refHeightShiel))
			{
				drawnRise = (refHeightShiel - 10.0);
			}
			// After both caps, drawnRise never exceeds one third of the drawn height, so a steep roof
			// cannot flatten the diagram.
			if ((drawnRise > (refHeightShiel / 3.0)))
			{
				drawnRise = (refHeightShiel / 3.0);
			}
			double drawnReferenceLength = ((wideWallD * zoneReferenceLength) / model.WideWallD);
			drawnReferenceLength = global::System.Math.Max(150.0, drawnReferenceLength);
			double drawnFirstZoneWidth = (drawnReferenceLength / 5.0);
			double drawnSecondZoneWidth = ((4.0 * drawnReferenceLength) / 5.0);
			if ((drawnSecondZoneWidth + drawnFirstZoneWidth > wideWallD))
			{
				drawnSecondZoneWidth = (wideWallD - drawnFirstZoneWidth);
			}
			// The sloped edge runs from y = drawnRise at x = 0 to y = 0 at the right edge, so its
			// height at x is drawnRise/D·(D − x). This line gives the edge height at the first zone
			// boundary. With drawnRise = 30, D = 245 and drawnFirstZoneWidth = 30, the result is 30·215/245 ≈ 26.33.
			double edgeHeightAtFirstZoneEnd = (((drawnRise / wideWallD) * (wideWallD - drawnFirstZoneWidth)));
			// This gives the edge height at drawnReferenceLength, where the second zone ends, so the third-zone
			// polygon meets the slope.
			double edgeHeightAtSecondZoneEnd = (((drawnRise / wideWallD) * (wideWallD - drawnReferenceLength)));
			Polygon polygon = new Polygon()
			{
				Stroke = Brushes.Black,
				Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(248))),
				StrokeThickness = 1.0,
			};
			polygon.Points = new PointCollection()
			{
				new global::System.Windows.Point(80.0, (60.0 + refHeightShiel)),
				new global::System.Windows.Point(80.0, (60.0 + drawnRise)),
				new global::System.Windows.Point((80.0 + wideWallD), 60.0),
				new global::System.Windows.Point((80.0 + wideWallD), (60.0 + refHeightShiel)),
			};
			// ZIndex 15 puts the whole-wall polygon beneath the zone polygons, which are at 19 and
			// 20.
			global::System.Windows.Controls.Panel.SetZIndex(polygon, 15);
			global::System.Windows.Controls.Canvas.SetLeft(polygon, 0.0);
			global::System.Windows.Controls.Canvas.SetTop(polygon, 0.0);
			int polygonIndex = canvas.Children.Add(polygon);
			Polygon firstZonePolygon = new Polygon()
			{
				Stroke = Brushes.Black,
				Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(233))),
				StrokeThickness = 1.0,
			};
			if ((drawnFirstZoneWidth > wideWallD))
			{
				firstZonePolygon.Points = new PointCollection()
				{
					new global::System.Windows.Point(80.0, (60.0 + refHeightShiel)),
					new global::System.Windows.Point(80.0, (60.0 + drawnRise)),
					new global::System.Windows.Point((80.0 + wideWallD), 60.0),
					new global::System.Windows.Point((80.0 + wideWallD), (60.0 + refHeightShiel)),
				};
				drawnFirstZoneWidth = wideWallD;
			}
			else
			{
				firstZonePolygon.Points = new PointCollection()
				{
					new global::System.Windows.Point(80.0, (60.0 + refHeightShiel)),
					new global::System.Windows.Point(80.0, (60.0 + drawnRise)),
					new global::System.Windows.Point((80.0 + drawnFirstZoneWidth), (60.0 + edgeHeightAtFirstZoneEnd)),
					new global::System.Windows.Point((80.0 + drawnFirstZoneWidth), (60.0 + refHeightShiel)),
				};
			}
			global::System.Windows.Controls.Panel.SetZIndex(firstZonePolygon, 20);
			global::System.Windows.Controls.Canvas.SetLeft(firstZonePolygon, 0.0);
			global::System.Windows.Controls.Canvas.SetTop(firstZonePolygon, 0.0);
			int firstZonePolygonIndex = canvas.Children.Add(firstZonePolygon);
			// With three zones, the full-wall polygon is recoloured to the third-zone fill. A
			// polygon with the base fill, covering 0..drawnReferenceLength at ZIndex 19, then sits over it. The
			// first zone at ZIndex 20 paints over both, which leaves three bands.
			if ((drawnFirstZoneWidth < wideWallD && drawnFirstZoneWidth + drawnSecondZoneWidth < wideWallD))
			{
				polygon.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(263)));
				Polygon secondZonePolygon = new Polygon()
				{
					Stroke = Brushes.Black,
					Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(248))),
					StrokeThickness = 1.0,
				};
				secondZonePolygon.Points = new PointCollection()
				{
					new global::System.Windows.Point(80.0, (60.0 + refHeightShiel)),
					new global::System.Windows.Point(80.0, (60.0 + drawnRise)),
					new global::System.Windows.Point((80.0 + drawnReferenceLength), (60.0 + edgeHeightAtSecondZoneEnd)),
					new global::System.Windows.Point((80.0 + drawnReferenceLength), (60.0 + refHeightShiel)),
				};
				global::System.Windows.Controls.Panel.SetZIndex(secondZonePolygon, 19);
				global::System.Windows.Controls.Canvas.SetLeft(secondZonePolygon, 0.0);
				global::System.Windows.Controls.Canvas.SetTop(secondZonePolygon, 0.0);
				int secondZonePolygonIndex = canvas.Children.Add(secondZonePolygon);
			}
			TextBlock firstZoneLabel = WindCalcBase.TextBlockCreate(TextResources.GetText(278));
			global::System.Windows.Controls.Panel.SetZIndex(firstZoneLabel, 20);
			global::System.Windows.Controls.Canvas.SetLeft(firstZoneLabel, (80.0 + ((drawnFirstZoneWidth - firstZoneLabel.ActualWidth) / 2.0)));
			// Labels are centred vertically in the part below the slope's left height, drawnRise, so
			// that they stay inside the shape.
			global::System.Windows.Controls.Canvas.SetTop(firstZoneLabel, (60.0 + drawnRise + ((refHeightShiel - drawnRise - firstZoneLabel.ActualHeight) / 2.0)));
			int firstZoneLabelIndex = canvas.Children.Add(firstZoneLabel);
			if ((drawnFirstZoneWidth < wideWallD))
			{
				TextBlock secondZoneLabel = WindCalcBase.TextBlockCreate(TextResources.GetText(284));
				global::System.Windows.Controls.Panel.SetZIndex(secondZoneLabel, 20);
				global::System.Windows.Controls.Canvas.SetLeft(secondZoneLabel, (80.0 + drawnFirstZoneWidth + ((drawnSecondZoneWidth - secondZoneLabel.ActualWidth) / 2.0)));
				global::System.Windows.Controls.Canvas.SetTop(secondZoneLabel, (60.0 + drawnRise + ((refHeightShiel - drawnRise - secondZoneLabel.ActualHeight) / 2.0)));
				int secondZoneLabelIndex = canvas.Children.Add(secondZoneLabel);
			}
			if ((drawnFirstZoneWidth + drawnSecondZoneWidth < wideWallD))
			{
				TextBlock thirdZoneLabel = WindCalcBase.TextBlockCreate(TextResources.GetText(287));
				global::System.Windows.Controls.Panel.SetZIndex(thirdZoneLabel, 20);
				global::System.Windows.Controls.Canvas.SetLeft(thirdZoneLabel, (80.0 + drawnReferenceLength + ((wideWallD - drawnReferenceLength - thirdZoneLabel.ActualWidth) / 2.0)));
				global::System.Windows.Controls.Canvas.SetTop(thirdZoneLabel, (60.0 + drawnRise + ((refHeightShiel - drawnRise - thirdZoneLabel.ActualHeight) / 2.0)));
				int thirdZoneLabelIndex = canvas.Children.Add(thirdZoneLabel);
			}
			WindCalcBase.CreateTextBlockHorizontalDimArrow(65.0, (60.0 + refHeightShiel), wideWallD, ref canvas);
			WindCalcBase.CreateTextBlockHorizontalDimArrow(TextResources.GetText(290) + model.WideWallD.ToString() + TextResources.GetText(228), 80.0, 40.0, wideWallD, ref canvas, false);
			WindCalcBase.CreateTextBlockVerticalDimArrow(TextResources.GetText(310) + model.RefHeightWall.ToString() + TextResources.GetText(228), (80.0 + wideWallD + 45.0), 60.0, refHeightShiel, ref canvas, true);
			// The right margin is 80 here rather than the 60 used in the flat versions.
			canvas.Width = (80.0 + wideWallD + 80.0);
			canvas.Height = (60.0 + refHeightShiel + 60.0);
			if ((drawnFirstZoneWidth < wideWallD))
			{
				WindCalcBase.CreateTextBlockHorizontalDimArrow(TextResources.GetText(1261) + firstZoneWidth.ToString() + TextResources.GetText(228), 80.0, (60.0 + refHeightShiel + 30.0), drawnFirstZoneWidth, ref canvas, false);
			}
			if ((drawnFirstZoneWidth + drawnSecondZoneWidth < wideWallD))
			{
				WindCalcBase.CreateTextBlockHorizontalDimArrow(TextResources.GetText(1274) + secondZoneWidth.ToString() + TextResources.GetText(228), (80.0 + drawnFirstZoneWidth), (60.0 + refHeightShiel + 30.0), drawnSecondZoneWidth, ref canvas, true);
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
			double roofRise = (global::System.Math.Sin(((model.AngleAlpha * global::System.Math.PI) / 180.0)) * model.WideWallD);
			double wideWallD = model.WideWallD;
			double refHeightShiel = model.RefHeightShiel;
			double zoneReferenceLength = global::System.Math.Min(model.LengthWallB, (2.0 * model.RefHeightWall));
			WindCalcBase.EditcanvasInLoad(ref wideWallD, ref refHeightShiel);
			double drawnRise = ((refHeightShiel * roofRise) / model.RefHeightWall);
			if ((drawnRise > refHeightShiel))
			{
				drawnRise = (refHeightShiel - 10.0);
			}
			if ((drawnRise > (refHeightShiel / 3.0)))
			{
				drawnRise = (refHeightShiel / 3.0);
			}
			double drawnReferenceLength = (wideWallD * zoneReferenceLength / model.WideWallD);
			drawnReferenceLength = global::System.Math.Max(150.0, drawnReferenceLength);
			double drawnFirstZoneWidth = (drawnReferenceLength / 5.0);
			// In this cross case only drawnFirstZoneWidth is used after this point, to place the single label.
			// drawnSecondZoneWidth is computed and then left unused.
			double drawnSecondZoneWidth = (4.0 * drawnReferenceLength / 5.0 + drawnFirstZoneWidth);
			Polygon polygon = new Polygon()
			{
				Stroke = Brushes.Black,
				Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(TextResources.GetText(248))),
				StrokeThickness = 1.0,
			};
			polygon.Points = new PointCollection()
			{
				new global::System.Windows.Point(80.0, (60.0 + refHeightShiel)),
				new global::System.Windows.Point(80.0, (60.0 + drawnRise)),
				new global::System.Windows.Point((80.0 + wideWallD), 60.0),
				new global::System.Windows.Point((80.0 + wideWallD), (60.0 + refHeightShiel)),
			};
			global::System.Windows.Controls.Panel.SetZIndex(polygon, 15);
			global::System.Windows.Controls.Canvas.SetLeft(polygon, 0.0);
			global::System.Windows.Controls.Canvas.SetTop(polygon, 0.0);
			int polygonIndex = canvas.Children.Add(polygon);
			TextBlock zoneLabel = WindCalcBase.TextBlockCreate(TextResources.GetText(1289));
			global::System.Windows.Controls.Panel.SetZIndex(zoneLabel, 20);
			global::System.Windows.Controls.Canvas.SetLeft(zoneLabel, (80.0 + ((drawnFirstZoneWidth - zoneLabel.ActualWidth) / 2.0)));
			global::System.Windows.Controls.Canvas.SetTop(zoneLabel, (60.0 + drawnRise + ((refHeightShiel - drawnRise - zoneLabel.ActualHeight) / 2.0)));
			int zoneLabelIndex = canvas.Children.Add(zoneLabel);
			WindCalcBase.CreateTextBlockHorizontalDimArrow(65.0, (60.0 + refHeightShiel), wideWallD, ref canvas);
			WindCalcBase.CreateTextBlockHorizontalDimArrow(TextResources.GetText(290) + model.WideWallD.ToString() + TextResources.GetText(228), 80.0, 40.0, wideWallD, ref canvas, false);
			WindCalcBase.CreateTextBlockVerticalDimArrow(TextResources.GetText(310) + model.RefHeightWall.ToString() + TextResources.GetText(228), (80.0 + wideWallD + 45.0), 60.0, refHeightShiel, ref canvas, true);
			canvas.Width = (80.0 + wideWallD + 80.0);
			canvas.Height = (60.0 + refHeightShiel + 60.0);
			return canvas;
		}
	}
}
