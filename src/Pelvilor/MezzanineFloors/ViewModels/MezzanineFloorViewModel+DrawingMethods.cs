/*
 * Builds the 2D drawings for a mezzanine floor in a Scene2D. The cross-section shows two beam
 * pairs joined by rods, with either strut holders or nuts. The floor-beam view shows the beam
 * between its two end connections, with point-load and distributed-load arrows. Another view shows
 * the load-selection scene, and the connection detail shows the beam cropped with optional notch
 * cut-outs. DrawConnection and DrawArrow are shared by these views. Girder sizes come from
 * ProfileGirderBeam.Values by fixed index, and beam sizes come from profile characteristics looked
 * up with CountryCode. Some dimensions are bound two-way to FloorBeamCentres, FloorBeamLength or
 * Gap, so they tie the drawing to those properties.
 */
using CI;
using Pelvilor.Common;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.MezzanineFloors.LoadForces;
using Pelvilor.Resources.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Pelvilor.MezzanineFloors.ViewModels
{
    partial class MezzanineFloorViewModel
    {

        /// <summary>
        /// Draws two pairs of beam profiles under a band of height WasherOuterDiameter, starting at
        /// (X, Y). The rods, nuts or strut holders between the beams are added before the profiles
        /// themselves, and three centre-to-centre dimensions follow last.
        /// </summary>
        private void DrawCrossSection(double X, double Y, Scene2D scene)
        {
            const int numberOfBeams = 2;
            const double distWidth = WasherOuterDiameter;
            const double strutWidth = StrutHolderDiameter;
            double thickness = DefaultSs;
            double boltDiameter = BoltDiameter;
            // The drawing always uses this fixed spacing. The FloorBeamCentres value bound to the
            // dimensions below does not move any geometry.
            const double distBetweenBeamCentres = 0.63;

            // Takes the name of the profile equal to or next above the default name, so datRow is
            // a real profile name that GetProfileChars and DrawProfileCross can resolve.
            string datRow = ProfilesM.GetInstance(CountryCode).GetEqualOrClosestUp(DefaultBeamProfileNameString).Name;
            ProfileChars beamProfileChars = datRow.GetProfileChars(CountryCode);
            double dBeam = beamProfileChars[ProfileChar.b];

            double profileBeamCutLength = distBetweenBeamCentres;
            double nx = 2.0 / 3.0;
            double nutXDist = 0.0;
            // Nuts are drawn when a stability restriction is set or there are no struts. A
            // changeable lateral buckling length always switches to the strut-holder variant.
            bool asbhcs = BeamStabRest != StabilityRestriction.None || NumberOfStruts == 0;
            if (CanChangeLateralBucklingLength)
            {
                asbhcs = false;
            }
            // The strut-holder variant has zero extra thickness, a thicker 22 mm rod centred at
            // half the beam depth, and rod ends pulled in by 10 mm so they do not overlap the
            // holders.
            if (!asbhcs)
            {
                thickness = 0.00;
                boltDiameter = 0.022;
                nx = 0.5;
                nutXDist = 0.01;
            }

            double singleBeamLength = dBeam;
            // Total band width is one beam width, three centre gaps and a strut offset on each
            // side. For a beam width of 0.1 this gives 0.1 + 3 × 0.63 + 2 × 0.1 = 2.19.
            double W = singleBeamLength + (2 * numberOfBeams - 1) * distBetweenBeamCentres + 2 * strutWidth;
            double uBeam = beamProfileChars[ProfileChar.ym];
            // ElementAtOrDefault yields 0 when the profile has fewer values than this index, so
            // nuts and holders then sit right at the rod ends.
            double distHAsbHcs = beamProfileChars.Values.ElementAtOrDefault((int)ProfileChar.FBeamToAsbHcsDist);
            // The rod spans one beam pair plus the thickness on both sides. For example, 0.1 +
            // 0.63 + 2 × 0.05 = 0.83 in the nut variant.
            double asbhcsLength = singleBeamLength + distBetweenBeamCentres + 2 * thickness;
            // Rod height below the band: two thirds of the ym value in the nut variant, half of it
            // in the strut-holder variant.
            double nutY = uBeam * nx;

            scene.AddRectangle(new Rect(new Point(X, Y), new Size(W, distWidth)), new Pen(Brushes.Transparent, 0), Brushes.WhiteSmoke);
            scene.AddLine(new Point(X, Y), new Point(X + W, Y), Scene2D.DefaultPen);
            scene.AddLine(new Point(X, Y + distWidth), new Point(X + W, Y + distWidth), Scene2D.DefaultPen);

            // Starts one thickness left of the first beam so the rod overhangs it. Each pass then
            // moves 2 × 0.63 to the next pair.
            double StartX = X + strutWidth - thickness;
            for (int i = 0; i < numberOfBeams; i++)
            {
                if (!asbhcs)
                {
                    DrawStrutHolder(scene, StartX + thickness + distHAsbHcs, Y + distWidth + nutY, NutOrientation.Right, MainColor);
                    DrawStrutHolder(scene, StartX + asbhcsLength - thickness, Y + distWidth + nutY, NutOrientation.Left, MainColor);

                    scene.AddText("ASB/HCS", new Point(StartX + asbhcsLength / 2, Y + distWidth + nutY + boltDiameter), 12, Brushes.Black);
                }
                DrawRod(scene, StartX + nutXDist, Y + distWidth + nutY, asbhcsLength - 2 * nutXDist, boltDiameter, asbhcs ? Brushes.WhiteSmoke : MainColor, asbhcs);

                // Four nuts per pair: an inner one at each beam and an outer one at each rod end,
                // all offset by the profile distance read above.
                if (asbhcs)
                {
                    DrawNutSide(scene, StartX + thickness + distHAsbHcs, Y + distWidth + nutY, NutOrientation.Right, Brushes.WhiteSmoke);
                    DrawNutSide(scene, StartX + asbhcsLength - thickness, Y + distWidth + nutY, NutOrientation.Left, Brushes.WhiteSmoke);

                    DrawNutSide(scene, StartX + thickness, Y + distWidth + nutY, NutOrientation.Left, Brushes.WhiteSmoke);
                    DrawNutSide(scene, StartX + asbhcsLength - thickness - distHAsbHcs, Y + distWidth + nutY, NutOrientation.Right, Brushes.WhiteSmoke);
                }

                StartX += 2 * distBetweenBeamCentres;
            }

            // After the loop StartX has moved 4 × 0.63; taking back 3 × 0.63 leaves it one centre
            // gap right of the first pair's start. The middle rod then runs from the inner beam of
            // the first pair to the first beam of the second pair.
            StartX -= 3 * distBetweenBeamCentres;
            if (!asbhcs)
            {
                DrawStrutHolder(scene, StartX + singleBeamLength + thickness + distHAsbHcs, Y + distWidth + nutY, NutOrientation.Right, MainColor);
                DrawStrutHolder(scene, StartX + distBetweenBeamCentres - thickness, Y + distWidth + nutY, NutOrientation.Left, MainColor);
                scene.AddText("ASB/HCS", new Point(StartX + asbhcsLength / 2, Y + distWidth + nutY + boltDiameter), 12, Brushes.Black);
                // Length is the centre gap minus one beam width and the pulled-in ends. For a beam
                // width of 0.1 this is 0.63 − 0.1 − 0.02 = 0.51.
                DrawRod(scene, StartX + singleBeamLength + thickness + nutXDist, Y + distWidth + nutY, distBetweenBeamCentres - singleBeamLength - 2 * thickness - 2 * nutXDist, boltDiameter, asbhcs ? Brushes.WhiteSmoke : MainColor, asbhcs);
            }

            // Each pair gets a right-facing profile at its start and a left-facing one one gap
            // plus one beam width further on.
            StartX = X + strutWidth;
            for (int i = 0; i < numberOfBeams; i++)
            {
                DrawProfileCross(scene, StartX, Y + distWidth, datRow, ProfileOrientation.Right, Brushes.WhiteSmoke);
                DrawProfileCross(scene, StartX + distBetweenBeamCentres + singleBeamLength, Y + distWidth, datRow, ProfileOrientation.Left, Brushes.WhiteSmoke);
                StartX += 2 * distBetweenBeamCentres;
            }


            StartX = X + strutWidth + singleBeamLength / 2;
            // With two pairs there are three gaps, so three dimensions, starting at the centre of
            // the first beam.
            for (int i = 0; i < numberOfBeams * 2 - 1; i++)
            {
                // Every one of the three dimensions binds to the same FloorBeamCentres property,
                // so editing any of them sets that single value.
                var dimB = new ValidationBinding(nameof(FloorBeamCentres)) { Source = this, Mode = BindingMode.TwoWay, Converter = UnitConverters.GLConverter };
                scene.AddDimension(new Point(StartX, Y + distWidth + uBeam), new Point(StartX + distBetweenBeamCentres, Y + distWidth + uBeam), 20, false, DimTextPosition.Middle,
                    dimB, null, FontSizeWhole, Scene2D.DefaultPen, MainColor, null, DimEndings.Point);

                StartX += distBetweenBeamCentres;
            }
        }


        /// <summary>
        /// Draws the whole floor beam in front view between a left and a right girder connection.
        /// Above it go the point-load arrows, then the distributed-load arrows, then a length
        /// dimension bound to FloorBeamLength.
        /// </summary>
        private void DrawWholeFloorBeam(double X, double Y, Scene2D scene)
        {
            // Girder values by index: 0 is used as the depth for labels and the dimension, 1 as
            // the width, 3 as a thickness.
            double d = ProfileGirderBeam.Values[0];
            double b = ProfileGirderBeam.Values[1];
            double u = ProfileGirderBeam.Values[4];
            double t = ProfileGirderBeam.Values[3];
            // Without a notch the beam starts one gap past the girder and loses the girder width
            // and both gaps. For FloorBeamLength 4, girder width 0.1 and Gap 0.01 this gives start
            // X + 0.11 and length 3.88.
            double startX = X + b + Gap;
            double beamLength = FloorBeamLength - b - 2 * Gap;
            // With a notch the beam reaches into the girder, starting at half the girder width
            // plus half its thickness plus 10 mm.
            if (Notch)
            {
                startX = X + b / 2 + ProfileGirderBeam.Values[3] / 2 + 0.01;
                beamLength = FloorBeamLength - t - StrutHolderThickness;
            }

            DrawProfileFrontBack(scene, startX, Y, beamLength, ProfileBeamName, ProfileOrientation.Right, ProfileView.Front, Brushes.WhiteSmoke, false, null, null);

            DrawConnection(scene, X, Y, 0, ConnectionOrientation.LeftEndOfBeam, false, true, Scene2D.DefaultPen, MainColor, Brushes.LightGray);
            // Right connection sits one girder width past the beam length and has no button
            // circle.
            DrawConnection(scene, X + b + FloorBeamLength, Y, 0, ConnectionOrientation.RightEndOfBeam, false, showButton: false, Scene2D.DefaultPen, MainColor, Brushes.LightGray);

            scene.AddText("1", new Point(X + b, Y + d), 18, Brushes.Black, new SolidColorBrush(Color.FromArgb(0, 250, 250, 250)), null, Alignment.MiddleLeft, true);
            scene.AddText("2", new Point(X + FloorBeamLength, Y + d), 18, Brushes.Black, new SolidColorBrush(Color.FromArgb(0, 250, 250, 250)), null, Alignment.MiddleRight, true);

            double repWidth = 0.5;
            double distAboveFloorBeam = MinDistBetweenBeams;
            double widthOfLoads = StrutHolderDiameter;
            // Point-load arrows start 0.5 above the beam and are 0.5 long, so their tips end at Y.
            double beamTop = Y - repWidth;
            double left = X + b / 2;
            double loadArrowX = left;

            // Loads are grouped by Index, so each group becomes one position along the beam.
            IEnumerable<IGrouping<int, LoadForce>> loadForceRows = LoadForces.GroupBy(c => c.Index);
            if (LoadForcesEnabled)
            {
                int loadCount = LoadForces.Count;
            }

            double myOffsetX = repWidth / 10;
            // Transparent pen and fill: this rectangle is an invisible scene item just left of the
            // load start, 0.1 high from the arrow tops.
            scene.AddRectangle(new Rect(new Point(loadArrowX - myOffsetX - widthOfLoads, beamTop), new Point(loadArrowX - myOffsetX, beamTop + widthOfLoads)), Scene2D.TransparentPen, Brushes.Transparent);

            int loadId = 0;
            if (LoadForcesEnabled)
            {
                foreach (var loadForceRow in loadForceRows.ToList())
                {
                    foreach (LoadForce lfc in loadForceRow)
                    {
                        loadId++;
                        // Positions accumulate from the girder centre line, so each
                        // DistanceToPrevious is relative to the last force handled.
                        loadArrowX += lfc.DistanceToPrevious;
                        if (!(lfc.Value.IsEqual(0.0) && lfc.Value2.IsEqual(0.0)))
                        {
                            DrawArrow(loadArrowX, beamTop, scene, repWidth, widthOfLoads, null, SceneItemRenderSpecification.OnlyForView);
                            string text = Resources.Properties.Resources.ForceShort + loadId.ToString();
                            string tag = "PF" + loadId.ToString();
                            scene.AddText(text, new Point(loadArrowX - myOffsetX, beamTop), 12, Brushes.Black, new SolidColorBrush(Color.FromArgb(0, 250, 250, 250)), null, Alignment.BottomRight, true, tag, SceneItemRenderSpecification.OnlyForView);
                            // Only the first force in a group with any non-zero value gets an
                            // arrow and a label. The remaining forces in that group add neither
                            // distance nor number.
                            break;
                        }
                    }
                }
            }

            // Distributed loads measure from the girder centre line again, independent of the
            // point-load positions.
            loadArrowX = left;
            if (LoadForcesEnabled)
            {
                if (this.DistributedForces is not null && DistributedForces.Any())
                {
                    loadArrowX = left;
                    for (int i = 0; i < DistributedForces.Count; i++)
                    {
                        // Dx1 is the offset before this span and Dx2 the span length, both taken
                        // after the end of the previous span.
                        loadArrowX += DistributedForces[i].Dx1;

                        // A span with all three values zero draws nothing but still advances by
                        // its length, so later spans keep their positions.
                        if (DistributedForces[i].ValuePermanent.IsEqual(0.0) && DistributedForces[i].ValueSupplementary.IsEqual(0.0) && DistributedForces[i].ValueImposed.IsEqual(0.0))
                        {
                            if (i < DistributedForces.Count - 1)
                            {
                                loadArrowX += DistributedForces[i].Dx2;
                            }

                            continue;
                        }

                        // Labels use the list position plus one, so skipped zero spans leave gaps
                        // in the numbering.
                        scene.AddText(Resources.Properties.Resources.DistributedShort + (i + 1).ToString(), new Point(loadArrowX + DistributedForces[i].Dx2 / 2, Y - distAboveFloorBeam), 12, Brushes.Black, Brushes.Transparent, null, Alignment.TopCenter, isSelectable: false, null, SceneItemRenderSpecification.OnlyForView);
                        DrawArrow(loadArrowX, Y - distAboveFloorBeam, scene, distAboveFloorBeam, widthOfLoads, null, SceneItemRenderSpecification.OnlyForView);

                        // A middle arrow appears only for spans longer than a tenth of the beam.
                        // For a 4 m beam, a span must exceed 0.4.
                        if (DistributedForces[i].Dx2 > FloorBeamLength / 10)
                        {
                            DrawArrow(loadArrowX + DistributedForces[i].Dx2 / 2, Y - distAboveFloorBeam, scene, distAboveFloorBeam, widthOfLoads, null, SceneItemRenderSpecification.OnlyForView);
                        }

                        DrawArrow(loadArrowX + DistributedForces[i].Dx2, Y - distAboveFloorBeam, scene, distAboveFloorBeam, widthOfLoads, null, SceneItemRenderSpecification.OnlyForView);

                        var pen = new Pen(Brushes.Black, Scene2D.DefaultPen.Thickness * 2);
                        scene.AddLine(new Point(loadArrowX, Y - distAboveFloorBeam), new Point(loadArrowX + DistributedForces[i].Dx2, Y - distAboveFloorBeam), pen, null, SceneItemRenderSpecification.OnlyForView);

                        // The last span's length is not added because no span follows it.
                        if (i < DistributedForces.Count - 1)
                        {
                            loadArrowX += DistributedForces[i].Dx2;
                        }
                    }
                }
            }


            // Two-way bound to FloorBeamLength through the length converter, drawn from the girder
            // centre line at the beam depth.
            var dimA = new ValidationBinding(nameof(FloorBeamLength)) { Source = this, Mode = BindingMode.TwoWay, Converter = UnitConverters.GLConverter };
            scene.AddDimension(new Point(left, Y + d), new Point(left + FloorBeamLength, Y + d), DimensionDistanceBottom2, false, DimTextPosition.Middle,
                dimA, null, FontSizeWhole, Scene2D.DefaultPen, MainColor, null, DimEndings.Point);
        }

        /// <summary>
        /// Builds the load-selection view. With loads disabled it returns after adding only a
        /// transparent unit line, shown only in the view.
        /// </summary>
        private void DrawLoadSelection(double X, double Y, Scene2D scene)
        {
            if (!LoadForcesEnabled)
            {
                scene.AddLine(new Point(), new Point(1, 0), new Pen(Brushes.Transparent, 0), null, SceneItemRenderSpecification.OnlyForView);
                return;
            }
            // Only the constructor call is used. The created object is discarded and receives the
            // scene to draw into.
            _ = new MemberPiontLoadScene2D(scene, X, Y, FloorBeamLength, LoadForces, this.DistributedForces, 2);
        }

        /// <summary>
        /// Returns a new list with every point shifted by Vec, leaving the input list as it was. An
        /// empty list yields an empty list.
        /// </summary>
        private IList<Point> MovePolygon(IList<Point> Polygon, Vector Vec)
        {
            List<Point> newPol = new();
            for (int i = 0; i < Polygon.Count; i++)
            {
                newPol.Add(Polygon[i] + Vec);
            }

            return newPol;
        }

        /// <summary>
        /// Draws a line from (X, Y) to (X, Y + Length) with an arrow head at the second point, in a
        /// pen twice the default thickness.
        /// </summary>
        private void DrawArrow(double X, double Y, Scene2D scene, double Length, double Width, object Tag = null, SceneItemRenderSpecification RenderSpec = default)
        {
            Point arrowEnd = new Point(X, Y + Length);
            Pen pen = new Pen(Brushes.Black, Scene2D.DefaultPen.Thickness * 2);
            scene.AddLine(new Point(X, Y), arrowEnd, pen, Tag, RenderSpec);

            // Head strokes go back Width in y and half Width to each side. With Width 0.1 they end
            // at (X ± 0.05, Y + Length − 0.1).
            Vector vecL = new Vector(Width / 2, -Width);
            scene.AddLine(arrowEnd, arrowEnd + vecL, pen, Tag, RenderSpec);
            Vector vecR = new Vector(-Width / 2, -Width);
            scene.AddLine(arrowEnd, arrowEnd + vecR, pen, Tag, RenderSpec);
        }

        /// <summary>
        /// Draws a close-up of the left connection: a 0.3 piece of the beam, the girder connection
        /// with its dimensions, and both profile names as labels.
        /// </summary>
        private void DrawConnectionDetail(double X, double Y, Scene2D scene)
        {
            var profileGirderBeamMutable = ProfileGirderBeam;
            double dG = profileGirderBeamMutable.Values[1];
            double nG = profileGirderBeamMutable.Values[0];

            // Only this length of the beam is shown in the detail.
            const double repW = MinDistBetweenBeams;
            double startX = X + dG + Gap;

            Rect? rectFlange = null, rectWeb = null;
            if (Notch && ProfileBeamName is not null)
            {
                _ = profileGirderBeamMutable.Values[1];
                double u = profileGirderBeamMutable.Values[4];
                _ = profileGirderBeamMutable.Values[3];
                var profileBeam = ProfileBeamName.GetProfileChars(CountryCode);
                double egb = profileBeam[ProfileChar.ym];
                double topFlangeHeight = FloorBeamToGirderHelper.GetTopFlangeHeight(profileBeam);

                // With a notch the beam is drawn from 2 mm short of the girder edge minus the 35
                // mm bolt edge distance. The flange cut-out then covers from there to where an
                // unnotched beam would start.
                startX = X + (dG - BoltShiftWithNotchX) - BoltToBeamEdgeDist;
                // Cut-out width is Gap + 37 mm. For example, Gap 0.01 gives 0.047.
                double rectFlangeWidth = (X + dG + Gap - startX);
                // Cut-out height is at least the beam's top flange and at least 5 mm more than
                // girder value 4.
                double rectFlangeHeight = Math.Max((u + 0.005), topFlangeHeight);
                rectFlange = new(new Size(rectFlangeWidth, rectFlangeHeight));

                double outLine = (nG - u);
                // A web cut-out is needed only when girder depth minus value 4 is less than the
                // beam's ym. It is kept at or above the beam's flange line and reaches down to ym.
                if (outLine < egb)
                {
                    var yOfWebOutline = nG - u - 0.005;
                    var distToProfileFlange = egb - topFlangeHeight;
                    yOfWebOutline = Math.Min(yOfWebOutline, distToProfileFlange);
                    rectWeb = new Rect(new Point(0, yOfWebOutline), new Size { Width = rectFlangeWidth, Height = (egb - yOfWebOutline) });
                }
            }

            // Flange and web cut-outs stay null when there is no notch or no beam profile name.
            DrawProfileFrontBack(scene, startX, Y, repW, ProfileBeamName, ProfileOrientation.Right, ProfileView.Front, Brushes.WhiteSmoke, true, rectFlange, rectWeb);

            DrawConnection(scene, X, Y, repW, ConnectionOrientation.LeftEndOfBeam, true, false, Scene2D.DefaultPen, MainColor, Brushes.LightGray);

            scene.AddText(ProfileGirderBeamName, new Point(X + dG / 2, Y + nG + 0.01), 12, Brushes.Black);
            scene.AddText(ProfileBeamName, new Point(X + dG + Gap + repW, Y - 0.01), 12, Brushes.Black, Brushes.Transparent, null, Alignment.TopRight);
        }

        /// <summary>
        /// Draws the girder and, when a beam profile exists, the connection plate, optional second
        /// plate and bolt nuts. Mirrored by orientation, with left-end dimensions and an optional
        /// circle marker.
        /// </summary>
        private void DrawConnection(Scene2D scene, double X, double Y, double BeamCroppedLength, ConnectionOrientation orientation, bool WithDimensions, bool showButton, Pen pen, Brush mainBrush, Brush nutsBrush)
        {
            var profileGMutable = ProfileGirderBeam;
            double hBeam = profileGMutable.Values[0];
            double uG = profileGMutable.Values[1];
            double tG = profileGMutable.Values[3];
            var pfcBeam = ProfileBeamName?.GetProfileChars(CountryCode);

            // Without a beam profile there is no connection plate to size, so only the girder is
            // drawn.
            if (pfcBeam is null)
            {
                DrawIPE(scene, X, Y, orientation, pen, mainBrush);
                return;
            }

            double wCp = GetConnPlateHeight(pfcBeam);
            var distBetweenNuts = GetConnPlateDistBetweenNuts(pfcBeam);
            // Edge distance of the nuts from the plate ends. A 0.2 plate with nuts 0.12 apart
            // gives 0.04 at each end.
            double oCp = (wCp - distBetweenNuts) / 2;
            double innerDistToNuts = GetInnerDistToNuts(pfcBeam);
            double d = pfcBeam[ProfileChar.ym];

            // Centres the plate vertically on the beam's ym. With ym 0.3 and plate 0.2 it starts
            // 0.05 below Y.
            double hCp2 = (d - wCp) / 2;
            double dG2 = (uG + tG) / 2;
            // Plate length runs from the girder centre across half the girder, the gap, the inner
            // nut distance and one edge distance.
            double x1 = (uG - tG) / 2 + Gap + innerDistToNuts + oCp;
            if (Notch)
            {
                x1 = (uG - tG) / 2 - BoltShiftWithNotchX + BoltToCleatEdgeDist;
            }

            var binding = new ValidationBinding(nameof(Gap)) { Source = this, Mode = BindingMode.TwoWay, Converter = UnitConverters.PLConverter };
            DrawIPE(scene, X, Y, orientation, pen, mainBrush);

            Point pointCp;
            double x0, x4;
            Vector connPlateSize, secondPlateSize;
            // The right end mirrors the left around X by negating the sizes. Rect orders its two
            // corners, so negative vectors still give valid rectangles.
            if (orientation == ConnectionOrientation.LeftEndOfBeam)
            {
                pointCp = new Point(X + dG2, Y + hCp2);
                connPlateSize = new Vector(x1, wCp);
                // Without bolts on both sides the second plate has zero width.
                secondPlateSize = new Vector(ConnectionType == ConnectionType.PinnedBoltAtBothSides ? BeamConnPlateThickness : 0, wCp);

                if (Notch)
                {
                    x4 = X + (uG - BoltShiftWithNotchX);
                }
                else
                {
                    // Outer nuts sit one edge distance inside the plate's far end.
                    x4 = X + dG2 + x1 - oCp;
                }
                x0 = X + dG2 - tG;
            } // RightEndOfBeam
            else
            {
                pointCp = new Point(X - dG2, Y + hCp2);
                connPlateSize = new Vector(-x1, wCp);
                secondPlateSize = new Vector(ConnectionType == ConnectionType.PinnedBoltAtBothSides ? -BeamConnPlateThickness : 0, wCp);

                if (Notch)
                {
                    x4 = X - (uG - BoltShiftWithNotchX);
                }
                else
                {
                    x4 = X - dG2 - x1 + oCp;
                }
                x0 = X - dG2 - BeamConnPlateThickness;
            }

            scene.AddRectangle(new Rect(pointCp, pointCp + connPlateSize), pen, mainBrush);
            scene.AddRectangle(new Rect(pointCp, pointCp + secondPlateSize), pen, mainBrush);

            // The upper and lower nut heights lie exactly the nut spacing apart, one edge distance
            // inside the plate's top and bottom.
            double yUpperNut = Y + hCp2 + oCp;
            double yLowerNut = Y + hCp2 + wCp - oCp;

            DrawNutFront(scene, x4, yUpperNut, nutsBrush);      // upper nut on web of Girder Beam
            DrawNutFront(scene, x4, yLowerNut, nutsBrush);      // lower nut on web of Girder Beam

            // Nuts from inside:
            if (ConnectionType == ConnectionType.PinnedBoltAtBothSides)
            {
                // Upper/Lower/Left nut
                DrawNutSide(scene, x0, yUpperNut, NutOrientation.Left, nutsBrush); // upper nut on flange of Beam
                DrawNutSide(scene, x0, yLowerNut, NutOrientation.Left, nutsBrush);     // lower nut on flange of Beam

                // Upper/Lower/Right nuts
                DrawNutSide(scene, x0 + tG + BeamConnPlateThickness, yUpperNut, NutOrientation.Right, nutsBrush); // upper nut on flange of Beam
                DrawNutSide(scene, x0 + tG + BeamConnPlateThickness, yLowerNut, NutOrientation.Right, nutsBrush);     // lower nut on flange of Beam
            }



            if (WithDimensions && orientation == ConnectionOrientation.LeftEndOfBeam) // Overview dimensions only for left end
            {
                // Plate dimensions use a one-time length converter. Only the Gap dimension uses
                // the two-way Gap binding.
                var dimBinding = new Binding() { Converter = UnitConverters.PLConverter, Mode = BindingMode.OneTime };

                // dim around the conn left plate:
                double dimX = X + dG2 + x1;
                scene.AddDimension(new Point(dimX, Y + hCp2), new Point(dimX, Y + hCp2 + oCp), DefaultSs, true, DimTextPosition.Middle, dimBinding, null, FontSizeDetail);
                // This dimension sits oCp left of dimX, and its offset is larger by the same oCp.
                scene.AddDimension(new Point(dimX - oCp, Y + hCp2 + oCp), new Point(dimX - oCp, Y + hCp2 + wCp - oCp), DefaultSs + oCp, true, DimTextPosition.Middle, dimBinding, null, FontSizeDetail);
                scene.AddDimension(new Point(dimX, Y + hCp2 + wCp - oCp), new Point(dimX, Y + hCp2 + wCp), DefaultSs, true, DimTextPosition.Middle, dimBinding, null, FontSizeDetail);

                // dim around the right one 
                dimX = X + uG + Gap + BeamCroppedLength;
                // Vertical dimensions at the end of the cropped beam: top to plate, plate height,
                // plate to ym.
                scene.AddDimension(new Point(dimX, Y), new Point(dimX, Y + hCp2), DefaultSs, true, DimTextPosition.Middle, dimBinding, null, FontSizeDetail);
                scene.AddDimension(new Point(dimX, Y + hCp2), new Point(dimX, Y + hCp2 + wCp), DefaultSs, true, DimTextPosition.Middle, dimBinding, null, FontSizeDetail);
                scene.AddDimension(new Point(dimX, Y + hCp2 + wCp), new Point(dimX, Y + d), DefaultSs, true, DimTextPosition.Middle, dimBinding, null, FontSizeDetail);

                // overview dimensions
                scene.AddDimension(new Point(X, Y), new Point(X, Y + hBeam), DefaultSs, true, DimTextPosition.Left, dimBinding, null, FontSizeDetail);
                scene.AddDimension(new Point(X + dG2, Y + -0.075), new Point(X + dG2 + x1 - oCp, Y + -0.075), DefaultSs, true, DimTextPosition.Left, dimBinding, null, FontSizeDetail);
                scene.AddDimension(new Point(X + dG2 + x1 - oCp, Y + -0.075), new Point(X + dG2 + x1, Y + -0.075), DefaultSs, true, DimTextPosition.Left, dimBinding, null, FontSizeDetail);

                // Editing this dimension writes back to Gap through the two-way binding.
                scene.AddDimension(new Point(X + uG, Y), new Point(X + uG + Gap, Y), DefaultSs, true, DimTextPosition.Left, binding, null, FontSizeWhole, Scene2D.DefaultPen, mainBrush);

                string strLiveNut = CreateMLCname(d, BeamConnPlateThickness);
                if (ConnectionType == ConnectionType.PinnedBoltAtBothSides)
                {
                    scene.AddText(strLiveNut, pointCp + (connPlateSize / 2), 12, Brushes.Black, Brushes.Transparent, null, Alignment.BottomRight, false);
                }
            }

            if (showButton)
            {
                // To add button:
                if (orientation == ConnectionOrientation.LeftEndOfBeam)
                {
                    // Circle is centred halfway across the girder and plate, at half the girder
                    // depth, with size hBeam.
                    scene.AddCircle(new Point(X + (dG2 + x1) / 2, Y + hBeam / 2), hBeam, new Pen(mainBrush, Scene2D.DefaultPen.Thickness), Brushes.Transparent, null);
                }
                else
                {
                    scene.AddCircle(new Point(X - (dG2 + x1) / 2, Y + hBeam / 2), hBeam, new Pen(mainBrush, Scene2D.DefaultPen.Thickness), Brushes.Transparent, null);
                }
            }
        }
    }
}
