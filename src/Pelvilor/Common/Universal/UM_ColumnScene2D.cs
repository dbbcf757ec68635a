/*
 * Builds 2D drawing scenes for a vertical column and for a horizontal beam carrying point loads,
 * turning model lengths into scene units by multiplying by 1000. CreateScene2D draws the column
 * body and its length dimension, then the end joints J1 and J2 with supports, then optional
 * horizontal force arrows, and finally a chain of restraint dimensions with markers and rail
 * outlines. GetCanvasUniversalModule wraps that scene for report rendering. CreatePoinLoadScene2D
 * draws the beam variant with vertical force arrows and spacing dimensions. Callbacks passed in
 * reach the dimensions through CreateDimension, so edited values flow back to the caller.
 */
using Pelvilor.Common.Behaviours;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

using Point = System.Windows.Point;

namespace Pelvilor.Common.Universal
{
    public static class UM_ColumnScene2D
    {
        /// <summary>
        /// Scale from model lengths to scene units. Dimension values divide scene distances by it
        /// again, so a bay of 6.0 spans 6000 units and its dimensions still read 6.0.
        /// </summary>
        private const double size = 1000;
        private const double xPos = 0;
        private const int FontSize = 11;

        /// <summary>
        /// Builds the column scene without point loads or edit callbacks, then clears IgnoreBound
        /// on every dimension before wrapping the scene in a canvas set to report rendering.
        /// </summary>
        public static DrawingCanvas GetCanvasUniversalModule(ColumnData universalData, int numStruts)
        {
            var scene = CreateScene2D(universalData, false, null, null, numStruts);
            foreach (var dim in scene.Items.OfType<Dimension2D>())
            {
                dim.IgnoreBound = false;
            }

            return new DrawingCanvas()
            {
                Scene2D = scene,
                RenderType = RenderType.Report,
            };


        }

        public static Pen FramePen { get; } = new Pen(Brushes.Black, 2);
        public static Pen ArrowPenPL { get; } = new Pen(Brushes.Gray, 2);
        private static readonly SolidColorBrush BlueBrush = new SolidColorBrush(Color.FromRgb(0, 128, 176));
        /// <summary>
        /// Text colour for dimensions that carry an edit callback, which sets them apart from the
        /// black read-only ones.
        /// </summary>
        private static readonly SolidColorBrush DimensionsBrush = new SolidColorBrush(Color.FromRgb(0, 118, 156));

        /// <summary>
        /// Draws in a fixed order: frame, joints, optional forces, then restraints.
        /// dimensionsSideRailsHandler is indexed by restraint position, so when it is non-null it
        /// needs at least as many entries as PositionsOfRestraint.
        /// </summary>
        public static Scene2D CreateScene2D(ColumnData columnData, bool drawPointLoads, List<PositionHandler> dimensionsSideRailsHandler, DoubleHandler handlerBayLength, int numStruts)
        {
            //build scene
            var scene = new Scene2D();
            // The column's drawn width is a tenth of its drawn length. A bay of 6 gives a body
            // 6000 units long and 600 wide, and later offsets are expressed in this width.
            double widthbeam = columnData.BayLength * size / 10;

            DrawMainFrame(scene, columnData, columnData.BayLength, widthbeam, handlerBayLength);
            DrawConnection(scene, columnData, widthbeam);

            // Forces are drawn only when the caller asks for them and the data also flags loads as
            // present.
            if (drawPointLoads && columnData.IsLoadForces)
            {
                DrawPointForcesZ(columnData, scene, columnData.LoadForces, columnData.BayLength);
            }

            DrawSideRails(columnData, scene, widthbeam, dimensionsSideRailsHandler);

            return scene;
        }

        /// <summary>
        /// Draws one horizontal arrow per Index group, left of the column and pointing toward it,
        /// stepping downward from the top joint.
        /// </summary>
        private static void DrawPointForcesZ(ColumnData columnData, Scene2D scene, List<LoadForce> loadForces, double beamLength)
        {
            if (loadForces == null) return;
            // v is half the column width (BayLength * 50). With the default placement, a bay of 6
            // gives v 300 and mo 600, so the tip is at X -900 and the tail at X -1500.
            // LeftBeginning pulls the arrow in so its tip sits at -10 - v.
            double v = beamLength * size / 20;
            var arrowTip = new Point();
            double mo = (v * 2);
            if (columnData.TypeOfRestraintPosition == TypeOfRestraintPosition.LeftBeginning)
                mo = 10;
            arrowTip.X = -mo - v + 0;
            var arrowTail = new Point();
            arrowTail.X = -mo - v - (2 * v);

            var dimensionHorizontalMiddlePoints = new Point();
            // Y starts at the top end of the column (BayLength * 1000), and each drawn force moves
            // it down by its DistanceToPrevious.
            dimensionHorizontalMiddlePoints.Y = beamLength * size;
            // Only the first force in each Index group with a non-zero Value or Value2 is drawn;
            // the break skips the rest of that group. fNumber counts every force visited,
            // including skipped zero ones, so a zero first force makes the next label F2.
            var loadForcesByIndex = loadForces.GroupBy(c => c.Index).ToList();
            int fNumber = 0;

            foreach (var loadForceGroup in loadForcesByIndex)
            {
                foreach (var loadForce in loadForceGroup)
                {
                    fNumber++;

                    if (CI.Extension.IsZero(loadForce.Value, 0.000000001) && CI.Extension.IsZero(loadForce.Value2, 0.000000001))
                        continue;
                    // Only drawn forces add their DistanceToPrevious; the distances of skipped
                    // zero forces are not accumulated.
                    dimensionHorizontalMiddlePoints.Y += -loadForce.DistanceToPrevious * size;
                    arrowTip.Y = dimensionHorizontalMiddlePoints.Y;
                    arrowTail.Y = dimensionHorizontalMiddlePoints.Y;
                    scene.AddLine(arrowTip, arrowTail, ArrowPenPL, null, SceneItemRenderSpecification.None);
                    AddArrowZ(scene, arrowTip, v, ArrowPenPL);
                    scene.AddText($"F{fNumber}", arrowTail, FontSize, Brushes.Black, Brushes.Transparent, null, Alignment.BottomCenter, false, null);
                    break;
                }
            }
        }

        /// <summary>
        /// Beam counterpart of DrawPointForcesZ: vertical arrows laid out along X, with a spacing
        /// dimension between consecutive drawn forces. There is no null check here, so loadForces
        /// must be non-null.
        /// </summary>
        private static void DrawPointForces(Scene2D scene, List<LoadForce> loadForces, double beamLength)
        {
            double v = beamLength * size / 20;
            double vol = 1;
            var arrowTip = new Point();
            arrowTip.Y = -v;
            var arrowTail = new Point();
            // Arrow shafts are a fixed 500 units long whatever the beam length, because vol is
            // fixed at 1.
            arrowTail.Y = -v - 500 * vol;
            var dimensionHorizontalMiddlePoints = new Point();
            var dimensionVerticalMiddlePoints = new Point();
            dimensionHorizontalMiddlePoints.X = 0;
            dimensionVerticalMiddlePoints.X = 0;

            var loadForcesByIndex = loadForces.GroupBy(c => c.Index).ToList();
            int fNumber = 0;
            foreach (var loadForceGroup in loadForcesByIndex)
            {
                foreach (var loadForce in loadForceGroup)
                {
                    fNumber++;

                    if (CI.Extension.IsZero(loadForce.Value, 0.000000001) && CI.Extension.IsZero(loadForce.Value2, 0.000000001))
                        continue;
                    dimensionVerticalMiddlePoints.X += loadForce.DistanceToPrevious * size;
                    arrowTip.X = dimensionVerticalMiddlePoints.X;
                    arrowTail.X = dimensionVerticalMiddlePoints.X;
                    scene.AddLine(arrowTip, arrowTail, ArrowPenPL, null, SceneItemRenderSpecification.None);
                    // Places the dimension line between the beam and the arrows. For beam length
                    // 6, v is 300, the tip is at -300 and the tail at -800, giving -300 +
                    // (-1100)/4 = -575.
                    dimensionHorizontalMiddlePoints.Y = dimensionVerticalMiddlePoints.Y = -v + (arrowTip.Y + arrowTail.Y) / 4.0;
                    AddArrow(scene, arrowTip, v * 3, ArrowPenPL);
                    scene.AddText($"F{fNumber}", arrowTail, FontSize, Brushes.Black, Brushes.Transparent, null, Alignment.BottomCenter, false, null);
                    // The dimension runs from the previous drawn force (or from X 0 for the first)
                    // to this one and is labelled with the gap in model units; the next line then
                    // moves the start point forward.
                    CreateDimension(scene, dimensionHorizontalMiddlePoints, dimensionVerticalMiddlePoints, 3, DimTextPosition.Above, (dimensionVerticalMiddlePoints.X - dimensionHorizontalMiddlePoints.X) / size, null);
                    dimensionHorizontalMiddlePoints.X = dimensionVerticalMiddlePoints.X;
                    break;
                }
            }

        }

        /// <summary>
        /// Draws two strokes from the tip back toward the tail side, each v along the shaft and v/3
        /// to one side, so the head points at begPoint. DrawPointForces passes 3v, which gives a
        /// head 900 deep for beam length 6.
        /// </summary>
        private static void AddArrow(Scene2D scene, Point begPoint, double v, Pen pen)
        {
            var endPoint = new Point();
            endPoint.Y = begPoint.Y - v;
            endPoint.X = begPoint.X - v / 3.0;
            scene.AddLine(begPoint, endPoint, pen, null, SceneItemRenderSpecification.None);
            endPoint = new Point();
            endPoint.Y = begPoint.Y - v;
            endPoint.X = begPoint.X + v / 3.0;
            scene.AddLine(begPoint, endPoint, pen, null, SceneItemRenderSpecification.None);
        }

        /// <summary>
        /// The same head turned a quarter turn: the strokes go v toward negative X, so the head
        /// points toward positive X, toward the column.
        /// </summary>
        private static void AddArrowZ(Scene2D scene, Point begPoint, double v, Pen pen)
        {
            var endPoint = new Point();
            endPoint.X = begPoint.X - v;
            endPoint.Y = begPoint.Y - v / 3.0;
            scene.AddLine(begPoint, endPoint, pen, null, SceneItemRenderSpecification.None);
            endPoint = new Point();
            endPoint.X = begPoint.X - v;
            endPoint.Y = begPoint.Y + v / 3.0;
            scene.AddLine(begPoint, endPoint, pen, null, SceneItemRenderSpecification.None);
        }

        /// <summary>
        /// Draws nothing unless NumberRestraintItem is positive. Otherwise it walks
        /// PositionsOfRestraint from the top of the column downward and adds one dimension per
        /// segment.
        /// </summary>
        private static void DrawSideRails(ColumnData columnData, Scene2D scene, double widthbeam, List<PositionHandler> dimensionsSideRailsHandler)
        {
            if (columnData.NumberRestraintItem > 0)
            {
                Point dimensionStart = new Point();
                Point dimensionEnd = new Point();
                dimensionStart.X = -widthbeam * 2.0;
                dimensionEnd.X = -widthbeam * 2.0;

                // When the list has any entries, the chain moves from -2 to -3 column widths. This
                // keeps it clear of the force arrows, whose tails end at -2.5 widths under the
                // default placement. LoadForces must be non-null here.
                if (columnData.LoadForces.Any())
                {
                    dimensionStart.X *= 1.5;
                    dimensionEnd.X *= 1.5;
                }

                double bayLengthMM = columnData.BayLength * size;
                dimensionStart.Y = bayLengthMM;
                // Rail outlines are centred one column width left of the axis, or at X -10 for
                // LeftBeginning, matching the arrow shift in DrawPointForcesZ.
                var curWidth = widthbeam * 10 / 10.0;
                if (columnData.TypeOfRestraintPosition == TypeOfRestraintPosition.LeftBeginning)
                    curWidth = 10;
                for (int i = 0; i < columnData.PositionsOfRestraint.Count; i++)
                {
                    double distToPrevious = columnData.PositionsOfRestraint[i].DistanceToPrevious;
                    // Each position lowers the running Y by its DistanceToPrevious. For example, a
                    // bay of 6 with distances 2 and 4 gives dimensions from 6000 to 4000 and from
                    // 4000 to 0, labelled 2 and 4.
                    dimensionEnd.Y = bayLengthMM - distToPrevious * size;
                    bayLengthMM -= distToPrevious * size;

                    Action<double> dimHandler = null;
                    if (dimensionsSideRailsHandler != null)
                        dimHandler = dimensionsSideRailsHandler[i].Handler;

                    CreateDimension(scene, dimensionStart, dimensionEnd, 30, DimTextPosition.Above, (dimensionStart.Y - dimensionEnd.Y) / size, dimHandler);

                    // Every position except the last gets a P marker and a rail outline; the last
                    // one only closes the dimension chain.
                    if (i < columnData.PositionsOfRestraint.Count - 1)
                    {


                        var markerHalfSize = columnData.BayLength * size / 40;
                        var pen = new Pen(Brushes.White, 2);
                        var sizeH = markerHalfSize * 0.7;
                        // The marker's half size is 0.7 of the joint marker's half size, and it
                        // spans Y - 2*sizeH to Y at the position. For example, a bay of 6 gives
                        // sizeH 105, so the box runs from Y-210 to Y.
                        scene.AddRectangle(new Rect(new Point(0 - sizeH, dimensionEnd.Y - sizeH - sizeH), new Point(0 + sizeH, dimensionEnd.Y + sizeH - sizeH)), pen, Brushes.Transparent, true, $"P{i + 1}");

                        DrawSideRailsCSS(columnData, scene, curWidth, dimensionEnd.Y, widthbeam);
                    }

                    dimensionStart.Y = dimensionEnd.Y;
                }
            }
        }

        /// <summary>
        /// Draws an open outline centred at X -posx. It has one edge 0.9 column widths long at posY
        /// - j, two sides running to posY + j (a height of 0.4 widths), and at posY + j a short
        /// inward lip of widthbeam/6 on each side.
        /// </summary>
        private static void DrawSideRailsCSS(ColumnData columnData, Scene2D scene, double posx, double posY, double widthbeam)
        {
            double y = widthbeam / 2 * 9 / 10;
            double j = widthbeam / 5;
            double h = y;
            var f = widthbeam / 6;

            Point a = new Point();
            Point b = new Point();
            double gg = posY - j;
            a.X = -posx - h; a.Y = gg;
            b.X = -posx + h; b.Y = gg;
            scene.AddLine(a, b, new Pen(Brushes.Black, 1));

            gg = posY + j;
            a.X = -posx + h; a.Y = posY - j;
            b.X = -posx + h; b.Y = gg;
            scene.AddLine(a, b, new Pen(Brushes.Black, 1));

            a.X = -posx + h; a.Y = gg;
            b.X = -posx + h - f; b.Y = gg;
            scene.AddLine(a, b, new Pen(Brushes.Black, 1));

            a.X = -posx - h; a.Y = posY - j;
            b.X = -posx - h; b.Y = posY + j;
            scene.AddLine(a, b, new Pen(Brushes.Black, 1));

            a.X = -posx - h; a.Y = gg;
            b.X = -posx - h + f; b.Y = gg;
            scene.AddLine(a, b, new Pen(Brushes.Black, 1));

        }

        /// <summary>
        /// Marks the column ends at Y = bay length * 1000 and Y = 0 with green J1 and J2 boxes,
        /// each labelled to its left, and puts a support triangle just right of each end. Only the
        /// J2 support gets the extra posuv stroke.
        /// </summary>
        private static void DrawConnection(Scene2D scene, ColumnData columnData, double widthbeam)
        {
            var markerHalfSize = columnData.BayLength * size / 40;
            var pen = new Pen(Brushes.Green, 2);
            scene.AddRectangle(new Rect(new Point(0 - markerHalfSize, columnData.BayLength * size - markerHalfSize), new Point(0 + markerHalfSize, columnData.BayLength * size + markerHalfSize)), pen, Brushes.Transparent, true, "J1");
            scene.AddText("J1", new Point(0 - markerHalfSize * 2.5, columnData.BayLength * size - markerHalfSize), FontSize, Brushes.Black, Brushes.Transparent, null, Alignment.TopRight, false, null);
            // An x of widthbeam/1.8 puts the triangle apex slightly outside the column's right
            // edge, which is at widthbeam/2.
            DrawSupport(scene, markerHalfSize * 1.5, 0 + widthbeam / 1.8, columnData.BayLength * size, false);

            scene.AddRectangle(new Rect(new Point(0 - markerHalfSize, 0 - markerHalfSize), new Point(0 + markerHalfSize, 0 + markerHalfSize)), pen, Brushes.Transparent, true, "J2");
            scene.AddText("J2", new Point(0 - markerHalfSize * 2.5, 0 + markerHalfSize), FontSize, Brushes.Black, Brushes.Transparent, null, Alignment.BottomRight, false, null);
            DrawSupport(scene, markerHalfSize * 1.5, 0 + widthbeam / 1.8, 0, true);
        }

        /// <summary>
        /// The column body is a filled rectangle centred on X 0, running from Y 0 to length * 1000.
        /// Its dimension sits two widths to the right, is labelled with BayLength directly, and
        /// becomes editable when handlerBayLength is given.
        /// </summary>
        private static void DrawMainFrame(Scene2D scene, ColumnData columnData, double length, double widthbeam, DoubleHandler handlerBayLength)
        {
            var rect = new Rect(new Point(0 - widthbeam / 2, 0), new Point(0 + widthbeam / 2, length * size));

            var rectColor = BlueBrush;
            var pen = new Pen(Brushes.Black, 1.5);

            scene.AddRectangle(rect, pen, rectColor, false);

            CreateDimension(scene, new Point() { X = 0 + widthbeam * 2, Y = 0 }, new Point() { X = 0 + widthbeam * 2, Y = columnData.BayLength * size }, 40, DimTextPosition.Below, columnData.BayLength, handlerBayLength?.Handler);
        }


        /// <summary>
        /// Draws a triangle with its apex at (x, y) and its base at x + 1.2 * sizeS, spanning y ±
        /// sizeS. posuv adds a second line parallel to the base, width/3 beyond it.
        /// </summary>
        private static void DrawSupport(Scene2D scene, double sizeS, double x, double y, bool posuv)
        {
            var height = sizeS * 1.2;
            var width = sizeS * 1.0;

            Point a = new Point();
            Point b = new Point();
            a.X = 0 + x; a.Y = 0 + y;
            b.X = height + x; b.Y = width + y;
            scene.AddLine(a, b, new Pen(Brushes.Black, 1));

            a.X = height + x; a.Y = width + y;
            b.X = height + x; b.Y = -width + y;
            scene.AddLine(a, b, new Pen(Brushes.Black, 1));


            a.X = height + x; a.Y = -width + y;
            b.X = 0 + x; b.Y = 0 + y;
            scene.AddLine(a, b, new Pen(Brushes.Black, 1));

            if (posuv)
            {
                a.X = height + x + width / 3.0; a.Y = width + y;
                b.X = height + x + width / 3.0; b.Y = y - width;
                scene.AddLine(a, b, new Pen(Brushes.Black, 1));
            }
        }

        /// <summary>
        /// Wraps value in a DimensionBindingClass and binds the dimension text to its Value through
        /// GLConverter. With a handler, any PropertyChanged on that object calls handler with the
        /// current Value, and the text uses DimensionsBrush. Without a handler the binding is
        /// OneWay and the text stays black. error overrides either colour with red.
        /// </summary>
        private static void CreateDimension(Scene2D scene, Point start, Point end, double offset, DimTextPosition pos, double value, Action<double> handler, bool ignoreBound = false, bool error = false)
        {
            Binding myBinding = null;
            Brush brush = Brushes.Black;

            if (handler != null)
            {
                var valueBinding = new DimensionBindingClass() { Value = value };
                valueBinding.PropertyChanged += (sender, e) =>
                {
                    handler(valueBinding.Value);
                };
                myBinding = new Binding("Value");
                myBinding.Converter = UnitConverters.GLConverter;
                myBinding.Source = valueBinding;
                brush = DimensionsBrush;
            }
            else
            {
                var valueBinding = new DimensionBindingClass() { Value = value };
                myBinding = new Binding("Value");
                myBinding.Converter = UnitConverters.GLConverter;
                myBinding.Source = valueBinding;
                myBinding.Mode = BindingMode.OneWay;
            }

            if (error)
            {
                brush = Brushes.Red;
            }

            var pen = new Pen(Brushes.Black, 0.4);
            scene.AddDimension(start, end, offset, false, pos, myBinding, null, FontSize, pen, brush, null, DimEndings.BothClosed, null, SceneItemRenderSpecification.None, "", true, ignoreBound);
        }

        /// <summary>
        /// The beam's drawn thickness is a twentieth of its drawn length, half the column's ratio;
        /// length 6 gives a body 6000 by 300.
        /// </summary>
        public static Scene2D CreatePoinLoadScene2D(double beamLength, List<LoadForce> loadForces)
        {
            var scene = new Scene2D();

            var widthbeam = beamLength * size / 20;

            DrawMainFrameX(scene, beamLength, widthbeam);
            DrawPointForces(scene, loadForces, beamLength);

            return scene;
        }

        /// <summary>
        /// Draws the beam body centred on Y 0, with supports at both ends; only the support at X =
        /// length * 1000 gets the freeX stroke.
        /// </summary>
        private static void DrawMainFrameX(Scene2D scene, double bayLength, double widthbeam)
        {
            double beamLength = bayLength;

            var rect = new Rect(new Point(0, -widthbeam / 2), new Point(beamLength * size, widthbeam / 2));

            var rectColor = BlueBrush;
            var pen = new Pen(Brushes.Black, 0.5);

            scene.AddRectangle(rect, pen, rectColor, false);
            DrawSupportX(scene, bayLength * size, 0, widthbeam, false);
            DrawSupportX(scene, bayLength * size, beamLength * size, widthbeam, true);
        }

        /// <summary>
        /// Support size scales as beamLength * 0.04, for example 240 for 6000 units. The apex sits
        /// at Y = widthbeam, half a width beyond the body edge, because the body reaches only
        /// widthbeam/2 from the axis. The base spans ±heightS at Y = widthbeam + widthS, and freeX
        /// adds a line half a widthS beyond it.
        /// </summary>
        private static void DrawSupportX(Scene2D scene, double beamLength, double position, double widthbeam, bool freeX)
        {
            double heightS = beamLength / 30 * 1.2;
            double widthS = beamLength / 30 * 1.2;
            Point a = new Point();
            Point b = new Point();
            a.X = position; a.Y = widthbeam;
            b.X = position - heightS; b.Y = widthbeam + widthS;
            scene.AddLine(a, b, Scene2D.DefaultPen);

            a = new Point();
            a.X = (position - heightS); a.Y = (widthbeam + widthS);
            b = new Point();
            b.X = (position + heightS); b.Y = (widthbeam + widthS);
            scene.AddLine(a, b, Scene2D.DefaultPen);

            a = new Point();
            a.X = (position + heightS); a.Y = (widthbeam + widthS);
            b = new Point();
            b.X = position; b.Y = widthbeam;
            scene.AddLine(a, b, Scene2D.DefaultPen);

            if (freeX)
            {
                a = new Point();
                a.X = (position - heightS); a.Y = widthbeam + widthS + widthS / 2;
                b = new Point();
                b.X = (position + heightS); b.Y = widthbeam + widthS + widthS / 2;
                scene.AddLine(a, b, Scene2D.DefaultPen);
            }
        }
    }
}
