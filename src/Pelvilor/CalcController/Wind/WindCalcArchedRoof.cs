/*
 * Computes wind pressure coefficients and loads for an arched roof, and draws WPF canvases of its
 * end elevation, its plan regions and its selectable zones. PrepareToCalculate writes the arc's
 * chord angles, wall height and radius into the WindLoad model. CalulateCpe10 then fills
 * RegionResults from two coefficient tables, CalulateCpi10 adds internal pressure and sums Cp10,
 * CalulateW10 scales by dynamic pressure, and CalulateEvlatra copies W10 values into strips for
 * the selected zones; each step reads what the step before it wrote. The drawing methods scale
 * model sizes through the base GetG and add shapes, dimension lines and legend panels whose rows
 * read RegionResults entries that CalulateCpe10 creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Pelvilor.Common;
using Pelvilor.CalcController.Wind;
using Pelvilor.DataModel;
using Rectangle = System.Windows.Shapes.Rectangle;
using System.Windows.Data;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Overrides the WindCalcBase steps for arched roofs. Apart from the region list below, it
    /// keeps no state of its own; each drawing method sets the base drawing limits before it
    /// scales.
    /// </summary>
    public class WindCalcArchedRoof : WindCalcBase
    {
        #region Properties

        /// <summary>
        /// Public field created for each instance, holding nine region keys in a fixed order.
        /// Because it is neither readonly nor a property, callers can read or replace it directly.
        /// </summary>
        public List<DataModel.Wind.TypeRegion> types = new List<DataModel.Wind.TypeRegion>
        {
            DataModel.Wind.TypeRegion.A, DataModel.Wind.TypeRegion.I, DataModel.Wind.TypeRegion.F,
            DataModel.Wind.TypeRegion.G, DataModel.Wind.TypeRegion.D, DataModel.Wind.TypeRegion.B,
            DataModel.Wind.TypeRegion.H1, DataModel.Wind.TypeRegion.E1, DataModel.Wind.TypeRegion.D1
        };

        #endregion

        /// <summary>
        /// Treats the roof cross-section as a circular arc through both eaves at (0,0) and
        /// (WideD,0) and the crown at (WideD/2, HeightArc), with heights measured up from the eave
        /// line. It writes AngleAlpha1, AngleAlpha2, HeightWallToArc and RadiusArc into model and
        /// returns it. CalulateCpe10 reads both angles and the drawing methods read the heights and
        /// radius, so this must run before them.
        /// </summary>
        public override DataModel.Wind.WindLoad PrepareToCalculate(DataModel.Wind.WindLoad model)
        {
            Point P1 = new Point(0, 0);
            Point P2 = new Point(model.WideD, 0);
            Point P3 = new Point(model.WideD / 2, model.HeightArc);

            // Loc1 comes from the arc helper built on the right eave and the crown, with P1 passed
            // as the reference point and 0.25 as the parameter. The two angles below split the
            // roof at Loc1 into an outer chord P1→Loc1 and an inner chord Loc1→P3.
            var arcsegment = new CI.Geometry2D.CircularArcSegment2D(P2, P3);
            Point Loc1 = arcsegment.GetPointOnSegment(ref P1, 0.25);
            Vector v = Loc1 - P1;
            // Math.Atan returns radians between -π/2 and π/2, so the slope angle in degrees stays
            // within ±90; a rise of 1 over a run of 1 gives 45.
            double AngleAlpha1 = (Math.Atan(v.Y / v.X) * 180) / Math.PI;

            // AngleAlpha2 is the slope, in degrees, of the inner chord from Loc1 up to the crown.
            Vector v1 = P3 - Loc1;
            double AngleAlpha2 = (Math.Atan(v1.Y / v1.X) * 180) / Math.PI;

            model.AngleAlpha1 = AngleAlpha1;
            model.AngleAlpha2 = AngleAlpha2;

            // Wall height below the arc: with RefHeightRidge 6000 and HeightArc 2000 the walls are
            // 4000 high.
            model.HeightWallToArc = model.RefHeightRidge - model.HeightArc;

            // Radius of a circle through a chord of length WideD whose rise is HeightArc, from
            // ((c²/(4h)) + h)/2. Example: WideD 20000 and HeightArc 2000 give (400000000/8000 +
            // 2000)/2 = (50000 + 2000)/2 = 26000. HeightArc must be non-zero; at zero the double
            // division gives infinity.
            double R = ((Math.Pow(model.WideD, 2) / (4 * model.HeightArc)) + model.HeightArc) / 2;
            model.RadiusArc = R;

            return model;
        }

        /// <summary>
        /// Draws the end elevation: two walls and a floor as lines, the roof arc split into three
        /// curved bands of different depth around its centre, region letters on and along the arc,
        /// dimension lines, and optionally the Z marker and the legend. Drawing starts at an offset
        /// of 80 across and 60 down, and y grows downward as on every WPF canvas.
        /// </summary>
        public override System.Windows.Controls.Canvas GetModel(DataModel.Wind.WindLoad model, DataModel.Wind.TypeModelLegend legend, bool disableLegend = false)
        {
            // The limits are set before GetG, which receives the width and ridge height by
            // reference. Everything below treats the values GetG leaves in GetX and GetZ as
            // drawing units.
            maxModelWidth = 200;
            minModelWidth = 100;

            maxModelLength = 200;
            minModelLength = 100;

            double GetX = model.WideD;
            double GetZ = model.RefHeightRidge;
            GetG(ref GetX, ref GetZ);

            Canvas canvasPanel = new Canvas();

            // Heights use the same factor that turned RefHeightRidge into GetZ, so once
            // PrepareToCalculate has set HeightWallToArc, HCuC + HArc equals GetZ. Example:
            // RefHeightRidge 6000, GetZ 150, HeightWallToArc 4000 and HeightArc 2000 give HCuC 100
            // and HArc 50.
            double HCuC = (model.HeightWallToArc * GetZ) / model.RefHeightRidge;
            double HArc = (model.HeightArc * GetZ) / model.RefHeightRidge;

            double R = (model.RadiusArc * GetZ) / model.RefHeightRidge;

            // The left wall runs from the eave level at 60 + HArc down to the floor at 60 + HArc +
            // HCuC, leaving the band above the eaves for the arc.
            Line lineH = new Line()
            {
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1,
                X1 = 80,
                X2 = 80,
                Y1 = 60 + HArc,
                Y2 = 60 + HCuC + HArc,
            };
            // Shapes that share a ZIndex are stacked in the order they are added, so later
            // children appear on top.
            canvasPanel.Children.Add(lineH);

            Line lineL = new Line()
            {
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1,
                X1 = 80,
                X2 = 80 + GetX,
                Y1 = 60 + HCuC + HArc,
                Y2 = 60 + HCuC + HArc,
            };
            canvasPanel.Children.Add(lineL);

            Line lineL2 = new Line()
            {
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1,
                X1 = 80 + GetX,
                X2 = 80 + GetX,
                Y1 = 60 + HCuC + HArc,
                Y2 = 60 + HArc,
            };
            canvasPanel.Children.Add(lineL2);

           

            // Eave points on top of the two walls; the arc spans between them.
            Point LeftPoint = new Point(80, 60 + HArc);
            Point RightPoint = new Point(80 + GetX, 60 + HArc);


            Vector v = Point.Subtract(LeftPoint, RightPoint);

            // Distance from the chord's midpoint to the circle centre, by Pythagoras: with R 130
            // and a chord of 200 it is sqrt(16900 - 10000) ≈ 83.07. R must be at least half of
            // GetX, since Math.Sqrt of a negative number returns NaN.
            double ceil = Math.Sqrt(Math.Pow(R, 2) - Math.Pow(v.Length / 2, 2));


            // The centre sits below the chord (larger y), so the short arc between the eaves
            // bulges upward on screen.
            Point P1 = new Point(LeftPoint.X + v.Length / 2, LeftPoint.Y + ceil);

            DrawPie(P1, R, LeftPoint, RightPoint, ref canvasPanel, 1);

            // The chord's full central angle is 2·asin(GetX/(2R)); dividing by four gives the step
            // between quarter points. With GetX 200 and R 200 the central angle is 2·asin(0.5) =
            // 60°, so the step is 15°.
            double angleR = 2 * Math.Asin(GetX / (2 * R))/4;

            // Rotates the right eave about the centre by -angleR. In y-down screen coordinates a
            // negative angle turns counterclockwise on screen, so the point climbs toward the
            // crown. ArcPoint1, ArcPoint2 and ArcPoint3 lie at one, two and three quarters of the
            // arc from the right eave, which makes ArcPoint2 the crown.
            Point ArcPoint1 = new Point(Math.Cos(-angleR) * (RightPoint.X - P1.X) - Math.Sin(-angleR) * (RightPoint.Y - P1.Y) + P1.X,
                        Math.Sin(-angleR) * (RightPoint.X - P1.X) + Math.Cos(-angleR) * (RightPoint.Y - P1.Y) + P1.Y);

            Point ArcPoint2 = new Point(Math.Cos(-angleR) * (ArcPoint1.X - P1.X) - Math.Sin(-angleR) * (ArcPoint1.Y - P1.Y) + P1.X,
                        Math.Sin(-angleR) * (ArcPoint1.X - P1.X) + Math.Cos(-angleR) * (ArcPoint1.Y - P1.Y) + P1.Y);

            Point ArcPoint3 = new Point(Math.Cos(-angleR) * (ArcPoint2.X - P1.X) - Math.Sin(-angleR) * (ArcPoint2.Y - P1.Y) + P1.X,
                        Math.Sin(-angleR) * (ArcPoint2.X - P1.X) + Math.Cos(-angleR) * (ArcPoint2.Y - P1.Y) + P1.Y);

            // Radial vectors from the centre, normalised and lengthened to R + 30, R + 20 or R +
            // 10, give the outer corners of three bands. The first is 30 deep from the left eave
            // to ArcPoint3, the second 20 deep from ArcPoint3 to ArcPoint1, and the third 10 deep
            // from ArcPoint1 to the right eave. BD and AE point the same way and differ only in
            // length, so two bands meet on one radius.
            Vector AC = new Vector(LeftPoint.X - P1.X, LeftPoint.Y - P1.Y);
            AC.Normalize();
            AC.X *= (R + 30);
            AC.Y *= (R + 30);
            
            Vector BD = new Vector(ArcPoint3.X - P1.X, ArcPoint3.Y - P1.Y);
            BD.Normalize();
            BD.X *= (R + 30);
            BD.Y *= (R + 30);

            Vector AE = new Vector(ArcPoint3.X - P1.X, ArcPoint3.Y - P1.Y);
            AE.Normalize();
            AE.X *= (R + 20);
            AE.Y *= (R + 20);

            
            Vector BF = new Vector(ArcPoint1.X - P1.X, ArcPoint1.Y - P1.Y);
            BF.Normalize();
            BF.X *= (R + 20);
            BF.Y *= (R + 20);

            // Each band is a filled path between the roof radius and its outer radius, plus a
            // DrawPie call on the outer radius. Their fills, #E9E9E9, #F8F8F8 and #E7E7E7, are the
            // shades AddLegendModel gives its row pairs, in the same order from left band to right
            // band as the rows run from the top.
            DrawPieCircle(ref canvasPanel, R, R + 30, AC + P1, BD + P1, ArcPoint3, LeftPoint, "#E9E9E9");

            DrawPie(P1, R + 30, AC + P1, BD + P1, ref canvasPanel, 1);


            DrawPie(P1, R + 20, AE + P1, BF + P1, ref canvasPanel, 1);

            DrawPieCircle(ref canvasPanel, R, R + 20, AE + P1, BF + P1, ArcPoint1, ArcPoint3, "#F8F8F8");

            Vector AJ = new Vector(ArcPoint1.X - P1.X, ArcPoint1.Y - P1.Y);
            AJ.Normalize();
            AJ.X *= (R + 10);
            AJ.Y *= (R + 10);
            Vector BG = new Vector(RightPoint.X - P1.X, RightPoint.Y - P1.Y);
            BG.Normalize();
            BG.X *= (R + 10);
            BG.Y *= (R + 10);

            DrawPie(P1, R + 10, AJ + P1, BG + P1, ref canvasPanel, 1);
            
            DrawPieCircle(ref canvasPanel, R, R + 10, AJ + P1, BG + P1, RightPoint, ArcPoint1, "#E7E7E7");

            // DrawPieCircle leaves each band's radial edges unstroked, so these lines draw them
            // from the roof outward. A shared edge is drawn out to the larger of its two bands'
            // radii.
            Line lineR = new Line()
            {
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1,
                X1 = LeftPoint.X,
                X2 = AC.X + P1.X,
                Y1 = LeftPoint.Y,
                Y2 = AC.Y + P1.Y,
            };
            canvasPanel.Children.Add(lineR);

            Line lineLR1 = new Line()
            {
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1,
                X1 = ArcPoint3.X,
                X2 = BD.X + P1.X,
                Y1 = ArcPoint3.Y,
                Y2 = BD.Y + P1.Y,
            };
            canvasPanel.Children.Add(lineLR1);

            // At the crown the radius is vertical, so a 20-unit line straight up spans the middle
            // band's depth and marks its midpoint.
            Line lineLC1 = new Line()
            {
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1,
                X1 = ArcPoint2.X,
                X2 = ArcPoint2.X,
                Y1 = ArcPoint2.Y,
                Y2 = ArcPoint2.Y - 20,
            };
            canvasPanel.Children.Add(lineLC1);

            Line lineLR2 = new Line()
            {
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1,
                X1 = ArcPoint1.X,
                X2 = BF.X + P1.X,
                Y1 = ArcPoint1.Y,
                Y2 = BF.Y + P1.Y,
                
            };
            canvasPanel.Children.Add(lineLR2);

            Line lineLC2 = new Line()
            {
                Stroke = new SolidColorBrush(Colors.Black),
                StrokeThickness = 1,
                X1 = RightPoint.X,
                X2 = BG.X + P1.X,
                Y1 = RightPoint.Y,
                Y2 = BG.Y + P1.Y,
            };
            canvasPanel.Children.Add(lineLC2);

            // Letters are placed at band or chord midpoints. The top offsets subtract
            // ActualHeight, which is only non-zero once the TextBlock has been measured.
            TextBlock txtBlockAE = CreateTextBlockText("E");
            Canvas.SetLeft(txtBlockAE, (AC.X + BD.X) / 2 + P1.X);
            Canvas.SetTop(txtBlockAE, BD.Y + P1.Y - txtBlockAE.ActualHeight);
            canvasPanel.Children.Add(txtBlockAE);

            TextBlock txtBlockBG = CreateTextBlockText("G");
            Canvas.SetLeft(txtBlockBG, (LeftPoint.X + ArcPoint3.X) / 2);
            Canvas.SetTop(txtBlockBG, (LeftPoint.Y + ArcPoint3.Y) / 2);
            // A positive WPF RotateTransform angle turns clockwise, so -AngleAlpha1 tilts this
            // left-hand label up along the rising outer chord. The right-hand labels use positive
            // angles for the falling side.
            txtBlockBG.RenderTransform = new System.Windows.Media.RotateTransform(-model.AngleAlpha1 );
            canvasPanel.Children.Add(txtBlockBG);

            TextBlock txtBlockAD = CreateTextBlockText("D");
            Canvas.SetLeft(txtBlockAD, ArcPoint2.X);
            Canvas.SetTop(txtBlockAD, ArcPoint2.Y - 30 - txtBlockAD.ActualHeight);
            canvasPanel.Children.Add(txtBlockAD);

            TextBlock txtBlockBE = CreateTextBlockText("G");
            Canvas.SetLeft(txtBlockBE, (ArcPoint3.X + ArcPoint2.X) / 2);
            Canvas.SetTop(txtBlockBE, (ArcPoint2.Y + ArcPoint3.Y) / 2);
            txtBlockBE.RenderTransform = new System.Windows.Media.RotateTransform(-model.AngleAlpha2);
            canvasPanel.Children.Add(txtBlockBE);

            TextBlock txtBlockADD = CreateTextBlockText("G");
            Canvas.SetLeft(txtBlockADD, (ArcPoint1.X + ArcPoint2.X) / 2);
            Canvas.SetTop(txtBlockADD, (ArcPoint2.Y + ArcPoint1.Y) / 2);
            txtBlockADD.RenderTransform = new System.Windows.Media.RotateTransform(model.AngleAlpha2);
            canvasPanel.Children.Add(txtBlockADD);

            TextBlock txtBlockAC = CreateTextBlockText("J");
            Canvas.SetLeft(txtBlockAC, (AJ.X + BG.X) / 2 + P1.X);
            Canvas.SetTop(txtBlockAC, AJ.Y + P1.Y - txtBlockAC.ActualHeight);
            canvasPanel.Children.Add(txtBlockAC);

            TextBlock txtBlockBD = CreateTextBlockText("G");
            Canvas.SetLeft(txtBlockBD, (RightPoint.X + ArcPoint1.X) / 2);
            Canvas.SetTop(txtBlockBD, (RightPoint.Y + ArcPoint1.Y) / 2);
            txtBlockBD.RenderTransform = new System.Windows.Media.RotateTransform(model.AngleAlpha1);
            canvasPanel.Children.Add(txtBlockBD);

            // The width dimension sits GetZ + HArc below the top offset, which puts it HArc below
            // the floor line. Each label replaces the %value% placeholder with the unrounded model
            // value.
            AddLineMeasurement(LabelPhrase.Format001.Replace("%value%", model.WideD.ToString()), 80, 60 + HArc + GetZ, GetX, ref canvasPanel);

            // Stacked to the right of the building: first the arc rise from the top offset down to
            // the eaves, then the wall height from the eaves to the floor.
            AddLineRoofSideMeasure(LabelPhrase.Format002.Replace("%value%", model.HeightArc.ToString()), 80 + GetX + 30, 60, HArc, ref canvasPanel);
            AddLineRoofSideMeasure(LabelPhrase.HC001.Replace("%value%", model.HeightWallToArc.ToString()), 80 + GetX + 30, 60 + HArc, HCuC, ref canvasPanel,true);

            // The size is set before AddLegend because this class's legend builders widen the
            // canvas by the legend's width and compare the legend's height against this value.
            canvasPanel.Width = 80 + GetX + 80;
            canvasPanel.Height = 60 + GetZ + 60;

            // With disableLegend true, neither the Z marker nor the legend is added, and the
            // canvas keeps the size set above.
            if (!disableLegend)
            {
                //Z (D)
                DrawLegendZ(60, 60 + (GetZ / 2), ref canvasPanel);
                //Legend
                AddLegend(model, legend, 80 + GetX + 60, 30, ref canvasPanel);
            }
            

            translateToMiddleOfCanvas();

            return canvasPanel;
        }

        /// <summary>
        /// Create the pie on circle normal and inverse with radios in parameter
        /// create a ark and line for make pie
        /// </summary>
        /// <param name="canvasPanel">Parent graphic</param>
        /// <param name="radius">Radius of the inner arc</param>
        /// <param name="radiusY">Radius of the outer arc</param>
        /// <param name="start">Start point of pie</param>
        /// <param name="end">End point of the outer arc</param>
        /// <param name="pointEnd">End point of the connecting line</param>
        /// <param name="arcEnd">End point of the inner arc</param>
        /// <param name="color">Color variable</param>
        private static void DrawPieCircle(ref Canvas canvasPanel, double radius, double radiusY, Point start, Point end, Point pointEnd, Point arcEnd, string color)
        {
            // The fill parses the colour string with ColorConverter, which throws on text it
            // cannot read, so callers pass hex strings such as #E9E9E9.
            Path P = new Path
            {
                Stroke = Brushes.Black,
                Fill = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString(color)),
                StrokeThickness = 1
            };
            // Position 0,0 makes the geometry's coordinates canvas coordinates, the same ones the
            // caller used to compute its points.
            Canvas.SetLeft(P, 0);
            Canvas.SetTop(P, 0);

            var myPathGeometry = new PathGeometry();

            // Outer arc. IsLargeArc false picks the short arc between start and end, and Clockwise
            // on a y-down canvas runs over the top from the left point to the right one, as
            // GetModel passes them.
            var arcsegment = new System.Windows.Media.ArcSegment
            {
                IsLargeArc = false,
                Point = end,
                Size = new Size(radiusY, radiusY),
                SweepDirection = SweepDirection.Clockwise,
            };

            var secondPathFigure = new PathFigure
            {
                StartPoint = start
            };

            secondPathFigure.Segments.Add(arcsegment);

            // The unstroked line drops from the outer arc's end to the inner radius without an
            // outline. The figure is left open, but WPF still fills it as if closed, so the
            // closing radial edge is filled without a stroke as well.
            secondPathFigure.Segments.Add(new LineSegment(pointEnd, false));

            // The inner arc runs back Counterclockwise along the roof radius; IsLargeArc keeps its
            // default of false.
            var arcsegment1 = new System.Windows.Media.ArcSegment
            {
                Point = arcEnd,
                Size = new Size(radius, radius),
                SweepDirection = SweepDirection.Counterclockwise,
            };

            secondPathFigure.Segments.Add(arcsegment1);

            myPathGeometry.Figures.Add(secondPathFigure);

            P.Data = myPathGeometry;

            canvasPanel.Children.Add(P);
        }

        /// <summary>
        /// Get cross regions graph as Canvas object
        /// </summary>
        /// <param name="model"></param>
        /// <param name="legend"></param>
        /// <param name="disableLegend"></param>
        /// <returns></returns>
        public override System.Windows.Controls.Canvas GetRotateModel(DataModel.Wind.WindLoad model, DataModel.Wind.TypeModelLegend legend, bool disableLegend = false)
        {
            // Plan view: horizontal is LengthB and vertical is WideD, both passed through GetG.
            // The base rectangle is overlaid with region strips stacked by ZIndex, and the end
            // profile and legend are added depending on the arguments.
            maxModelWidth = 200;
            minModelWidth = 150;

            maxModelLength = 200;
            minModelLength = 150;

            // RefZ = min(2·RefHeightRidge, WideD) sets the strip sizes. With RefHeightRidge 6000
            // and WideD 20000 it is 12000, so the real-unit label values below are 6000, 3000 and
            // 1200.
            double RefZ = Math.Min(model.RefHeightRidge * 2, model.WideD);
            double GetX = model.LengthB;
            double GetZ = model.WideD;
            GetG(ref GetX, ref GetZ);

            Canvas canvasPanel = new Canvas();



            // All three profile values scale by GetZ/WideD, the same factor as the plan width, so
            // the side arc drawn later spans exactly the GetZ chord.
            double HCuC = (model.HeightWallToArc * GetZ) / model.WideD;
            double HArc = (model.HeightArc * GetZ) / model.WideD;
            double R = (model.RadiusArc * GetZ) / model.WideD;

            // Only the drawn wall depth shrinks to three quarters; its dimension label still shows
            // the full HeightWallToArc.
            HCuC *= 0.75;


            double MeasureFull = RefZ;

            double Refmeasure = MeasureFull * 0.50;
            double Refmeasure2 = MeasureFull * 0.25;
            double Refmeasure3 = MeasureFull * 0.10;

            RefZ = Math.Min(model.RefHeightRidge * 2, model.WideD);

            // RefZ is recomputed and then scaled into drawing units. Continuing the example with
            // GetZ 150: 150·12000/20000 = 90, so Refmeasure4 is 22.5, Refmeasure5 is 9 and
            // Refmeasure6 is 45.
            RefZ = GetZ * RefZ / model.WideD;
            double Refmeasure4 = RefZ / 4;
            
            double Refmeasure5 = (RefZ / 10);
            double Refmeasure6 = (RefZ / 2);

            #region Model

            // The base rectangle sets no ZIndex and so sits at 0. Every overlay below sets a
            // higher ZIndex (10 to 15, letters 20), so fill stacking follows those numbers rather
            // than the order of the Add calls.
            Rectangle rectangle = new Rectangle
            {
                Width = GetX,
                Height = GetZ,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#E7E7E7")),

                StrokeThickness = 1
            };

            Canvas.SetLeft(rectangle, 100);
            Canvas.SetTop(rectangle, 50);

            canvasPanel.Children.Add(rectangle);

            AddLineMeasurement("L = " + model.LengthB + "mm", 100, 35, GetX, ref canvasPanel);
            AddLineRoofSideMeasure(LabelPhrase.Format001.Replace("%value%", model.WideD.ToString()), 65, 50, GetZ, ref canvasPanel, true);

            // Corner boxes, 10% of RefZ long and 25% deep, sit at the top-left and bottom-left at
            // ZIndex 15, above the full-height left strip at 14.
            Rectangle rectangleED = new Rectangle
            {
                Width = Refmeasure5,
                Height = Refmeasure4,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#F8F8F8")),
                StrokeThickness = 1
            };

            TextBlock txtBlockRecD = CreateTextBlockText("E");
            Panel.SetZIndex(txtBlockRecD, 20);
            
            Canvas.SetLeft(txtBlockRecD,100 + (Refmeasure5 - txtBlockRecD.ActualWidth)/2);
            Canvas.SetTop(txtBlockRecD, 50 + (Refmeasure4 - txtBlockRecD.ActualHeight) / 2);

            
            canvasPanel.Children.Add(txtBlockRecD);

            Panel.SetZIndex(rectangleED, 15);

            Canvas.SetLeft(rectangleED, 100);
            Canvas.SetTop(rectangleED, 50);
            
            

            canvasPanel.Children.Add(rectangleED);

            Rectangle rectangleED1 = new Rectangle
            {
                Width = Refmeasure5,
                Height = Refmeasure4,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#F8F8F8")),
                StrokeThickness = 1
            };

            TextBlock txtBlockRecD1 = CreateTextBlockText("E");
            Panel.SetZIndex(txtBlockRecD1, 20);

            Canvas.SetLeft(txtBlockRecD1, 100 + (Refmeasure5 - txtBlockRecD1.ActualWidth) / 2);
            Canvas.SetTop(txtBlockRecD1, 50 + (GetZ- Refmeasure4) + (Refmeasure4- txtBlockRecD1.ActualHeight) / 2);

            canvasPanel.Children.Add(txtBlockRecD1);


            

            Panel.SetZIndex(rectangleED1, 15);

            Canvas.SetLeft(rectangleED1, 100);
            Canvas.SetTop(rectangleED1, 50 + GetZ - rectangleED1.Height);

            canvasPanel.Children.Add(rectangleED1);

            Rectangle rectangleC = new Rectangle
            {
                Width = Refmeasure5,
                Height = GetZ,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#E9E9E9")),
                StrokeThickness = 1
            };

            TextBlock txtBlockRecC = CreateTextBlockText("I");
            Panel.SetZIndex(txtBlockRecC, 20);
            Canvas.SetLeft(txtBlockRecC, 100 + (Refmeasure5 - txtBlockRecC.ActualWidth) / 2);
            Canvas.SetTop(txtBlockRecC, 50 + (GetZ - txtBlockRecC.ActualHeight) / 2);


            canvasPanel.Children.Add(txtBlockRecC);

            
            Panel.SetZIndex(rectangleC, 14);
            
            Canvas.SetLeft(rectangleC, 100);
            Canvas.SetTop(rectangleC, 50);
            

            canvasPanel.Children.Add(rectangleC);

            // Full-height strip out to half of RefZ at ZIndex 11. The left strip covers its first
            // 10%, and rectangleED3 and rectangleED4, also at 11 but added later, cover its top
            // and bottom quarters, so only the middle part between 10% and 50% shows.
            Rectangle rectangleED2 = new Rectangle
            {
                Width = Refmeasure6-1,
                Height = GetZ,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#FFF8F8")),
                StrokeThickness = 1
            };


            Panel.SetZIndex(rectangleED2, 11);

            Canvas.SetLeft(rectangleED2, 100);
            Canvas.SetTop(rectangleED2, 50);
            

            canvasPanel.Children.Add(rectangleED2);

            Rectangle rectangleED3 = new Rectangle
            {
                Width = Refmeasure6 - Refmeasure5,
                Height = Refmeasure4,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#F6F6F6")),
                StrokeThickness = 1
            };

            Panel.SetZIndex(rectangleED3, 11);

            Canvas.SetLeft(rectangleED3, 100 + Refmeasure5 - 1);
            Canvas.SetTop(rectangleED3, 50);
            

            canvasPanel.Children.Add(rectangleED3);

            Rectangle rectangleED4 = new Rectangle
            {
                Width = Refmeasure6 - Refmeasure5,
                Height = Refmeasure4,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#F6F6F6")),
                StrokeThickness = 1
            };

            Panel.SetZIndex(rectangleED4, 11);

            Canvas.SetLeft(rectangleED4, 100 + Refmeasure5 - 1);
            Canvas.SetTop(rectangleED4, 50 + GetZ - Refmeasure4);
            
            canvasPanel.Children.Add(rectangleED4);

            // Full-length edge strips, 25% deep, at ZIndex 10. The pieces above cover them near
            // the left end, so they show only from half of RefZ onward, where the 'A' labels sit.
            Rectangle rectangleRoof = new Rectangle
            {
                Width = GetX,
                Height = Refmeasure4,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#E7E7E7")),
                StrokeThickness = 1
            };

            Panel.SetZIndex(rectangleRoof, 10);

            Canvas.SetLeft(rectangleRoof, 100);
            Canvas.SetTop(rectangleRoof, 50);
            
            canvasPanel.Children.Add(rectangleRoof);

            Rectangle rectangleRoof1 = new Rectangle
            {
                Width = GetX,
                Height = Refmeasure4,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#E7E7E7")),
                StrokeThickness = 1
            };

            Panel.SetZIndex(rectangleRoof1, 10);

            Canvas.SetLeft(rectangleRoof1, 100);
            Canvas.SetTop(rectangleRoof1, 50 + GetZ - Refmeasure4);
            canvasPanel.Children.Add(rectangleRoof1);


            // Letters are centred in their strip by subtracting ActualWidth and ActualHeight. The
            // three 'A' labels sit past half of RefZ, at the top edge, the middle and the bottom
            // edge.
            TextBlock txtBlockRecA = CreateTextBlockText("A");
            Panel.SetZIndex(txtBlockRecA, 20);
            Canvas.SetLeft(txtBlockRecA, 100 + Refmeasure6 + (GetX - Refmeasure6 - txtBlockRecA.ActualWidth) / 2);
            Canvas.SetTop(txtBlockRecA, 50 + (Refmeasure4 - txtBlockRecA.ActualHeight) / 2);
            
            canvasPanel.Children.Add(txtBlockRecA);

            TextBlock txtBlockRecA1 = CreateTextBlockText("A");
            Panel.SetZIndex(txtBlockRecA1, 20);
            Canvas.SetLeft(txtBlockRecA1, 100 + Refmeasure6 + (GetX- Refmeasure6 - txtBlockRecA1.ActualWidth) / 2);
            Canvas.SetTop(txtBlockRecA1, 50 +  GetZ - Refmeasure4 + (Refmeasure4 - txtBlockRecA1.ActualHeight) / 2);
            
            canvasPanel.Children.Add(txtBlockRecA1);

            TextBlock txtBlockRecA2 = CreateTextBlockText("A");
            Panel.SetZIndex(txtBlockRecA2, 20);
            Canvas.SetLeft(txtBlockRecA2, 100 + Refmeasure6 + (GetX - Refmeasure6 - txtBlockRecA2.ActualWidth) / 2);
            Canvas.SetTop(txtBlockRecA2, 50 + (GetZ - txtBlockRecA2.ActualHeight) / 2);

            
            canvasPanel.Children.Add(txtBlockRecA2);

            // The 'E' labels mark the band from 10% to 50% at the top, the middle and the bottom.
            TextBlock txtBlockRecA3 = CreateTextBlockText("E");
            Panel.SetZIndex(txtBlockRecA3, 20);
            Canvas.SetLeft(txtBlockRecA3, 100 + Refmeasure5 + (Refmeasure6 - Refmeasure5 - txtBlockRecA3.ActualWidth) / 2);
            Canvas.SetTop(txtBlockRecA3, 50 + (Refmeasure4 - txtBlockRecA3.ActualHeight) / 2);
            
            canvasPanel.Children.Add(txtBlockRecA3);

            TextBlock txtBlockRecA4 = CreateTextBlockText("E");
            txtBlockRecA4.Text = "E";
            Panel.SetZIndex(txtBlockRecA4, 20);
            Canvas.SetLeft(txtBlockRecA4, 100 + Refmeasure5 + (Refmeasure6 - Refmeasure5 - txtBlockRecA4.ActualWidth) / 2);
            Canvas.SetTop(txtBlockRecA4, 50 + GetZ- Refmeasure4 + (Refmeasure4 - txtBlockRecA4.ActualHeight) / 2);

            
            canvasPanel.Children.Add(txtBlockRecA4);

            TextBlock txtBlockRecA5 = CreateTextBlockText("E");
            Panel.SetZIndex(txtBlockRecA5, 20);
            Canvas.SetLeft(txtBlockRecA5, 100 + Refmeasure5 + (Refmeasure6 - Refmeasure5 - txtBlockRecA5.ActualWidth) / 2);
            Canvas.SetTop(txtBlockRecA5, 50 + (GetZ - txtBlockRecA5.ActualHeight) / 2);

            canvasPanel.Children.Add(txtBlockRecA5);

            #endregion Model

           
            // Base size: a 100 margin on the left, 60 on the right and below, 50 above. The
            // profile branch replaces the width when it draws.
            canvasPanel.Width = 100 + GetX + 60;
            canvasPanel.Height = 50 + GetZ + 60;

            // Legend L skips the end profile. GetZoneModelCross draws with L, and AddLegend has no
            // case for L, so only the dimension lines and the Z marker follow.
            if (legend != DataModel.Wind.TypeModelLegend.L)
            {

                Rectangle rectangleZ = new Rectangle
                {
                    Width = HCuC,
                    Height = GetZ,
                    Stroke = new SolidColorBrush(Colors.Black),
                    StrokeThickness = 1
                };

                Canvas.SetLeft(rectangleZ, 100 + GetX + 40);
                Canvas.SetTop(rectangleZ, 50);
                
                canvasPanel.Children.Add(rectangleZ);

                // Start1 and End1 are the top and bottom ends of the wall's right edge; the arc's
                // chord runs vertically between them over the full GetZ.
                Point Start1 = new Point(100 + GetX + 40 + HCuC, 50);
                Point End1 = new Point(Start1.X, 50 + GetZ);

                // The centre lies R - HArc to the left of the chord, so the arc's farthest point
                // reaches HArc to the right of it at mid-height, which is RightPoint.
                Point LeftPoint = new Point(Start1.X + HArc - R, 50 + GetZ / 2);


                DrawPie(LeftPoint, R, Start1, End1, ref canvasPanel, 1);

                Point RightPoint = new Point(Start1.X + HArc, 50 + GetZ / 2);

                Line lineR = new Line()
                {
                    Stroke = new SolidColorBrush(Colors.Black),
                    StrokeThickness = 1,
                    X1 = RightPoint.X,
                    X2 = RightPoint.X - 15,
                    Y1 = RightPoint.Y,
                    Y2 = RightPoint.Y,
                };
                canvasPanel.Children.Add(lineR);


                // Quarter of the central angle, as in GetModel. Rotating the crown and the bottom
                // end by -angleR moves each counterclockwise on screen, up toward the top end, so
                // C1 and C2 mark the arc's quarter points and the line at RightPoint marks its
                // middle.
                double angleR = 2 * Math.Asin(GetZ / (2 * R)) / 4;

                Point C1 = new Point(Math.Cos(-angleR) * (RightPoint.X - LeftPoint.X) - Math.Sin(-angleR) * (RightPoint.Y - LeftPoint.Y) + LeftPoint.X,
                            Math.Sin(-angleR) * (RightPoint.X - LeftPoint.X) + Math.Cos(-angleR) * (RightPoint.Y - LeftPoint.Y) + LeftPoint.Y);

                Line lineR1 = new Line()
                {
                    Stroke = new SolidColorBrush(Colors.Black),
                    StrokeThickness = 1,
                    X1 = C1.X,
                    X2 = C1.X - 10,
                    Y1 = C1.Y,
                    Y2 = C1.Y,
                };
                canvasPanel.Children.Add(lineR1);

                Point C2 = new Point(Math.Cos(-angleR) * (End1.X - LeftPoint.X) - Math.Sin(-angleR) * (End1.Y - LeftPoint.Y) + LeftPoint.X,
                            Math.Sin(-angleR) * (End1.X - LeftPoint.X) + Math.Cos(-angleR) * (End1.Y - LeftPoint.Y) + LeftPoint.Y);

                Line lineR2 = new Line()
                {
                    Stroke = new SolidColorBrush(Colors.Black),
                    StrokeThickness = 1,
                    X1 = C2.X,
                    X2 = C2.X - 10,
                    Y1 = C2.Y,
                    Y2 = C2.Y,
                };
                canvasPanel.Children.Add(lineR2);

                // Dimensions above the plan: wall depth over the drawn rectangle, rise over the
                // arc, and the width again beside the profile.
                AddLineMeasurement(LabelPhrase.HC001.Replace("%value%", model.HeightWallToArc.ToString()), 100 + GetX + 40, 30, HCuC, ref canvasPanel, true);
                AddLineMeasurement(LabelPhrase.Format002.Replace("%value%", model.HeightArc.ToString()), 100 + GetX + 40 + HCuC, 30, HArc, ref canvasPanel);
                AddLineRoofSideMeasure(LabelPhrase.Format001.Replace("%value%", model.WideD.ToString()), 100 + GetX + 30, 50, GetZ, ref canvasPanel,true);

                // The width now includes the wall depth and the rise, so the legend can start 50
                // beyond the profile.
                canvasPanel.Width = 100 + GetX + HCuC + HArc + 60;
                canvasPanel.Height = 50 + GetZ + 60;
            }

            // Strip dimension lines below and left of the plan carry real-unit values from RefZ
            // (10%, 50%, 25%) but span the scaled lengths.
            if (!disableLegend)
            {
                AddLineMeasurement(LabelPhrase.Format001.Replace("%value%", Refmeasure3.ToString()), 100, 50 + GetZ + 20, Refmeasure5, ref canvasPanel);
                AddLineMeasurement(LabelPhrase.Format006.Replace("%value%", Refmeasure.ToString()), 100, 50 + GetZ + 45, Refmeasure6, ref canvasPanel);
                AddLineRoofSideMeasure(LabelPhrase.Format003.Replace("%value%", Refmeasure2.ToString()), 100 - 10, 50, Refmeasure4, ref canvasPanel, true);
                AddLineRoofSideMeasure(LabelPhrase.Format003.Replace("%value%", Refmeasure2.ToString()), 100 - 10, 50 + GetZ - Refmeasure4, Refmeasure4, ref canvasPanel, true);

                DrawLegendZ(50, 50 + (GetZ / 2), ref canvasPanel);

                // The legend starts 50 past the profile's right edge; AddLegend places nothing for
                // L.
                AddLegend(model, legend, 100 + GetX + HCuC + HArc + 50, 15, ref canvasPanel);
            }

            translateToMiddleOfCanvas();

            return canvasPanel;
        }

        /// <summary>
        /// Get longitudinal zones graph as Canvas object
        /// </summary>
        /// <param name="eventZ1"></param>
        /// <param name="model"></param>
        /// <param name="SelectedZone"></param>
        /// <param name="openFromModule"></param>
        /// <returns></returns>
        public override System.Windows.Controls.Canvas GetZoneModel(MouseButtonEventHandler eventZ1, DataModel.Wind.WindLoad model, DataModel.Wind.ZoneTypes SelectedZone, DataModel.ViewState openFromModule)
        {
            // Draws three horizontal bands for the longitudinal zones from a fixed 200 by 100 size
            // passed through GetG: J in the top quarter, D in the middle half and E in the bottom
            // quarter.
            double GetX = 200;
            double GetZ = 100;
            GetG(ref GetX, ref GetZ);

            // CreateZoneCanvas receives the click handler, the selected zone and the opening view;
            // this method only adds band shapes and letters on top.
            Canvas canvasPanel = CreateZoneCanvas(eventZ1, SelectedZone, openFromModule);

            Rectangle rectangleBottom = new Rectangle
            {
                Width = GetX,
                Height = GetZ / 4,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#E9E9E9")),
                StrokeThickness = 1
            };

            Panel.SetZIndex(rectangleBottom, 10);
            Canvas.SetLeft(rectangleBottom, 70);
            // With GetZ 100 the bottom band runs from 95 to 120, the middle from 45 to 95 and the
            // top from 21 to 47. The top band, added after the middle one at the same ZIndex 1,
            // overlaps it by two units and covers it there; the bottom band has ZIndex 10.
            Canvas.SetTop(rectangleBottom, 20 + GetZ - GetZ / 4);
            canvasPanel.Children.Add(rectangleBottom);

            TextBlock txtBlockBottom = CreateTextBlockText("E");
            Panel.SetZIndex(txtBlockBottom, 20);
            Canvas.SetLeft(txtBlockBottom, 70 + GetX / 2);
            Canvas.SetTop(txtBlockBottom, 20 + GetZ - GetZ / 4 + (GetZ / 4 - txtBlockBottom.ActualHeight) / 2);
            canvasPanel.Children.Add(txtBlockBottom);

            Rectangle rectangleMiddle = new Rectangle
            {
                Width = GetX,
                Height = GetZ / 2,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#F8F8F8")),
                StrokeThickness = 1
            };

            Panel.SetZIndex(rectangleMiddle, 1);
            Canvas.SetLeft(rectangleMiddle, 70);
            Canvas.SetTop(rectangleMiddle, 20 + GetZ - GetZ / 4 - GetZ / 2);
            canvasPanel.Children.Add(rectangleMiddle);

            TextBlock txtBlockMiddle = CreateTextBlockText("D");
            Panel.SetZIndex(txtBlockMiddle, 20);
            Canvas.SetLeft(txtBlockMiddle, 70 + GetX / 2);
            Canvas.SetTop(txtBlockMiddle, 20 + GetZ - GetZ / 4 - GetZ / 2 + (GetZ / 2 - txtBlockMiddle.ActualHeight) / 2);
            canvasPanel.Children.Add(txtBlockMiddle);

            Rectangle rectangleTop = new Rectangle
            {
                Width = GetX,
                Height = GetZ / 4 + 1,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#E7E7E7")),
                StrokeThickness = 1
            };

            Panel.SetZIndex(rectangleTop, 1);
            Canvas.SetLeft(rectangleTop, 70);
            Canvas.SetTop(rectangleTop, 21);
            canvasPanel.Children.Add(rectangleTop);

            TextBlock txtBlockTop = CreateTextBlockText("J");
            Panel.SetZIndex(txtBlockTop, 20);
            Canvas.SetLeft(txtBlockTop, 70 + GetX / 2);
            Canvas.SetTop(txtBlockTop, 20 + (GetZ / 4 - txtBlockTop.ActualHeight) / 2);
            canvasPanel.Children.Add(txtBlockTop);

            // The coordinate marker goes 10 below the bottom band, centred horizontally.
            AddCoordinates(70 + GetX / 2, 20 + GetZ + 10, ref canvasPanel);

            return canvasPanel;
        }

        /// <summary>
        /// Get cross zones graph as Canvas object
        /// </summary>
        /// <param name="eventZ1"></param>
        /// <param name="model"></param>
        /// <param name="SelectedZone"></param>
        /// <param name="openFromModule"></param>
        /// <returns></returns>
        public override System.Windows.Controls.Canvas GetZoneModelCross(MouseButtonEventHandler eventZ1, DataModel.Wind.WindLoad model, DataModel.Wind.ZoneTypes SelectedZone, DataModel.ViewState openFromModule)
        {
            // Uses the same limits and GetG call as GetRotateModel, so GetX, GetZ and Refmeasure4
            // match the plan drawn underneath.
            maxModelWidth = 200;
            minModelWidth = 150;

            maxModelLength = 200;
            minModelLength = 150;

            double RefZ = Math.Min(model.RefHeightRidge * 2, model.WideD);
            double GetX = model.LengthB;
            double GetZ = model.WideD;
            GetG(ref GetX, ref GetZ);

            RefZ = GetZ * RefZ / model.WideD;
            double Refmeasure4 = RefZ / 4;

            // The plan is drawn with legend L, which gives no end profile and no legend panel.
            // Because disableLegend is false, it still has the strip dimension lines and the Z
            // marker.
            Canvas canvasPanel = GetRotateModel(model, DataModel.Wind.TypeModelLegend.L, false);

            // Three translucent overlays at ZIndex 24 and 25, above every plan piece, split the
            // plan across its width: Zone3 on the top quarter-RefZ strip, Zone2 in between, and
            // Zone1 on the bottom strip.
            Rectangle rectangleZone1 = new Rectangle
            {
                Width = GetX,
                Height = Refmeasure4,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#E7E7E7")),
                StrokeThickness = 1,
                Opacity = 0.5
            };

            Panel.SetZIndex(rectangleZone1, 25);
            Canvas.SetLeft(rectangleZone1, 100);
            Canvas.SetTop(rectangleZone1, 50 + GetZ - Refmeasure4);
            canvasPanel.Children.Add(rectangleZone1);

            // Zone1 always takes click and hover handlers, while Zone2 and Zone3 take them only
            // when the view was not opened from Purlin. The Tag records which zone a rectangle
            // stands for, and SelectZoneRectangle marks the one matching SelectedZone.
            rectangleZone1.MouseLeftButtonDown += eventZ1;
            rectangleZone1.Tag = DataModel.Wind.ZoneTypes.Zone1;
            rectangleZone1.MouseEnter += OnRectangleMouseEnter;
            rectangleZone1.MouseLeave += OnRectangleMouseLeave;

            if (SelectedZone == DataModel.Wind.ZoneTypes.Zone1)
            {
                SelectZoneRectangle(rectangleZone1);
            }

            TextBlock txtBlockZone1 = CreateTextBlockText("Z1");
            txtBlockZone1.FontSize += 2;
            txtBlockZone1.FontWeight = FontWeights.Bold;
            Panel.SetZIndex(txtBlockZone1, 26);
            Canvas.SetLeft(txtBlockZone1, 70 + GetX / 2);
            Canvas.SetTop(txtBlockZone1, 50 + GetZ - Refmeasure4 - 1 + (Refmeasure4 - txtBlockZone1.ActualHeight) / 2);
            canvasPanel.Children.Add(txtBlockZone1);

            // Zone2 starts one unit above Refmeasure4 and is two units taller than the gap, so it
            // overlaps each outer strip by one unit. With GetZ 150 and Refmeasure4 22.5 it spans
            // 71.5 to 178.5.
            Rectangle rectangleZone2 = new Rectangle
            {
                Width = GetX,
                Height = GetZ - 2 * Refmeasure4 + 2,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#E7E7E7")),
                StrokeThickness = 1,
                Opacity = 0.2
            };

            Panel.SetZIndex(rectangleZone2, 24);
            Canvas.SetLeft(rectangleZone2, 100);
            Canvas.SetTop(rectangleZone2, 50 + Refmeasure4 - 1);
            canvasPanel.Children.Add(rectangleZone2);

            if (openFromModule != DataModel.ViewState.Purlin)
            {
                rectangleZone2.MouseLeftButtonDown += eventZ1;
                rectangleZone2.MouseEnter += OnRectangleMouseEnter;
                rectangleZone2.MouseLeave += OnRectangleMouseLeave;
            }

            rectangleZone2.Tag = DataModel.Wind.ZoneTypes.Zone2;

            if (SelectedZone == DataModel.Wind.ZoneTypes.Zone2)
            {
                SelectZoneRectangle(rectangleZone2);
            }

            TextBlock txtBlockZone2 = CreateTextBlockText("Z2");
            txtBlockZone2.FontSize += 2;
            txtBlockZone2.FontWeight = FontWeights.Bold;
            Panel.SetZIndex(txtBlockZone2, 26);
            Canvas.SetLeft(txtBlockZone2, 70 + GetX / 2);
            Canvas.SetTop(txtBlockZone2, 50 + Refmeasure4 + (GetZ - 2 * Refmeasure4 - txtBlockZone2.ActualHeight) / 2);
            canvasPanel.Children.Add(txtBlockZone2);

            Rectangle rectangleZone3 = new Rectangle
            {
                Width = GetX,
                Height = Refmeasure4,
                Stroke = new SolidColorBrush(Colors.Black),
                Fill = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#E7E7E7")),
                StrokeThickness = 1,
                Opacity = 0.5
            };

            Panel.SetZIndex(rectangleZone3, 25);
            Canvas.SetLeft(rectangleZone3, 100);
            Canvas.SetTop(rectangleZone3, 50);
            canvasPanel.Children.Add(rectangleZone3);

            if (openFromModule != DataModel.ViewState.Purlin)
            {
                rectangleZone3.MouseLeftButtonDown += eventZ1;
                rectangleZone3.MouseEnter += OnRectangleMouseEnter;
                rectangleZone3.MouseLeave += OnRectangleMouseLeave;
            }

            rectangleZone3.Tag = DataModel.Wind.ZoneTypes.Zone3;

            if (SelectedZone == DataModel.Wind.ZoneTypes.Zone3)
            {
                SelectZoneRectangle(rectangleZone3);
            }

            TextBlock txtBlockZone3 = CreateTextBlockText("Z3");
            txtBlockZone3.FontSize += 2;
            txtBlockZone3.FontWeight = FontWeights.Bold;
            Panel.SetZIndex(txtBlockZone3, 26);
            Canvas.SetLeft(txtBlockZone3, 70 + GetX / 2);
            Canvas.SetTop(txtBlockZone3, 50 + (Refmeasure4 - txtBlockZone3.ActualHeight) / 2);
            canvasPanel.Children.Add(txtBlockZone3);

            translateToMiddleOfCanvas();

            return canvasPanel;
        }

        /// <summary>
        /// Calculate cross region angle Cpe10
        /// </summary>
        /// <param name="model"></param>
        public override void CalulateCpe10(ref DataModel.Wind.WindLoad model)
        {
            // Ratios of wall height and rise to width: RefHeightRidge 6000, HeightArc 2000 and
            // WideD 20000 give 0.2 and 0.1. These feed the arched-roof table; the saddle-roof
            // table is keyed by the angles from PrepareToCalculate.
            double RatioH_B = (model.RefHeightRidge - model.HeightArc) / model.WideD;
            double RatioF_B = (model.HeightArc / model.WideD);

            #region Load values from saved numbers

            // Fresh table objects are built on every call.
            var Phi90Data = new DataModel.Wind.WindLoadTableCoefficientOfExternalPressureForSaddleRoofs();
            var ArchedRoofData = new DataModel.Wind.WindlLoadTableArchedRoof();
            #endregion

            double cpeRegion;

            // Each pair below follows one pattern. The angle picks which saddle-roof row to look
            // up (the first at -5 or less, otherwise the second), the result goes into the listed
            // region, and that region's partner gets Cpe10 0. AngleAlpha1 serves A, F and D;
            // AngleAlpha2 serves I, G and B. For AngleAlpha1 30 the A row is used; for -10 the C
            // row.
            if (model.AngleAlpha1 <= -5)
                cpeRegion = Phi90Data.Phi90.GetValue(DataModel.Wind.TypeRegion.C, model.AngleAlpha1, false);
            else
                cpeRegion = Phi90Data.Phi90.GetValue(DataModel.Wind.TypeRegion.A, model.AngleAlpha1, false);

            // Existing entries are updated in place, so their other fields survive, and missing
            // ones are added. After this method 18 regions hold a Cpe10: A, C, I, J, F, J1, G, H,
            // D, E, B, B1, H1, J1R, E1, E1X, D1 and D1X.
            if (model.RegionResults.ContainsKey(DataModel.Wind.TypeRegion.A))
            {
                model.RegionResults[DataModel.Wind.TypeRegion.A].Cpe10 = cpeRegion;
            }
            else
            {
                model.RegionResults.Add(DataModel.Wind.TypeRegion.A, new DataModel.Wind.WLTRegionResult { Cpe10 = cpeRegion });
            }


            if (model.RegionResults.ContainsKey(DataModel.Wind.TypeRegion.C))
            {
                model.RegionResults[DataModel.Wind.TypeRegion.C].Cpe10 = 0;
            }
            else
            {
                model.RegionResults.Add(DataModel.Wind.TypeRegion.C, new DataModel.Wind.WLTRegionResult { Cpe10 = 0 });
            }


            if (model.AngleAlpha2 <= -5)
                cpeRegion = Phi90Data.Phi90.GetValue(DataModel.Wind.TypeRegion.J, model.AngleAlpha2, false);
            else
                cpeRegion = Phi90Data.Phi90.GetValue(DataModel.Wind.TypeRegion.I, model.AngleAlpha2, false);

            if (model.RegionResults.ContainsKey(DataModel.Wind.TypeRegion.I))
            {
                model.RegionResults[DataModel.Wind.TypeRegion.I].Cpe10 = cpeRegion;
            }
            else
            {
                model.RegionResults.Add(DataModel.Wind.TypeRegion.I, new DataModel.Wind.WLTRegionResult { Cpe10 = cpeRegion });
            }


            if (model.RegionResults.ContainsKey(DataModel.Wind.TypeRegion.J))
            {
                model.RegionResults[DataModel.Wind.TypeRegion.J].Cpe10 = 0;
            }
            else
            {
                model.RegionResults.Add(DataModel.Wind.TypeRegion.J, new DataModel.Wind.WLTRegionResult { Cpe10 = 0 });
            }


            // F and G share the C1/F1 rows, each looked up with its own angle.
            if (model.AngleAlpha1 <= -5)
                cpeRegion = Phi90Data.Phi90.GetValue(DataModel.Wind.TypeRegion.C1, model.AngleAlpha1, false);
            else
                cpeRegion = Phi90Data.Phi90.GetValue(DataModel.Wind.TypeRegion.F1, model.AngleAlpha1, false);

            if (model.RegionResults.ContainsKey(DataModel.Wind.TypeRegion.F))
            {
                model.RegionResults[DataModel.Wind.TypeRegion.F].Cpe10 = cpeRegion;
            }
            else
            {
                model.RegionResults.Add(DataModel.Wind.TypeRegion.F, new DataModel.Wind.WLTRegionResult { Cpe10 = cpeRegion });
            }


            if (model.RegionResults.ContainsKey(DataModel.Wind.TypeRegion.J1))
            {
                model.RegionResults[DataModel.Wind.TypeRegion.J1].Cpe10 = 0;
            }
            else
            {
                model.RegionResults.Add(DataModel.Wind.TypeRegion.J1, new DataModel.Wind.WLTRegionResult { Cpe10 = 0 });
            }


            if (model.AngleAlpha2 <= -5)
                cpeRegion = Phi90Data.Phi90.GetValue(DataModel.Wind.TypeRegion.C1, model.AngleAlpha2, false);
            else
                cpeRegion = Phi90Data.Phi90.GetValue(DataModel.Wind.TypeRegion.F1, model.AngleAlpha2, false);

            if (model.RegionResults.ContainsKey(DataModel.Wind.TypeRegion.G))
            {
                model.RegionResults[DataModel.Wind.TypeRegion.G].Cpe10 = cpeRegion;
            }
            else
            {
                model.RegionResults.Add(DataModel.Wind.TypeRegion.G, new DataModel.Wind.WLTRegionResult { Cpe10 = cpeRegion });
            }


            if (model.RegionResults.ContainsKey(DataModel.Wind.TypeRegion.H))
            {
                model.RegionResults[DataModel.Wind.TypeRegion.H].Cpe10 = 0;
            }
            else
            {
                model.RegionResults.Add(DataModel.Wind.TypeRegion.H, new DataModel.Wind.WLTRegionResult { Cpe10 = 0 });
            }


            // D and B share the H2X/H2 rows, each looked up with its own angle.
            if (model.AngleAlpha1 <= -5)
                cpeRegion = Phi90Data.Phi90.GetValue(DataModel.Wind.TypeRegion.H2X, model.AngleAlpha1, false);
            else
                cpeRegion = Phi90Data.Phi90.GetValue(DataModel.Wind.TypeRegion.H2, model.AngleAlpha1, false);

            if (model.RegionResults.ContainsKey(DataModel.Wind.TypeRegion.D))
            {
                model.RegionResults[DataModel.Wind.TypeRegion.D].Cpe10 = cpeRegion;
            }
            else
            {
                model.RegionResults.Add(DataModel.Wind.TypeRegion.D, new DataModel.Wind.WLTRegionResult { Cpe10 = cpeRegion });
            }


            if (model.RegionResults.ContainsKey(DataModel.Wind.TypeRegion.E))
            {
                model.RegionResults[DataModel.Wind.TypeRegion.E].Cpe10 = 0;
            }
            else
            {
                model.RegionResults.Add(DataModel.Wind.TypeRegion.E, new DataModel.Wind.WLTRegionResult { Cpe10 = 0 });
            }


            if (model.AngleAlpha2 <= -5)
                cpeRegion = Phi90Data.Phi90.GetValue(DataModel.Wind.TypeRegion.H2X, model.AngleAlpha2, false);
            else
                cpeRegion = Phi90Data.Phi90.GetValue(DataModel.Wind.TypeRegion.H2, model.AngleAlpha2, false);

            if (model.RegionResults.ContainsKey(DataModel.Wind.TypeRegion.B))
            {
                model.RegionResults[DataModel.Wind.TypeRegion.B].Cpe10 = cpeRegion;
            }
            else
            {
                model.RegionResults.Add(DataModel.Wind.TypeRegion.B, new DataModel.Wind.WLTRegionResult { Cpe10 = cpeRegion });
            }


            if (model.RegionResults.ContainsKey(DataModel.Wind.TypeRegion.B1))
            {
                model.RegionResults[DataModel.Wind.TypeRegion.B1].Cpe10 = 0;
            }
            else
            {
                model.RegionResults.Add(DataModel.Wind.TypeRegion.B1, new DataModel.Wind.WLTRegionResult { Cpe10 = 0 });
            }


            #region ArchedRoofRegions

            // Arched-roof regions: H1 and J1R come from the A and Aminus rows looked up by both
            // ratios, E1 and D1 from the B and C rows by the rise ratio alone, and E1X and D1X are
            // set to 0.
            if (model.RegionResults.ContainsKey(DataModel.Wind.TypeRegion.H1))
            {
                model.RegionResults[DataModel.Wind.TypeRegion.H1].Cpe10 = ArchedRoofData.Data.GetValue(DataModel.Wind.TypeRegion.A, RatioH_B, RatioF_B);
            }
            else
            {
                model.RegionResults.Add(DataModel.Wind.TypeRegion.H1, new DataModel.Wind.WLTRegionResult { Cpe10 = ArchedRoofData.Data.GetValue(DataModel.Wind.TypeRegion.A, RatioH_B, RatioF_B) });
            }


            if (model.RegionResults.ContainsKey(DataModel.Wind.TypeRegion.J1R))
            {
                model.RegionResults[DataModel.Wind.TypeRegion.J1R].Cpe10 = ArchedRoofData.Data.GetValue(DataModel.Wind.TypeRegion.Aminus, RatioH_B, RatioF_B);
            }
            else
            {
                model.RegionResults.Add(DataModel.Wind.TypeRegion.J1R, new DataModel.Wind.WLTRegionResult { Cpe10 = ArchedRoofData.Data.GetValue(DataModel.Wind.TypeRegion.Aminus, RatioH_B, RatioF_B) });
            }


            if (model.RegionResults.ContainsKey(DataModel.Wind.TypeRegion.E1))
            {
                model.RegionResults[DataModel.Wind.TypeRegion.E1].Cpe10 = ArchedRoofData.Data.GetValue(DataModel.Wind.TypeRegion.B, RatioF_B);
            }
            else
            {
                model.RegionResults.Add(DataModel.Wind.TypeRegion.E1, new DataModel.Wind.WLTRegionResult { Cpe10 = ArchedRoofData.Data.GetValue(DataModel.Wind.TypeRegion.B, RatioF_B) });
            }


            if (model.RegionResults.ContainsKey(DataModel.Wind.TypeRegion.E1X))
            {
                model.RegionResults[DataModel.Wind.TypeRegion.E1X].Cpe10 = 0;
            }
            else
            {
                model.RegionResults.Add(DataModel.Wind.TypeRegion.E1X, new DataModel.Wind.WLTRegionResult { Cpe10 = 0 });
            }


            if (model.RegionResults.ContainsKey(DataModel.Wind.TypeRegion.D1))
            {
                model.RegionResults[DataModel.Wind.TypeRegion.D1].Cpe10 = ArchedRoofData.Data.GetValue(DataModel.Wind.TypeRegion.C, RatioF_B);
            }
            else
            {
                model.RegionResults.Add(DataModel.Wind.TypeRegion.D1, new DataModel.Wind.WLTRegionResult { Cpe10 = ArchedRoofData.Data.GetValue(DataModel.Wind.TypeRegion.C, RatioF_B) });
            }


            if (model.RegionResults.ContainsKey(DataModel.Wind.TypeRegion.D1X))
            {
                model.RegionResults[DataModel.Wind.TypeRegion.D1X].Cpe10 = 0;
            }
            else
            {
                model.RegionResults.Add(DataModel.Wind.TypeRegion.D1X, new DataModel.Wind.WLTRegionResult { Cpe10 = 0 });
            }
            
            #endregion ArchedRoofRegions
        }

        /// <summary>
        /// Calculate cross region angle Cpi10
        /// </summary>
        /// <param name="model"></param>
        public override void CalulateCpi10(ref DataModel.Wind.WindLoad model)
        {
            // Runs over every entry of RegionResults, including any not written by CalulateCpe10,
            // so Cpe10 must already be set. Only properties of the stored objects change, not the
            // collection, so the enumeration stays valid.
            using (var internalPressureResult = model.RegionResults.GetEnumerator())
            {

                while (internalPressureResult.MoveNext())
                {
                    var regionEntry = internalPressureResult.Current;
                    var result = regionEntry.Value;

                    // The internal part takes the sign of Cpe10, with zero counted as positive.
                    // Cpe10 -0.8 with CpiInternalPressure 0.2 gives Cpi10 -0.2 and Cp10 -1.0;
                    // Cpe10 0 with CpiInternalSuction -0.3 gives Cpi10 0.3 and Cp10 0.3.
                    result.Cpi10 = regionEntry.Value.Cpe10 >= 0 ? Math.Abs(model.CpiInternalSuction) : -Math.Abs(model.CpiInternalPressure);
                    // Cp10 is the plain sum; CalulateW10 multiplies it by the dynamic pressure.
                    regionEntry.Value.Cp10 = (regionEntry.Value.Cpi10 + regionEntry.Value.Cpe10);
                }

            }
        }

        /// <summary>
        /// Calculate cross region W10
        /// </summary>
        /// <param name="model"></param>
        public override void CalulateW10(ref DataModel.Wind.WindLoad model)
        {
            using (var wind = model.RegionResults.GetEnumerator())
            {

                while (wind.MoveNext())
                {
                    var regionEntry = wind.Current;

                    // Net load per region: MaximumDynamicPressureRoof 0.8 times Cp10 -1.0 gives
                    // W10 -0.8. CalulateCpi10 must have set Cp10 first.
                    regionEntry.Value.W10 = model.MaximumDynamicPressureRoof * regionEntry.Value.Cp10;
                }

            }
        }

        /// <summary>
        /// Calculate regions
        /// </summary>
        /// <param name="model"></param>
        public override void CalulateEvlatra(ref DataModel.Wind.WindLoad model)
        {
            // Any old lists are emptied and then replaced with new ones, so anything still holding
            // a previous list sees it empty.
            model.Evlatra.LongitudinalWind?.Clear();
            model.Evlatra.LongitudinalWind = new List<DataModel.Wind.EvlatraZoneResult>();
            model.Evlatra.CrossWind?.Clear();
            model.Evlatra.CrossWind = new List<DataModel.Wind.EvlatraZoneResult>();


            #region EVLATRA for longitudinal surface zone
            // One strip per longitudinal zone, spanning the full LengthB; a
            // SelectedZoneLongitudinal outside Zone1 to Zone3 leaves the list empty. The indexers
            // need the regions that CalulateCpe10 creates and the W10 values from CalulateW10.
            switch (model.SelectedZoneLongitudinal)
            {
                // Zone1 takes H1 as pressure and J1R as suction; Zones 2 and 3 take their pressure
                // from the zero-Cpe10 partners E1X and D1X.
                case DataModel.Wind.ZoneTypes.Zone1:
                    {
                        var zoneResult = new DataModel.Wind.EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneLongitudinal,
                            Region = DataModel.Wind.TypeRegion.H1,
                            Length = model.LengthB,
                            Pressure = model.RegionResults[DataModel.Wind.TypeRegion.H1].W10,
                            Sucction = model.RegionResults[DataModel.Wind.TypeRegion.J1R].W10,
                        };

                        model.Evlatra.LongitudinalWind.Add(zoneResult);
                    }

                    break;
                case DataModel.Wind.ZoneTypes.Zone2:
                    {
                        var zoneResult = new DataModel.Wind.EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneLongitudinal,
                            Region = DataModel.Wind.TypeRegion.E1,
                            Length = model.LengthB,
                            Pressure = model.RegionResults[DataModel.Wind.TypeRegion.E1X].W10,
                            Sucction = model.RegionResults[DataModel.Wind.TypeRegion.E1].W10,
                        };

                        model.Evlatra.LongitudinalWind.Add(zoneResult);
                    }

                    break;
                case DataModel.Wind.ZoneTypes.Zone3:
                    {
                        var zoneResult = new DataModel.Wind.EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneLongitudinal,
                            Region = DataModel.Wind.TypeRegion.D1,
                            Length = model.LengthB,
                            Pressure = model.RegionResults[DataModel.Wind.TypeRegion.D1X].W10,
                            Sucction = model.RegionResults[DataModel.Wind.TypeRegion.D1].W10,
                        };

                        model.Evlatra.LongitudinalWind.Add(zoneResult);
                    }

                    break;
            }
            #endregion EVLATRA for longitudinal surface zone

            #region EVLATRA for cross surface zone
            // Uses the same reference size as the plan drawing: R is min(2·RefHeightRidge, WideD),
            // the first strip is R/10 long and the second runs on to R/2. With R 12000 and LengthB
            // 30000 the strips are 1200, 4800 and 24000, summing to LengthB.
            var R = Math.Min(model.RefHeightRidge * 2 , model.WideD);
            var _w1 = R / 2;

            var z1 = R / 10;
            // Zone1 and Zone3 share regions A, F and D; Zone2 uses I, G and B. Each strip's
            // Pressure comes from the partner that CalulateCpe10 sets to 0, and its Sucction from
            // the looked-up region. Any other zone value leaves CrossWind empty.
            switch (model.SelectedZoneCross)
            {
                case DataModel.Wind.ZoneTypes.Zone1:
                case DataModel.Wind.ZoneTypes.Zone3:
                    {
                        var firstStrip = new DataModel.Wind.EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneCross,
                            Region = DataModel.Wind.TypeRegion.A,
                            Length = z1,
                            Pressure = model.RegionResults[DataModel.Wind.TypeRegion.C].W10,
                            Sucction = model.RegionResults[DataModel.Wind.TypeRegion.A].W10,
                        };

                        var secondStrip = new DataModel.Wind.EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneCross,
                            Region = DataModel.Wind.TypeRegion.F,
                            Length = _w1 - z1,
                            Pressure = model.RegionResults[DataModel.Wind.TypeRegion.J1].W10,
                            Sucction = model.RegionResults[DataModel.Wind.TypeRegion.F].W10,
                        };

                        // The remaining strip covers everything past R/2 along LengthB.
                        var remainingStrip = new DataModel.Wind.EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneCross,
                            Region = DataModel.Wind.TypeRegion.D,
                            Length = model.LengthB - _w1,
                            Pressure = model.RegionResults[DataModel.Wind.TypeRegion.E].W10,
                            Sucction = model.RegionResults[DataModel.Wind.TypeRegion.D].W10,
                        };

                        model.Evlatra.CrossWind.Add(firstStrip);
                        model.Evlatra.CrossWind.Add(secondStrip);
                        model.Evlatra.CrossWind.Add(remainingStrip);
                    }

                    break;
                case DataModel.Wind.ZoneTypes.Zone2:
                    {
                        var firstStrip = new DataModel.Wind.EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneCross,
                            Region = DataModel.Wind.TypeRegion.I,
                            Length = z1,
                            Pressure = model.RegionResults[DataModel.Wind.TypeRegion.J].W10,
                            Sucction = model.RegionResults[DataModel.Wind.TypeRegion.I].W10,
                        };

                        var secondStrip = new DataModel.Wind.EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneCross,
                            Region = DataModel.Wind.TypeRegion.G,
                            Length = _w1 - z1,
                            Pressure = model.RegionResults[DataModel.Wind.TypeRegion.H].W10,
                            Sucction = model.RegionResults[DataModel.Wind.TypeRegion.G].W10,
                        };

                        var remainingStrip = new DataModel.Wind.EvlatraZoneResult
                        {
                            Zone = model.SelectedZoneCross,
                            Region = DataModel.Wind.TypeRegion.B,
                            Length = model.LengthB - _w1,
                            Pressure = model.RegionResults[DataModel.Wind.TypeRegion.B1].W10,
                            Sucction = model.RegionResults[DataModel.Wind.TypeRegion.B].W10,
                        };

                        model.Evlatra.CrossWind.Add(firstStrip);
                        model.Evlatra.CrossWind.Add(secondStrip);
                        model.Evlatra.CrossWind.Add(remainingStrip);
                    }

                    break;
            }
            #endregion EVLATRA for cross surface zone

           
        }


        /// <summary>
        /// Dispatches by legend type: C and E go to AddLegendC and AddLegendE, N and W to
        /// AddLegendModel's longitudinal rows, and CPE10 and W10 to AddLegendR's cross rows. Any
        /// other value, L included, adds nothing and leaves the canvas size as it is.
        /// </summary>
        public override void AddLegend(DataModel.Wind.WindLoad model, DataModel.Wind.TypeModelLegend legend, double StartX, double StartY, ref Canvas canvasPanel)
        {
            switch (legend)
            {
                case DataModel.Wind.TypeModelLegend.C:
                    AddLegendC(model, StartX, StartY, ref canvasPanel);
                    break;

                case DataModel.Wind.TypeModelLegend.E:
                    AddLegendE(model, StartX, StartY, ref canvasPanel);
                    break;

                case DataModel.Wind.TypeModelLegend.N:
                    AddLegendN(model, StartX, StartY, ref canvasPanel);
                    break;

                case DataModel.Wind.TypeModelLegend.W:
                    AddLegendW(model, StartX, StartY, ref canvasPanel);
                    break;

                case DataModel.Wind.TypeModelLegend.CPE10:
                    AddLegendR_CPE10(model, StartX, StartY, ref canvasPanel);
                    break;

                case DataModel.Wind.TypeModelLegend.W10:
                    AddLegendR_W10(model, StartX, StartY, ref canvasPanel);
                    break;
            }

        }

        /// <summary>
        /// Cross-region legend with the surface-load converter and a unit suffix. The "2" run,
        /// smaller and aligned to TextTop, shows as a superscript after kN/m. Every legend in this
        /// class reads the same CalcResourceManager.CN key from each region result; only the
        /// converter, unit and title differ.
        /// </summary>
        private void AddLegendR_W10(DataModel.Wind.WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            AddLegendR(CalcResourceManager.CN, model, StartX, StartY, UnitConverters.SurfaceLoadConverter2, ref canvasPanel,
                unit: new List<Run>
                {
                    new Run("kN/m"),
                    new Run("2") { BaselineAlignment = BaselineAlignment.TextTop, FontSize = 9 },
                },
                title: new List<Run>
                {
                    new Run("Wind Cp"),
                    new Run("0") { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 9 },
                });
        }

        /// <summary>
        /// Same cross-region rows with the coefficient converter and no unit.
        /// </summary>
        private void AddLegendR_CPE10(DataModel.Wind.WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            AddLegendR(CalcResourceManager.CN, model, StartX, StartY, UnitConverters.CoeffConverter, ref canvasPanel,
                title: new List<Run>
                {
                    new Run("Wind Cpe1"),
                    new Run("0") { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 9 },
                });
        }

        /// <summary>
        /// Longitudinal legend with the surface-load converter and the kN/m² unit.
        /// </summary>
        private void AddLegendW(DataModel.Wind.WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            AddLegendModel(CalcResourceManager.CN, model, StartX, StartY, UnitConverters.SurfaceLoadConverter2, ref canvasPanel,
                unit: new List<Run>
                {
                    new Run("kN/m"),
                    new Run("2") { BaselineAlignment = BaselineAlignment.TextTop, FontSize = 9 },
                },
                title: new List<Run>
                {
                    new Run("Wind Cp"),
                    new Run("0") { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 9 },
                });
        }

        /// <summary>
        /// Longitudinal legend with the coefficient converter and no unit.
        /// </summary>
        private void AddLegendN(DataModel.Wind.WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            AddLegendModel(CalcResourceManager.CN, model, StartX, StartY, UnitConverters.CoeffConverter, ref canvasPanel,
                title: new List<Run>
                {
                    new Run("Wind Cpe1"),
                    new Run("0") { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 9 },
                });

        }

        /// <summary>
        /// Public entry that builds the same longitudinal coefficient legend as AddLegendN.
        /// </summary>
        public void AddLegendCPE10(DataModel.Wind.WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {

            AddLegendModel(CalcResourceManager.CN, model, StartX, StartY, UnitConverters.CoeffConverter, ref canvasPanel,
                title: new List<Run>
                {
                    new Run("Wind Cpe1"),
                    new Run("0") { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 9 },
                });
            
        }

        /// <summary>
        /// Public entry that builds the same cross-region coefficient legend as AddLegendR_CPE10.
        /// </summary>
        public void AddLegendCPE10R(DataModel.Wind.WindLoad model, double StartX, double StartY, ref Canvas canvasPanel)
        {
            AddLegendR(CalcResourceManager.CN, model, StartX, StartY, UnitConverters.CoeffConverter, ref canvasPanel,
                title: new List<Run>
                {
                    new Run("Wind Cpe1"),
                    new Run("0") { BaselineAlignment = BaselineAlignment.TextBottom, FontSize = 9 },
                });
        }

        /// <summary>
        /// Builds a StackPanel at StartX, StartY with a title row and six region rows (J1R, H1, E1,
        /// E1X, D1 and D1X), each reading proterty through the region result's indexer. Rows come
        /// in pairs that share a background shade. Each of these regions must be present in
        /// RegionResults, which CalulateCpe10 ensures.
        /// </summary>
        public void AddLegendModel(string proterty, DataModel.Wind.WindLoad model, double StartX, double StartY, IValueConverter converter, ref Canvas canvasPanel, List<Run> unit = null, List<Run> title = null)
        {
            StackPanel stackPanel = new StackPanel();
            Panel.SetZIndex(stackPanel, 20);
            Canvas.SetLeft(stackPanel, StartX);
            Canvas.SetTop(stackPanel, StartY);

            

            // The title block is added even when title is null.
            var titleBlock = CreateTextBlock();

            if (title != null)
            {
                WriteBindingText(ref titleBlock, title);
            }

            int titleId = stackPanel.Children.Add(titleBlock);
            //J1R
            TextBlock textBlockLN = CreateTextBlock();

            // Each row shows the region's label text, then " | ", then its value formatted with
            // converter; WriteBindingText then applies the unit runs when they are given.
            textBlockLN.Text = GetTextConverter(model.RegionResults[DataModel.Wind.TypeRegion.J1R][proterty]) + " | " + GetValueConverter(model.RegionResults[DataModel.Wind.TypeRegion.J1R][proterty], converter, CommonPhrase.Valid1, false);

            if (unit != null)
            {
                WriteBindingText(ref textBlockLN, unit);
            }
            textBlockLN.Background = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#E9E9E9"));

            int txtBlockLNId = stackPanel.Children.Add(textBlockLN);

            //H1
            TextBlock textBlockLC = CreateTextBlock();

            textBlockLC.Text = GetTextConverter(model.RegionResults[DataModel.Wind.TypeRegion.H1][proterty]) + " | " + GetValueConverter(model.RegionResults[DataModel.Wind.TypeRegion.H1][proterty], converter, CommonPhrase.Valid1, false);
            if (unit != null)
            {
                WriteBindingText(ref textBlockLC, unit);
            }

            textBlockLC.Background = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#E9E9E9"));

            int txtBlockLCId = stackPanel.Children.Add(textBlockLC);

            //E1
            TextBlock textBlockRN = CreateTextBlock();

            textBlockRN.Text = GetTextConverter(model.RegionResults[DataModel.Wind.TypeRegion.E1][proterty]) + " | " + GetValueConverter(model.RegionResults[DataModel.Wind.TypeRegion.E1][proterty], converter, CommonPhrase.Valid1, false);
            if (unit != null)
            {
                WriteBindingText(ref textBlockRN, unit);
            }

            textBlockRN.Background = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#F8F8F8"));

            var txtBlockRNId = stackPanel.Children.Add(textBlockRN);

            //E1X
            TextBlock textBlockRC = CreateTextBlock();

            // X rows take their label from GetInverseTextConverter on the partner region's value
            // but show the X region's own value.
            textBlockRC.Text = GetInverseTextConverter(model.RegionResults[DataModel.Wind.TypeRegion.E1][proterty]) + " | " + GetValueConverter(model.RegionResults[DataModel.Wind.TypeRegion.E1X][proterty], converter, CommonPhrase.Valid1, false);
            if (unit != null)
            {
                WriteBindingText(ref textBlockRC, unit);
            }

            textBlockRC.Background = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#F8F8F8"));

            stackPanel.Children.Add(textBlockRC);

            //D1
            TextBlock textBlockCN = CreateTextBlock();

            textBlockCN.Text = GetTextConverter(model.RegionResults[DataModel.Wind.TypeRegion.D1][proterty]) + " | " + GetValueConverter(model.RegionResults[DataModel.Wind.TypeRegion.D1][proterty], converter, CommonPhrase.Valid1, false);

            if (unit != null)
            {
                WriteBindingText(ref textBlockCN, unit);
            }

            textBlockCN.Background = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#E7E7E7"));

            stackPanel.Children.Add(textBlockCN);

            //D1X
            TextBlock textBlockCN1 = CreateTextBlock();

            textBlockCN1.Text = GetInverseTextConverter(model.RegionResults[DataModel.Wind.TypeRegion.D1][proterty]) + " | " + GetValueConverter(model.RegionResults[DataModel.Wind.TypeRegion.D1X][proterty], converter, CommonPhrase.Valid1, false);
            if (unit != null)
            {
                WriteBindingText(ref textBlockCN1, unit);
            }

            textBlockCN1.Background = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#E7E7E7"));

            int tst = stackPanel.Children.Add(textBlockCN1);

            canvasPanel.Children.Add(stackPanel);

            // Measuring with unlimited space and arranging at the desired size give the panel real
            // ActualWidth and ActualHeight now, before the canvas is laid out.
            stackPanel.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            stackPanel.Arrange(new Rect(stackPanel.DesiredSize));

            // The height grows only when the panel is taller than the canvas, and then to panel
            // height plus StartY; the width always grows by the panel width. Both need the canvas
            // Width and Height set beforehand, because an unset WPF size is NaN, which makes the
            // comparison false and the sum NaN.
            if (stackPanel.ActualHeight > canvasPanel.Height)
            {
                canvasPanel.Height = stackPanel.ActualHeight + StartY;
            }

            canvasPanel.Width = canvasPanel.Width + stackPanel.ActualWidth;
        }

        public void AddLegendR(string proterty, DataModel.Wind.WindLoad model, double StartX, double StartY, IValueConverter converter, ref Canvas canvasPanel, List<Run> unit = null, List<Run> title = null)
        {
            StackPanel stackPanel = new StackPanel();
            Panel.SetZIndex(stackPanel, 20);
            Canvas.SetLeft(stackPanel, StartX);
            Canvas.SetTop(stackPanel, StartY);

            

            var titleBlock = CreateTextBlock();

            if (title != null)
            {
                WriteBindingText(ref titleBlock, title);
            }

            int titleId = stackPanel.Children.Add(titleBlock);

            //A
            TextBlock textBlockLN = CreateTextBlock();

            // The first row of each pair uses GetTextConverter on the region's own value.
            textBlockLN.Text = GetTextConverter(model.RegionResults[DataModel.Wind.TypeRegion.A][proterty]) + " | " + GetValueConverter(model.RegionResults[DataModel.Wind.TypeRegion.A][proterty], converter, CommonPhrase.Valid1, false);

            if (unit != null)
            {
                WriteBindingText(ref textBlockLN, unit);
            }
            textBlockLN.Background = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#F8F8F8"));

            int txtBlockLNId = stackPanel.Children.Add(textBlockLN);

            //C
            TextBlock textBlockLC = CreateTextBlock();

            textBlockLC.Text = GetInverseTextConverter(model.RegionResults[DataModel.Wind.TypeRegion.A][proterty]) + " | " + GetValueConverter(model.RegionResults[DataModel.Wind.TypeRegion.C][proterty], converter, CommonPhrase.Valid1, false);
            if (unit != null)
            {
                WriteBindingText(ref textBlockLC, unit);
            }

            textBlockLC.Background = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#F8F8F8"));

            int txtBlockLCId = stackPanel.Children.Add(textBlockLC);

            //I
            TextBlock textBlockLN1 = CreateTextBlock();

            textBlockLN1.Text = GetTextConverter(model.RegionResults[DataModel.Wind.TypeRegion.I][proterty]) + " | " + GetValueConverter(model.RegionResults[DataModel.Wind.TypeRegion.I][proterty], converter, CommonPhrase.Valid1, false);
            if (unit != null)
            {
                WriteBindingText(ref textBlockLN1, unit);
            }

            textBlockLN1.Background = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#E9E9E9"));

            stackPanel.Children.Add(textBlockLN1);

            //J
            TextBlock textBlockLC1 = CreateTextBlock();

            textBlockLC1.Text = GetInverseTextConverter(model.RegionResults[DataModel.Wind.TypeRegion.I][proterty]) + " | " + GetValueConverter(model.RegionResults[DataModel.Wind.TypeRegion.J][proterty], converter, CommonPhrase.Valid1, false);

            if (unit != null)
            {
                WriteBindingText(ref textBlockLC1, unit);
            }
            textBlockLC1.Background = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#E9E9E9"));

            int txtBlockLC1Id = stackPanel.Children.Add(textBlockLC1);

            //F
            TextBlock textBlockRN = CreateTextBlock();

            textBlockRN.Text = GetTextConverter(model.RegionResults[DataModel.Wind.TypeRegion.F][proterty]) + " | " + GetValueConverter(model.RegionResults[DataModel.Wind.TypeRegion.F][proterty], converter, CommonPhrase.Valid1, false);
            if (unit != null)
            {
                WriteBindingText(ref textBlockRN, unit);
            }

            textBlockRN.Background = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#F6F6F6"));

            int txtBlockRNId = stackPanel.Children.Add(textBlockRN);

            //J1
            TextBlock textBlockRN1 = CreateTextBlock();

            textBlockRN1.Text = GetInverseTextConverter(model.RegionResults[DataModel.Wind.TypeRegion.F][proterty]) + " | " + GetValueConverter(model.RegionResults[DataModel.Wind.TypeRegion.J1][proterty], converter, CommonPhrase.Valid1, false);

            if (unit != null)
            {
                WriteBindingText(ref textBlockRN1, unit);
            }
            textBlockRN1.Background = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#F6F6F6"));

            int textBlockRN1Id = stackPanel.Children.Add(textBlockRN1);

            //G
            TextBlock textBlockRC = CreateTextBlock();

            textBlockRC.Text = GetTextConverter(model.RegionResults[DataModel.Wind.TypeRegion.G][proterty]) + " | " + GetValueConverter(model.RegionResults[DataModel.Wind.TypeRegion.G][proterty], converter, CommonPhrase.Valid1, false);

            if (unit != null)
            {
                WriteBindingText(ref textBlockRC, unit);
            }
            textBlockRC.Background = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#FFF8F8"));

            int txtBlockRCId = stackPanel.Children.Add(textBlockRC);

            //H
            TextBlock textBlockRC1 = CreateTextBlock();

            textBlockRC1.Text = GetInverseTextConverter(model.RegionResults[DataModel.Wind.TypeRegion.G][proterty]) + " | " + GetValueConverter(model.RegionResults[DataModel.Wind.TypeRegion.H][proterty], converter, CommonPhrase.Valid1, false);

            if (unit != null)
            {
                WriteBindingText(ref textBlockRC1, unit);
            }
            textBlockRC1.Background = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#FFF8F8"));

            int txtBlockRC1Id = stackPanel.Children.Add(textBlockRC1);

            //D
            TextBlock textBlockCN = CreateTextBlock();

            textBlockCN.Text = GetTextConverter(model.RegionResults[DataModel.Wind.TypeRegion.D][proterty]) + " | " + GetValueConverter(model.RegionResults[DataModel.Wind.TypeRegion.D][proterty], converter, CommonPhrase.Valid1, false);
            if (unit != null)
            {
                WriteBindingText(ref textBlockCN, unit);
            }

            textBlockCN.Background = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#E7E7E7"));

            int txtBlockCNId = stackPanel.Children.Add(textBlockCN);

            //E
            TextBlock textBlockCN1 = CreateTextBlock();

            textBlockCN1.Text = GetInverseTextConverter(model.RegionResults[DataModel.Wind.TypeRegion.D][proterty]) + " | " + GetValueConverter(model.RegionResults[DataModel.Wind.TypeRegion.E][proterty], converter, CommonPhrase.Valid1, false);
            if (unit != null)
            {
                WriteBindingText(ref textBlockCN1, unit);
            }
            textBlockCN1.Background = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#E7E7E7"));

            int textBlockCN1Id = stackPanel.Children.Add(textBlockCN1);

            //B
            TextBlock textBlockCC = CreateTextBlock();

            textBlockCC.Text = GetTextConverter(model.RegionResults[DataModel.Wind.TypeRegion.B][proterty]) + " | " + GetValueConverter(model.RegionResults[DataModel.Wind.TypeRegion.B][proterty], converter, CommonPhrase.Valid1, false);

            if (unit != null)
            {
                WriteBindingText(ref textBlockCC, unit);
            }

            textBlockCC.Background = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#E7E7E7"));

            int txtBlockCCId = stackPanel.Children.Add(textBlockCC);

            //B1
            TextBlock textBlockCC1 = CreateTextBlock();

            textBlockCC1.Text = GetInverseTextConverter(model.RegionResults[DataModel.Wind.TypeRegion.B][proterty]) + " | " + GetValueConverter(model.RegionResults[DataModel.Wind.TypeRegion.B1][proterty], converter, CommonPhrase.Valid1, false);

            if (unit != null)
            {
                WriteBindingText(ref textBlockCC1, unit);
            }

            textBlockCC1.Background = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#E7E7E7"));

            int txtBlockCC1Id = stackPanel.Children.Add(textBlockCC1);

            int q = canvasPanel.Children.Add(stackPanel);

            // Same measure, arrange and canvas-growth rules as in AddLegendModel.
            stackPanel.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            stackPanel.Arrange(new Rect(stackPanel.DesiredSize));

            if (stackPanel.ActualHeight > canvasPanel.Height)
            {
                canvasPanel.Height = stackPanel.ActualHeight + StartY;
            }

            canvasPanel.Width = canvasPanel.Width + stackPanel.ActualWidth;
        }
    }
}
