/*
 * Draws a fixed sketch once, at construction: an unfilled outline of a gabled block beside a lower
 * flat-topped one, a light blue rectangle above the lower block and a thick line under both.
 */
using Pelvilor.Common.Scene;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Pelvilor.ClimaLoads.ViewModels.Snow
{

		public class ConnectedBuildingSnowScene2DIcon : BaseSnowSource
	{

		public ConnectedBuildingSnowScene2DIcon()
		{
			CreateMe();
		}


		private void CreateMe(SolidColorBrush background = null)
		{
			double col_inner_w = 3;
			double span1 = 9;
			double sn = 6;
			double column_dist = 20;

			var points = new List<(double, double)>();
			points.Add((0, col_inner_w + span1));
			points.Add((0, col_inner_w + 0));
			points.Add((column_dist / 2, 0));
			points.Add((column_dist, col_inner_w));
			points.Add((column_dist, col_inner_w + span1));
			points.Add((column_dist, col_inner_w + span1 - sn));
			points.Add((column_dist * 2, col_inner_w + span1 - sn));
			points.Add((column_dist * 2, col_inner_w + span1));
			// The ridge is at (10, 0) over eaves at y = 3. The lower block's top is y = 6 from x
			// 20 to 40, and closing the path draws the base along y = 12.
			DrawFilledPolygon(points, null, MainColumnStrokeThickness);

			// This covers x 20 to 40 and y -12 to 0, reaching 6 above and below y = -6.
			DrawMainRect(20, -6, 6, 20, BaseSnowSource.BlueBrush, MainColumnStrokeThickness);

			ISceneItem beam = base.AddLine(new Point(-2, col_inner_w + span1), new Point(42, col_inner_w + span1), new Pen(Brushes.Black, 3));
		}

	}
}
