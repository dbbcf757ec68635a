/*
 * Draws wind-zone diagrams for the walls of a building with an arched roof as WPF canvases, and
 * computes the wall pressure coefficients and loads kept in the WindLoad model. The two arc
 * drawing methods pass the wall width and shield height through EditcanvasInLoad by reference and
 * then use height / RefHeightShiel as the model-to-drawing scale. They build the roof circle from
 * the scaled rise and place zone strips, labels and dimension arrows inside 80-unit side margins
 * and 60-unit top and bottom margins. Three dispatchers choose a roof-specific drawing by
 * RoofType. The calculation methods share RegionResults, and each reads what the one before it
 * wrote: CalulateCpe10, then CalulateCpi10, then CalulateW10, then CalulateEvlatra.
 */
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Pelvilor.CalcController.Wind
{
    public partial class WindCalcWall : WindCalcBase
    {
        /// <summary>
        /// Draws the wall facing the wind, split into edge strips under an arched top. Zone widths
        /// come from the model in millimetres and are converted to drawing units with the same
        /// scale as the heights. The text on labels and dimensions shows model values, while
        /// positions and arrow lengths use drawing values.
        /// </summary>
        public Canvas GetZoneRotateModelArc(WindLoad model)
        {
            var canvas = new Canvas();

            double width = model.WideWallD;
            var height = model.RefHeightShiel;

            // Every later coordinate uses width and height as they are after this call, not the
            // raw model values.
            EditcanvasInLoad(ref width, ref height);
            // Converts the wall reference height with the same ratio that took RefHeightShiel to
            // height. It is capped so the vertical dimension never goes above the drawn wall.
            var heightWall = model.RefHeightWall * height / model.RefHeightShiel;
            heightWall = Math.Min(heightWall, height);

            // The zone reference length is the smaller of the wall length and twice the larger
            // reference height. For example, LengthWallB 30000 with heights 6000 and 8000 gives
            // min(30000, 16000) = 16000, so zoneA = 3200 and zoneB = 12800.
            var length = Math.Min(model.LengthWallB, 2 * Math.Max(model.RefHeightWall, model.RefHeightShiel));

            var zoneA = length / 5;
            var zoneB = 4 * length / 5;


            // Converts the zone length into drawing units with the width scale, with a floor of
            // 150 so the strips stay visible. The first strip is one fifth of it and the second is
            // four fifths. The second is cut back so the two strips together never pass the right
            // edge.
            var zoneLongWallA = width * length / model.WideWallD;
            zoneLongWallA = Math.Max(150, zoneLongWallA);
            var zoneLongWallB = zoneLongWallA / 5;
            var zoneLongWallC = 4 * zoneLongWallA / 5;
            if (zoneLongWallC + zoneLongWallB > width) zoneLongWallC = width - zoneLongWallB;


            // Scales the roof rise with height / RefHeightRidge. The radius is the circle through
            // both chord ends with that rise: (w² / (4h) + h) / 2. For example, width 400 and rise
            // 50 give (800 + 50) / 2 = 425.
            double arcHeight = model.HeightArc * height / model.RefHeightRidge;
            double arcRadius = (Math.Pow(width, 2) / (4 * arcHeight) + arcHeight) / 2;


            ////horní hřebenová oblouková křivka strany A
            var arcPoint0 = new System.Windows.Point(80, 60 + arcHeight);
            // The chord ends lie arcHeight below the top margin. Canvas y grows downward, so the
            // arc bulges up toward y = 60.
            var arcPoint1 = new System.Windows.Point(80 + width, 60 + arcHeight);
            var arcPointEnd0 = new System.Windows.Point(80, 60 + height);
            var arcPointEnd1 = new System.Windows.Point(80 + width, 60 + height);

            // Draws the roof outline first. The region paths below are then filled under the same
            // circle.
            DrawArcWithQuadraticBezier(default, arcRadius, arcPoint0, arcPoint1, ref canvas);

            //cards stěna podélná A
            DrawArcPath(ref canvas, arcRadius, arcPoint0, arcPoint1, arcPointEnd1, arcPointEnd0, Res.Layouts_Resource_Wind_TextOrientation_EastWest, 0);


            // Both side edges run from the chord level down to the wall foot. They are placed at
            // the two chord ends and sit on z-index 25, above the labels at 20.
            var leftBorder = new Line
            {
                StrokeThickness = 1,
                Stroke = new SolidColorBrush(Colors.Black),
                X1 = 0,
                X2 = 0,
                Y1 = arcHeight,
                Y2 = height
            };
            Canvas.SetZIndex(leftBorder, 25);
            Canvas.SetLeft(leftBorder, 80);
            Canvas.SetTop(leftBorder, 60);
            canvas.Children.Add(leftBorder);
            var rightBorder = new Line
            {
                StrokeThickness = 1,
                Stroke = new SolidColorBrush(Colors.Black),
                X1 = 0,
                X2 = 0,
                Y1 = arcHeight,
                Y2 = height,
            };
            Canvas.SetZIndex(rightBorder, 25);
            Canvas.SetLeft(rightBorder, 80 + width);
            Canvas.SetTop(rightBorder, 60);
            canvas.Children.Add(rightBorder);


            // Bottom-right corner of the first strip.
            Point iPartInnerStart = new Point(80 + zoneLongWallB, 60 + height);
            if (zoneLongWallB > width) iPartInnerStart.X = width;
            Point iPartStart = new Point(60 + width / 2, 60 + arcHeight);

            //handle delta
            var delta = (arcPoint1 - arcPoint0) * 0.5;
            // delta is half the chord, (width / 2, 0). ad is the distance from the chord midpoint
            // to the circle centre. vp turns out to be (0, 1), pointing down the canvas, so
            // midPointOnArc is the circle centre below the chord. Only its Y is used later. With R
            // = 425 and width 400, ad = 375, so the centre Y is 60 + 50 + 375 = 485.
            var ad = Math.Sqrt(arcRadius * arcRadius - delta.LengthSquared);
            var vp = new Vector(delta.Y, delta.X);
            vp.Normalize();
            var midPointOnArc = iPartStart + vp * ad;

            // Height of the arc above x = 80 + zoneLongWallB, measured from the circle centre.
            // With the numbers above and a strip width of 30, Y = 485 − √(425² − 170²) ≈ 95.5,
            // between the apex at 60 and the chord at 110.
            var arcPointEndAstart = new System.Windows.Point(80 + zoneLongWallB, midPointOnArc.Y - Math.Sqrt(arcRadius * arcRadius - Math.Pow(width / 2 - zoneLongWallB, 2)));

            //cards stěna podélná A
            DrawArcPath(ref canvas, arcRadius, arcPoint0, arcPointEndAstart, iPartInnerStart, arcPointEnd0, Res.Layouts_Resource_Wind_TextOrientation_NorthSouth, 10);



            TextBlock header;
            // Draws a path up to the full first-zone boundary only when neither strip reaches the
            // right edge. Because of the earlier cut-back, B + C < width only when C kept its full
            // four fifths. Otherwise the whole wall is drawn again.
            if (zoneLongWallB < width && (zoneLongWallB + zoneLongWallC) < width)
            {
                //cards stěna B

                Point iiPartStart = new Point(80 + zoneLongWallA, 60 + height);
                var arcPointEndBstart = new System.Windows.Point(80 + zoneLongWallA, midPointOnArc.Y - Math.Sqrt(arcRadius * arcRadius - Math.Pow(width / 2 - zoneLongWallA, 2)));
                //cards stěna příčná B
                DrawArcPath(ref canvas, arcRadius, arcPoint0, arcPointEndBstart, iiPartStart, arcPointEnd0, Res.Layouts_Resource_Wind_TextOrientation_NorthSouth, 5);
            }
            else
            {
                //cards stěna B
                DrawArcPath(ref canvas, arcRadius, arcPoint0, arcPoint1, arcPointEnd1, arcPointEnd0, Res.Layouts_Resource_Wind_TextOrientation_EastWest, 0);
            }
            // The first strip is labelled with the shield height. The other strips use the wall
            // height. Each label is centred in its strip horizontally and placed at about two
            // thirds of the wall height.
            header = TextBlockCreate($"{Res.Layouts_Resource_Wind_ReferenceHeights_ElevationOfWall}z = {model.RefHeightShiel}" + " mm");
            Panel.SetZIndex(header, 20);
            Canvas.SetLeft(header, 80 + (zoneLongWallB - header.ActualWidth) / 2);
            Canvas.SetTop(header, 60 + (height - header.ActualHeight) / 1.5);
            var z1 = canvas.Children.Add(header);

            // A label for the second strip is added only when the first strip leaves room for it.
            if (zoneLongWallB < width)
            {
                var headerWallB = TextBlockCreate($"{Res.Layouts_Resource_Wind_ReferenceHeights_ElevationOfWall}z = {model.RefHeightWall}" + " mm");
                Panel.SetZIndex(headerWallB, 20);
                Canvas.SetLeft(headerWallB, 80 + zoneLongWallB + (zoneLongWallC - headerWallB.ActualWidth) / 2);
                Canvas.SetTop(headerWallB, 60 + (height - headerWallB.ActualHeight) / 1.5);
                var z2 = canvas.Children.Add(headerWallB);
            }

            // The third label covers whatever lies between zoneLongWallA and the right edge, and
            // is added only when that gap exists.
            if (zoneLongWallB + zoneLongWallC < width)
            {
                var headerWallC = TextBlockCreate($"{Res.Layouts_Resource_Wind_ReferenceHeights_ElevationOfWall}z = {model.RefHeightWall}" + " mm");
                Panel.SetZIndex(headerWallC, 20);
                Canvas.SetLeft(headerWallC, 80 + zoneLongWallA + (width - zoneLongWallA - headerWallC.ActualWidth) / 2);
                Canvas.SetTop(headerWallC, 60 + (height - headerWallC.ActualHeight) / 1.5);
                var z3 = canvas.Children.Add(headerWallC);
            }

            DrawArr(65, height + 60, width, ref canvas);

            string headerTextreal = Res.Layouts_Resource_Wind_CurveWide + model.WideWallD + " mm";
            // The top dimension spans the drawn width but prints the model's WideWallD in mm.
            CreateTextBlockHorizontalDimArrow(headerTextreal, 80, 60 - 20, width, ref canvas);

            string headerByLeftHeight = Res.Layouts_Resource_Wind_ReferenceHeights_ElevationOfWall + $"z = {model.RefHeightWall} mm";
            // Vertical dimension 45 units to the right of the wall. It starts at the top of the
            // scaled wall height and runs down to the foot.
            CreateTextBlockVerticalDimArrow(headerByLeftHeight, 80 + width + 45, 60 + height - heightWall, heightWall, ref canvas, true);



            // The canvas size includes both margins on each axis.
            canvas.Width = (80 + width + 80);
            canvas.Height = (60 + height + 60);

            // Add the header text on top of the horizontal arrow's left head
            var headerTextLeft = $"e/5 = {zoneA}" + " mm";
            // The arrow length is the drawing-unit strip width. The text shows the model value
            // zoneA.
            CreateTextBlockHorizontalDimArrow(headerTextLeft, 80, 60 + height + 30, zoneLongWallB, ref canvas);
            if ((zoneLongWallB + zoneLongWallC) < width)
            {
                var headerTextRight = $"4e/5 = {zoneB}" + " mm";
                CreateTextBlockHorizontalDimArrow(headerTextRight, 80 + zoneLongWallB, 60 + height + 30, zoneLongWallC, ref canvas, true);
            }


            // Puts the wind marker at mid-height in the left margin.
            AddWind(50, 60 + (height / 2), ref canvas);



            return canvas;
        }


        /// <summary>
        /// Draws the cross wall with the same arched outline and borders as above, but as a single
        /// undivided region with one centred wall-height label and the width and height dimensions.
        /// </summary>
        public Canvas GetZoneRotateModelCrossArc(WindLoad model)
        {
            var canvas = new Canvas();
            double width = model.WideWallD;
            var height = model.RefHeightShiel;


            EditcanvasInLoad(ref width, ref height);
            var heightWall = model.RefHeightWall * height / model.RefHeightShiel;
            heightWall = Math.Min(heightWall, height);
            var length = Math.Min(model.LengthWallB, 2 * Math.Max(model.RefHeightWall, model.RefHeightShiel));

            var zoneLongWallA = width * length / model.WideWallD;
            zoneLongWallA = Math.Max(150, zoneLongWallA);

            double arcHeight = model.HeightArc * height / model.RefHeightRidge;
            double arcRadius = (Math.Pow(width, 2) / (4 * arcHeight) + arcHeight) / 2;

            ////horní hřebenová oblouková křivka strany A
            var arcPoint0 = new System.Windows.Point(80, 60 + arcHeight);
            var arcPoint1 = new System.Windows.Point(80 + width, 60 + arcHeight);
            var arcPointEnd0 = new System.Windows.Point(80, 60 + height);
            var arcPointEnd1 = new System.Windows.Point(80 + width, 60 + height);

            DrawArcWithQuadraticBezier(default, arcRadius, arcPoint0, arcPoint1, ref canvas);

            //cards stěna podélná A
            DrawArcPath(ref canvas, arcRadius, arcPoint0, arcPoint1, arcPointEnd1, arcPointEnd0, Res.Layouts_Resource_Wind_TextOrientation_NorthSouth, 0);


            var leftBorder = new Line
            {
                StrokeThickness = 1,
                Stroke = new SolidColorBrush(Colors.Black),
                X1 = 0,
                X2 = 0,
                Y1 = arcHeight,
                Y2 = height
            };
            Canvas.SetZIndex(leftBorder, 25);
            Canvas.SetLeft(leftBorder, 80);
            Canvas.SetTop(leftBorder, 60);
            canvas.Children.Add(leftBorder);
            var rightBorder = new Line
            {
                StrokeThickness = 1,
                Stroke = new SolidColorBrush(Colors.Black),
                X1 = 0,
                X2 = 0,
                Y1 = arcHeight,
                Y2 = height,
            };
            Canvas.SetZIndex(rightBorder, 25);
            Canvas.SetLeft(rightBorder, 80 + width);
            Canvas.SetTop(rightBorder, 60);
            canvas.Children.Add(rightBorder);


            var header = TextBlockCreate(Res.Layouts_Resource_Wind_ReferenceHeights_ElevationOfWall + $"z = {model.RefHeightWall}" + " mm");
            Panel.SetZIndex(header, 20);
            Canvas.SetLeft(header, 80 + (width - header.ActualWidth) / 2);
            Canvas.SetTop(header, 60 + (height - header.ActualHeight) / 1.5);
            var z = canvas.Children.Add(header);

            DrawArr(65, height + 60, width, ref canvas);

            string headerTextreal = Res.Layouts_Resource_Wind_CurveWide + model.WideWallD + " mm";
            CreateTextBlockHorizontalDimArrow(headerTextreal, 80, 60 - 20, width, ref canvas);

            string headerByLeftHeight = Res.Layouts_Resource_Wind_ReferenceHeights_ElevationOfWall + $"z = {model.RefHeightWall} mm";
            CreateTextBlockVerticalDimArrow(headerByLeftHeight, 80 + width + 45, 60 + height - heightWall, heightWall, ref canvas, true);

            canvas.Width = (80 + width + 80);
            canvas.Height = (60 + height + 60);

            return canvas;
        }

        /// <summary>
        /// Flat roofs with or without an attic go to the flat drawing, and arched roofs to the arc
        /// drawing. Every other roof type, including rack, falls through to GetRotateModelRack.
        /// </summary>
        public override Canvas GetRotateModel(WindLoad model, TypeModelLegend legend, bool disableLegend = false)
        {
            switch (model.RoofType)
            {
                case RadioButtonsRoofType.FlatRoof:
                case RadioButtonsRoofType.FlatRoofAtic:
                    return GetRotateModelFlat(model, legend, disableLegend);
                case RadioButtonsRoofType.ArchedRoof:
                    return GetRotateModelArc(model, legend, disableLegend);
                default:
                    return GetRotateModelRack(model, legend, disableLegend);
            }

        }
        /// <summary>
        /// Unlike GetRotateModel, rack roofs have their own case here, and any remaining type goes
        /// to the saddle drawing.
        /// </summary>
        public Canvas GetZoneRotateModel(WindLoad model)
        {
            switch (model.RoofType)
            {
                case RadioButtonsRoofType.FlatRoof:
                case RadioButtonsRoofType.FlatRoofAtic:
                    return GetZoneRotateModelFlat(model);
                case RadioButtonsRoofType.RackRoof:
                    return GetZoneRotateModelRack(model);
                case RadioButtonsRoofType.ArchedRoof:
                    return GetZoneRotateModelArc(model);
                default:
                    return GetZoneRotateModelSaddle(model);
            }
        }
        /// <summary>
        /// Uses the same mapping as GetZoneRotateModel, but for the cross-wall drawings.
        /// </summary>
        public Canvas GetZoneRotateModelCross(WindLoad model)
        {
            switch (model.RoofType)
            {
                case RadioButtonsRoofType.FlatRoof:
                case RadioButtonsRoofType.FlatRoofAtic:
                    return GetZoneRotateModelCrossFlat(model);
                case RadioButtonsRoofType.RackRoof:
                    return GetZoneRotateModelCrossRack(model);
                case RadioButtonsRoofType.ArchedRoof:
                    return GetZoneRotateModelCrossArc(model);
                default:
                    return GetZoneRotateModelCrossSaddle(model);
            }
        }

        /// <summary>
        /// Looks up the external coefficient for table regions A to E at two ratios. A, B and C go
        /// to the longitudinal-wall keys, and D and E go to the cross-wall keys. Each region gets
        /// one single-letter and one double-letter result.
        /// </summary>
        public override void CalulateCpe10(ref WindLoad model)
        {
            WindLoadTableCoefficientsOfExternalPpressureForVerticalWallsOfRectangularBuilding forVerticalWalls = new WindLoadTableCoefficientsOfExternalPpressureForVerticalWallsOfRectangularBuilding();
            // The single-letter keys use shield height over wall length, and the double-letter
            // keys use wall height over wall width. For example, 8000 / 16000 gives xAxis = 0.5.
            var xAxis = model.RefHeightShiel / model.LengthWallB;
            var yAxis = model.RefHeightWall / model.WideWallD;

            // Each block updates or inserts. An existing result keeps its other fields and only
            // Cpe10 is replaced, while a missing key gets a new WLTRegionResult.
            if (model.RegionResults.ContainsKey(TypeRegion.A_50_WallButLongitudial)) model.RegionResults[TypeRegion.A_50_WallButLongitudial].Cpe10 = forVerticalWalls.Data.Regions[TypeRegion.A].Cpe10.GetVallue(xAxis);
            else model.RegionResults.Add(TypeRegion.A_50_WallButLongitudial, new WLTRegionResult() { Cpe10 = forVerticalWalls.Data.Regions[TypeRegion.A].Cpe10.GetVallue(xAxis) });

            if (model.RegionResults.ContainsKey(TypeRegion.AA_55_WallButLongitudial)) model.RegionResults[TypeRegion.AA_55_WallButLongitudial].Cpe10 = forVerticalWalls.Data.Regions[TypeRegion.A].Cpe10.GetVallue(yAxis);
            else model.RegionResults.Add(TypeRegion.AA_55_WallButLongitudial, new WLTRegionResult() { Cpe10 = forVerticalWalls.Data.Regions[TypeRegion.A].Cpe10.GetVallue(yAxis) });

            if (model.RegionResults.ContainsKey(TypeRegion.B_51_WallButLongitudial)) model.RegionResults[TypeRegion.B_51_WallButLongitudial].Cpe10 = forVerticalWalls.Data.Regions[TypeRegion.B].Cpe10.GetVallue(xAxis);
            else model.RegionResults.Add(TypeRegion.B_51_WallButLongitudial, new WLTRegionResult() { Cpe10 = forVerticalWalls.Data.Regions[TypeRegion.B].Cpe10.GetVallue(xAxis) });

            if (model.RegionResults.ContainsKey(TypeRegion.BB_56_WallButLongitudial)) model.RegionResults[TypeRegion.BB_56_WallButLongitudial].Cpe10 = forVerticalWalls.Data.Regions[TypeRegion.B].Cpe10.GetVallue(yAxis);
            else model.RegionResults.Add(TypeRegion.BB_56_WallButLongitudial, new WLTRegionResult() { Cpe10 = forVerticalWalls.Data.Regions[TypeRegion.B].Cpe10.GetVallue(yAxis) });

            if (model.RegionResults.ContainsKey(TypeRegion.C_52_WallButLongitudial)) model.RegionResults[TypeRegion.C_52_WallButLongitudial].Cpe10 = forVerticalWalls.Data.Regions[TypeRegion.C].Cpe10.GetVallue(xAxis);
            else model.RegionResults.Add(TypeRegion.C_52_WallButLongitudial, new WLTRegionResult() { Cpe10 = forVerticalWalls.Data.Regions[TypeRegion.C].Cpe10.GetVallue(xAxis) });

            if (model.RegionResults.ContainsKey(TypeRegion.CC_57_WallButLongitudial)) model.RegionResults[TypeRegion.CC_57_WallButLongitudial].Cpe10 = forVerticalWalls.Data.Regions[TypeRegion.C].Cpe10.GetVallue(yAxis);
            else model.RegionResults.Add(TypeRegion.CC_57_WallButLongitudial, new WLTRegionResult() { Cpe10 = forVerticalWalls.Data.Regions[TypeRegion.C].Cpe10.GetVallue(yAxis) });



            if (model.RegionResults.ContainsKey(TypeRegion.D_53_WallButCross)) model.RegionResults[TypeRegion.D_53_WallButCross].Cpe10 = forVerticalWalls.Data.Regions[TypeRegion.D].Cpe10.GetVallue(xAxis);
            else model.RegionResults.Add(TypeRegion.D_53_WallButCross, new WLTRegionResult() { Cpe10 = forVerticalWalls.Data.Regions[TypeRegion.D].Cpe10.GetVallue(xAxis) });

            if (model.RegionResults.ContainsKey(TypeRegion.DD_58_WallButCross)) model.RegionResults[TypeRegion.DD_58_WallButCross].Cpe10 = forVerticalWalls.Data.Regions[TypeRegion.D].Cpe10.GetVallue(yAxis);
            else model.RegionResults.Add(TypeRegion.DD_58_WallButCross, new WLTRegionResult() { Cpe10 = forVerticalWalls.Data.Regions[TypeRegion.D].Cpe10.GetVallue(yAxis) });

            if (model.RegionResults.ContainsKey(TypeRegion.E_54_WallButCross)) model.RegionResults[TypeRegion.E_54_WallButCross].Cpe10 = forVerticalWalls.Data.Regions[TypeRegion.E].Cpe10.GetVallue(xAxis);
            else model.RegionResults.Add(TypeRegion.E_54_WallButCross, new WLTRegionResult() { Cpe10 = forVerticalWalls.Data.Regions[TypeRegion.E].Cpe10.GetVallue(xAxis) });

            if (model.RegionResults.ContainsKey(TypeRegion.EE_59_WallButCross)) model.RegionResults[TypeRegion.EE_59_WallButCross].Cpe10 = forVerticalWalls.Data.Regions[TypeRegion.E].Cpe10.GetVallue(yAxis);
            else model.RegionResults.Add(TypeRegion.EE_59_WallButCross, new WLTRegionResult() { Cpe10 = forVerticalWalls.Data.Regions[TypeRegion.E].Cpe10.GetVallue(yAxis) });
        }

        /// <summary>
        /// Takes the internal coefficient from the sign of Cpe10. Zero gives 0, any positive value
        /// gives CpiWallInternalPressure, and any negative value gives CpiWallInternalSuction.
        /// </summary>
        public override void CalulateCpi10(ref WindLoad model)
        {
            WindLoadTableCoefficientOfExternalPressureForFlatRoofs Cpi10s = new WindLoadTableCoefficientOfExternalPressureForFlatRoofs();

            // The indexer expects every region in wallRegions to be in RegionResults already.
            // CalulateCpe10 adds the ten keys it handles.
            foreach (var typeZone in wallRegions)
            {
                var zone = model.RegionResults[typeZone];
                if (zone.Cpe10 == 0)
                {
                    zone.Cpi10 = 0;
                }
                else if (zone.Cpe10 >= 0)
                {
                    zone.Cpi10 = model.CpiWallInternalPressure;
                }
                else
                {
                    zone.Cpi10 = model.CpiWallInternalSuction;
                }
                // The total is a plain sum. For example, Cpe10 = −0.8 and Cpi10 = 0.2 give Cp10 =
                // −0.6.
                zone.Cp10 = zone.Cpi10 + zone.Cpe10;
            }
        }

        /// <summary>
        /// Must run after CalulateCpi10, because it reads the Cp10 set there.
        /// </summary>
        public override void CalulateW10(ref WindLoad model)
        {
            foreach (var typeZone in wallRegions)
            {
                var region = model.RegionResults[typeZone];
                // Uses the larger of the wall and shield peak pressures. For example, 0.6 and 0.7
                // with Cp10 = −0.6 give W10 = −0.42.
                region.W10 = Math.Max(model.MaximumDynamicPressureWall, model.MaximumDynamicPressureShield) * region.Cp10;
            }
        }

        /// <summary>
        /// Rebuilds the zone lists along the longitudinal and cross walls from the W10 values.
        /// </summary>
        public override void CalulateEvlatra(ref WindLoad model)
        {
            // The old lists are emptied before they are replaced, so any caller still holding them
            // also sees them empty.
            model.Evlatra.LongitudinalWallWind?.Clear();
            model.Evlatra.LongitudinalWallWind = new List<EvlatraZoneResult>();
            model.Evlatra.CrossWallWind?.Clear();
            model.Evlatra.CrossWallWind = new List<EvlatraZoneResult>();

            double length = model.LengthWallB;
            double height = model.RefHeightShiel;
            double heightWall = Math.Min(model.RefHeightWall * height / model.RefHeightShiel, height);
            // Here the zone reference uses the wall width, capped at twice the larger reference
            // height, and is split one fifth and four fifths.
            double wide = Math.Min(model.WideWallD, 2 * Math.Max(model.RefHeightWall, model.RefHeightShiel));
            var zoneA = wide / 5;
            var zoneB = 4 * wide / 5;

            // Every longitudinal zone takes its pressure from region EE_59 and its suction from
            // its own region.
            model.Evlatra.LongitudinalWallWind.Add(new EvlatraZoneResult()
            {
                Zone = ZoneTypes.To,
                Region = TypeRegion.A_50_WallButLongitudial,
                Length = zoneA,
                Pressure = model.RegionResults[TypeRegion.EE_59_WallButCross].W10,
                Sucction = model.RegionResults[TypeRegion.A_50_WallButLongitudial].W10,
            });

            // When the reference is longer than the wall, the second zone takes the rest of the
            // wall after the first fifth. Otherwise it is the full four fifths.
            model.Evlatra.LongitudinalWallWind.Add(new EvlatraZoneResult()
            {
                Zone = ZoneTypes.To,
                Region = TypeRegion.B_51_WallButLongitudial,
                Length = wide > length ? length - zoneA : zoneB,
                Pressure = model.RegionResults[TypeRegion.EE_59_WallButCross].W10,
                Sucction = model.RegionResults[TypeRegion.B_51_WallButLongitudial].W10,
            });

            //jen if (b > a)
            if (wide < length)
            {
                // The third zone takes the remaining length. For example, length 30000 and wide
                // 12000 give zones of 2400, 9600 and 18000, which add up to 30000. When wide
                // equals length, no third zone is added.
                model.Evlatra.LongitudinalWallWind.Add(new EvlatraZoneResult()
                {
                    Zone = ZoneTypes.To,
                    Region = TypeRegion.C_52_WallButLongitudial,
                    Length = length - wide,
                    Pressure = model.RegionResults[TypeRegion.EE_59_WallButCross].W10,
                    Sucction = model.RegionResults[TypeRegion.C_52_WallButLongitudial].W10,
                });
            }

            // The cross wall gets one zone as long as the wall, with suction from region E_54.
            model.Evlatra.CrossWallWind.Add(new EvlatraZoneResult()
            {
                Zone = ZoneTypes.Ss,
                Region = TypeRegion.D_53_WallButCross,
                Length = length,
                Pressure = model.RegionResults[TypeRegion.EE_59_WallButCross].W10,
                Sucction = model.RegionResults[TypeRegion.E_54_WallButCross].W10,
            });


        }


    }
}
