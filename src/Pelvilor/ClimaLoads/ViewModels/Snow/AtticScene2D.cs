/*
 * Builds a 2D section drawing of a roof with an attic wall or an obstruction for a snow-load view,
 * using the line, polygon and dimension helpers of BaseSnowSource. The constructor picks one
 * layout from the view model's attic type and shape: CreateShed for an obstruction or the Duopich
 * shape, CreateBoard for everything else. Both layouts read their geometry from the shared
 * SnowViewModel, and each dimension gets a callback that writes an edited value back into that
 * model.
 */
using Pelvilor.Common.Scene;
using Pelvilor.DataModel.Snow;
using System.Windows;
using System.Windows.Media;
using PrideZa.Diagnostics;

using System.Collections.Generic;

namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
	public class AtticScene2D : BaseSnowSource
	{
		/// <summary>
		/// The layout is chosen once, when the object is built, from the values SnowLoad holds at
		/// that moment.
		/// </summary>
		public AtticScene2D(SnowViewModel snowLoad)
		{
			SnowLoad = snowLoad;

			if (SnowLoad.AtticType == AtticTypes.Obstruction || SnowLoad.AtticShapeType == AtticShapeTypes.Duopich)
			{
				CreateShed();
			}
			else
			{
				CreateBoard();
			}
		}

		private SnowViewModel SnowLoad { get; }

		void CreateBoard()
		{
			// Fixed sizes in scene units: xmin is the height of the side lines drawn below
			// HeightOfAttic, and xmax is the width of the horizontal roof line.
			double roofThick = 0.4;
			double xmin = 3;
			double xmax = 10;

			// left line
			AddLine(new Point(0, 0), new Point(0, SnowLoad.HeightOfAttic));

			// top line
			AddLine(new Point(0, 0), new Point(0 + roofThick, 0));
			// right line
			AddLine(new Point(roofThick, 0), new Point(roofThick, SnowLoad.HeightOfAttic));

			// line left shed
			AddLine(new Point(0, SnowLoad.HeightOfAttic), new Point(0, SnowLoad.HeightOfAttic + xmin));
			// dimension h
            CreateDimension(new Point(-1, 0), new Point(-1, SnowLoad.HeightOfAttic), 30, DimTextPosition.Left, SnowLoad.HeightOfAttic,
                (d) => { SnowLoad.HeightOfAttic = d; });

            // line right shed
            AddLine(new Point(0, SnowLoad.HeightOfAttic), new Point(xmax, SnowLoad.HeightOfAttic));
			AddLine(new Point(xmax, SnowLoad.HeightOfAttic), new Point(xmax, SnowLoad.HeightOfAttic + xmin));

			var offX = 0;
			var offY = 0;
			// With HeightOfAttic = 3 the blue polygon runs (0.4, 3), (10, 3), (10, 2), (7, 2),
			// (0.4, 0), a shape against the right side of the wall.
			DrawFilledPolygon(new List<(double, double)> {
				(offX + roofThick,              offY + SnowLoad.HeightOfAttic),
				(offX + xmax,                   offY + SnowLoad.HeightOfAttic),
				(offX + xmax,                   offY + SnowLoad.HeightOfAttic - SnowLoad.HeightOfAttic / 3),
				(offX + xmax * 0.7,             offY + SnowLoad.HeightOfAttic - SnowLoad.HeightOfAttic / 3),
				(offX + roofThick,              offY + 0)}, BaseSnowSource.BlueBrush, 0.02);


			//last dimension
			AddLine(new Point(-1, SnowLoad.HeightOfAttic + xmin), new Point(xmax + 1, SnowLoad.HeightOfAttic + xmin), new Pen(Brushes.Black, 3));

			// A white line of almost zero width that adds the span from -4/3 of the attic height
			// down to 0 to the scene without a visible stroke.
			AddLine(new Point(0, -SnowLoad.HeightOfAttic - SnowLoad.HeightOfAttic / 3), new Point(0, 0), new Pen(Brushes.White, 0.0001));
		}

		void CreateShed()
		{
			double roofThick = 0.4;
			// The eave height a is derived from the width: Width_b1 = 12 gives d = 3 and a = 1. A
			// flat roof uses HeightOfAttic for a instead.
			double d = SnowLoad.Width_b1 / 4;
			double a = d / 3;
			if (SnowLoad.AtticShapeType == AtticShapeTypes.FlatRoof)
				a = SnowLoad.HeightOfAttic;
			var xbeam = SnowLoad.PositionOfRidge_1;
			var xmax = SnowLoad.Width_b1;
			var xshed = SnowLoad.PositionOfBarrier;

			// left line
			if (SnowLoad.AtticType == AtticTypes.Attic)
			{
				// The attic wall rises from the eave at y = a by HeightOfAttic, because y shrinks
				// upward in this scene.
				AddLine(new Point(0, a), new Point(0, a - SnowLoad.HeightOfAttic));

				AddLine(new Point(0, a - SnowLoad.HeightOfAttic), new Point(0 + roofThick, a - SnowLoad.HeightOfAttic));
				AddLine(new Point(roofThick, a), new Point(roofThick, a - SnowLoad.HeightOfAttic));
				//dimension h
                CreateDimension(new Point(-1, a), new Point(-1, a - SnowLoad.HeightOfAttic), 30, DimTextPosition.Left, SnowLoad.HeightOfAttic,
                    (value) => { SnowLoad.HeightOfAttic = value; });
            }

            double dy = 0;
            // line left shed
            if (SnowLoad.AtticType == AtticTypes.Obstruction)
			{
				// h1 is the roof's rise at the barrier, found by linear interpolation between the
				// eave at height a and the ridge at xbeam. For a = 1, xshed = 3 and xbeam = 6, h1
				// = 0.5.
				double h1 = a * xshed / xbeam;
				if (SnowLoad.AtticShapeType == AtticShapeTypes.FlatRoof)
					h1 = 0;
				AddLine(new Point(xshed, a - h1), new Point(xshed, a - h1 - SnowLoad.HeightOfAttic));
				AddLine(new Point(xshed, a - h1 - SnowLoad.HeightOfAttic), new Point(xshed + roofThick, a - h1 - SnowLoad.HeightOfAttic));
                AddLine(new Point(xshed + roofThick, a - h1 - SnowLoad.HeightOfAttic), new Point(xshed + roofThick, a - h1));

                // Dimensions the barrier's distance from the left edge, and edits write to
                // PositionOfBarrier.
                CreateDimension(new Point(0, a), new Point(SnowLoad.PositionOfBarrier, a), 20, DimTextPosition.VerticalSym, SnowLoad.PositionOfBarrier,
                    (value) => { SnowLoad.PositionOfBarrier = value; });

                CreateDimension(new Point(-1, a - h1), new Point(-1, a - h1 - SnowLoad.HeightOfAttic), 30, DimTextPosition.Left, SnowLoad.HeightOfAttic,
                    (value) => { SnowLoad.HeightOfAttic = value; });
			}

			//line left
			AddLine(new Point(0, a), new Point(0, a + d));
			// The duopitch roof is drawn as two slopes that meet at the ridge point (xbeam, 0).
			// The left slope starts past roofThick when an attic wall is drawn.
			if (SnowLoad.AtticShapeType == AtticShapeTypes.Duopich)
			{
				// collumn left 
				AddLine(new Point(SnowLoad.AtticType == AtticTypes.Obstruction ? 0 : roofThick, a), new Point(xbeam, 0));
				
				//beam without wall
				AddLine(new Point(xbeam, 0), new Point(xmax, a));              
				//roof collumn left
				if (SnowLoad.AtticType != AtticTypes.Obstruction)
				{                    
                    // The ridge position is dimensioned only when there is no obstruction.
                    CreateDimension(new Point(0, d / 4), new Point(xbeam, d / 4), 30, DimTextPosition.VerticalSym, SnowLoad.PositionOfRidge_1,
                        (value) => { SnowLoad.PositionOfRidge_1 = value; });
				}
			}
			else
			{
				// roof beam
				AddLine(new Point(SnowLoad.AtticType == AtticTypes.Obstruction ? 0 : roofThick, SnowLoad.HeightOfAttic), new Point(xmax, SnowLoad.HeightOfAttic));
			}

			// dimension Lroof
            CreateDimension(new Point(0, a + d), new Point(xmax, a + d), 30, DimTextPosition.VerticalSym, xmax,
                (value) => { SnowLoad.Width_b1 = value; });

            // last dimension
            AddLine(new Point(xmax, a), new Point(xmax, a + d));
			// A thick base line at y = a + d that extends one unit past each side of the roof.
			AddLine(new Point(-1, a + d), new Point(xmax + 1, a + d), new Pen(Brushes.Black, 3));

			AddLine(new Point(0, dy - SnowLoad.HeightOfAttic - SnowLoad.HeightOfAttic / 3), new Point(0, 0), new Pen(Brushes.White, 0.0001));
		}
	}
}
