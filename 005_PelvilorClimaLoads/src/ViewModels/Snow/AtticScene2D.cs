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
		public AtticScene2D(SnowViewModel snowLoad)
		{
			SnowLoad = snowLoad;

			if (SnowLoad.IsShedType)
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
			double roofThick = 0.4;
			double xmin = 3;
			double xmax = 10;

			// left line
			AddLine(new Point(0, 0), new Point(0, SnowLoad.Height));

			// top line
			AddLine(new Point(0, 0), new Point(0 + roofThick, 0));
			// right line
			AddLine(new Point(roofThick, 0), new Point(roofThick, SnowLoad.Height));

			// line left shed
			AddLine(new Point(0, SnowLoad.Height), new Point(0, SnowLoad.Height + xmin));
			// dimension h
            AddTempHandledDimLine(new Point(-1, 0), new Point(-1, SnowLoad.Height), 30, DimTextPosition.Left, SnowLoad.Height,
                (d) => { SnowLoad.Height = d; });

            // line right shed
            AddLine(new Point(0, SnowLoad.Height), new Point(xmax, SnowLoad.Height));
			AddLine(new Point(xmax, SnowLoad.Height), new Point(xmax, SnowLoad.Height + xmin));

			var offX = 0;
			var offY = 0;
			// The drift is Height/3 deep from 0.7·xmax to xmax and rises to the parapet top at the
			// wall. For example, Height 3 and xmax 10 give depth 1 from x = 7 to 10.
			AddShape(new List<(double, double)> {
				(offX + roofThick,              offY + SnowLoad.Height),
				(offX + xmax,                   offY + SnowLoad.Height),
				(offX + xmax,                   offY + SnowLoad.Height - SnowLoad.Height / 3),
				(offX + xmax * 0.7,             offY + SnowLoad.Height - SnowLoad.Height / 3),
				(offX + roofThick,              offY + 0)}, BaseSnowSource.BlueBrush, 0.02);


			//last dimension
			AddLine(new Point(-1, SnowLoad.Height + xmin), new Point(xmax + 1, SnowLoad.Height + xmin), new Pen(Brushes.Black, 3));

			// The white pen of width 0.0001 keeps this line practically invisible. It spans y from
			// -(4/3)·Height to 0, e.g. Height 3 gives -4 to 0.
			AddLine(new Point(0, -SnowLoad.Height - SnowLoad.Height / 3), new Point(0, 0), new Pen(Brushes.White, 0.0001));
		}

		void CreateShed()
		{
			double roofThick = 0.4;
			// The sizes scale with the span: Xmax 12 gives d = 3 and a = 1.
			double d = SnowLoad.Xmax / 4;
			double a = d / 3;
			if (SnowLoad.Shape == AtticShapeTypes.BarelWithWall)
				a = SnowLoad.Height;
			var xbeam = SnowLoad.Xbeam;
			var xmax = SnowLoad.Xmax;
			var xshed = SnowLoad.Xshed;

			// left line
			if (SnowLoad.AtticType == AtticTypes.Attic)
			{
				AddLine(new Point(0, a), new Point(0, a - SnowLoad.Height));

				AddLine(new Point(0, a - SnowLoad.Height), new Point(0 + roofThick, a - SnowLoad.Height));
				AddLine(new Point(roofThick, a), new Point(roofThick, a - SnowLoad.Height));
				//dimension h
                AddTempHandledDimLine(new Point(-1, a), new Point(-1, a - SnowLoad.Height), 30, DimTextPosition.Left, SnowLoad.Height,
                    (value) => { SnowLoad.Height = value; });
            }

            double dy = 0;
            // line left shed
            if (SnowLoad.AtticType == AtticTypes.Shed)
			{
				// Roof line height at xshed, taken linearly between (0, a) and (xbeam, 0). For
				// example, a = 1, xshed = 2 and xbeam = 4 give h1 = 0.5. Xbeam of zero makes this
				// divide by zero.
				double h1 = a * xshed / xbeam;
				// With a wall the roof beam is level at y = Height = a, so the shed starts on it
				// without a slope offset.
				if (SnowLoad.Shape == AtticShapeTypes.BarelWithWall)
					h1 = 0;
				AddLine(new Point(xshed, a - h1), new Point(xshed, a - h1 - SnowLoad.Height));
				AddLine(new Point(xshed, a - h1 - SnowLoad.Height), new Point(xshed + roofThick, a - h1 - SnowLoad.Height));
                AddLine(new Point(xshed + roofThick, a - h1 - SnowLoad.Height), new Point(xshed + roofThick, a - h1));

                AddTempHandledDimLine(new Point(0, a), new Point(SnowLoad.Xshed, a), 20, DimTextPosition.VerticalSym, SnowLoad.Xshed,
                    (value) => { SnowLoad.Xshed = value; });

                AddTempHandledDimLine(new Point(-1, a - h1), new Point(-1, a - h1 - SnowLoad.Height), 30, DimTextPosition.Left, SnowLoad.Height,
                    (value) => { SnowLoad.Height = value; });
			}

			//line left
			AddLine(new Point(0, a), new Point(0, a + d));
			if (SnowLoad.Shape == AtticShapeTypes.Barel)
			{
				// collumn left 
				AddLine(new Point(SnowLoad.AtticType == AtticTypes.Shed ? 0 : roofThick, a), new Point(xbeam, 0));
				
				//beam without wall
				AddLine(new Point(xbeam, 0), new Point(xmax, a));              
				//roof collumn left
				if (SnowLoad.AtticType != AtticTypes.Shed)
				{                    
                    // The Xbeam dimension is editable only for an attic.
                    AddTempHandledDimLine(new Point(0, d / 4), new Point(xbeam, d / 4), 30, DimTextPosition.VerticalSym, SnowLoad.Xbeam,
                        (value) => { SnowLoad.Xbeam = value; });
				}
			}
			else
			{
				// roof beam
				AddLine(new Point(SnowLoad.AtticType == AtticTypes.Shed ? 0 : roofThick, SnowLoad.Height), new Point(xmax, SnowLoad.Height));
			}

			// dimension Lroof
            AddTempHandledDimLine(new Point(0, a + d), new Point(xmax, a + d), 30, DimTextPosition.VerticalSym, xmax,
                (value) => { SnowLoad.Xmax = value; });

            // last dimension
            AddLine(new Point(xmax, a), new Point(xmax, a + d));
			// The heavy ground line overhangs each side by 1.
			AddLine(new Point(-1, a + d), new Point(xmax + 1, a + d), new Pen(Brushes.Black, 3));

			// The white hairline is practically invisible. dy is still 0 here, so it spans
			// -(4/3)·Height to 0, as on the board sketch.
			AddLine(new Point(0, dy - SnowLoad.Height - SnowLoad.Height / 3), new Point(0, 0), new Pen(Brushes.White, 0.0001));
		}
	}
}
