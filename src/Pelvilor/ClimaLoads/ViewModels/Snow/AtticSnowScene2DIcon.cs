/*
 * Draws a fixed sketch once, at construction, using the base-class helpers: an unfilled outline, a
 * light blue rectangle across the top, a thick short stroke at the left edge and a thick line
 * along the bottom.
 */
using Pelvilor.Common.Scene;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Pelvilor.ClimaLoads.ViewModels.Snow
{

		public class AtticSnowScene2DIcon : BaseSnowSource
	{

		public AtticSnowScene2DIcon()
		{
			CreateMe();
		}


		private void CreateMe(SolidColorBrush background = null)
		{
			double col_inner_w = 1.5;
			double span1 = 5;
			double row_height = 4;
			double scene_width = 20;

			var points = new List<(double, double)>();
			points.Add((0, row_height + col_inner_w + span1));
			points.Add((0, row_height + 0));
			points.Add((0, row_height + col_inner_w));
			points.Add((scene_width, row_height + col_inner_w));
			points.Add((scene_width, row_height + col_inner_w + span1));

			// A null brush leaves only the outline: (0, 10.5), (0, 4), (0, 5.5), (20, 5.5), (20,
			// 10.5), then closing back along y = 10.5.
			DrawFilledPolygon(points, null, MainColumnStrokeThickness);

			// Covers x 0 to 20 and y -4 to 2, reaching 3 above and below y = -1.
			DrawMainRect(0, -1, 3, scene_width, BlueBrush, MainColumnStrokeThickness);

			ISceneItem left_vertical_beam = base.AddLine(new Point(0, (row_height + col_inner_w)), new Point(0, row_height * 0.75 + 0), new Pen(Brushes.Black, 4));

			ISceneItem tension_cable = base.AddLine(new Point(-1, row_height + col_inner_w + span1), new Point(scene_width + 1, row_height + col_inner_w + span1), new Pen(Brushes.Black, 3));

		}

	}
}
