/*
 * Draws a detail view of a floor-beam-to-girder connection into a Scene2D. Beam B sits to the
 * right of the origin, and beam A is mirrored to the left and shifted by GirderConnPlateThickness.
 * The girder cross-section lies between them, with connection plates, nuts, labels and dimensions
 * added on top. DrawDetailBeamConnection first derives one set of plate and bolt geometry from
 * whichever beam profile resolves and shares it with both sides. It then draws each side whose
 * index is not -1, and Notch switches both sides to a notched layout positioned by the Bolt*
 * properties. Vertical dimension chains go on side B when it exists and on side A only otherwise.
 */
using Pelvilor.Common;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using static Pelvilor.Common.Scene.Scene2D;

namespace Pelvilor.MezzanineFloors.ViewModels
{
    public partial class MezzanineFloorViewModel : ModuleViewModel<MezzanineFloorsData>
    {
        /// <summary>
        /// An index of -1 marks a side as absent: its beam, plate, front nuts, labels and
        /// dimensions are skipped. The girder and its side nuts are still drawn.
        /// </summary>
        private void DrawDetailBeamConnection(Scene2D scene, int currentBeamIndexA, int currentBeamIndexB)
        {
            // The A and B sets end up holding identical connection geometry, except plate
            // thickness, which is read per side further down.
            double connPlateHeightA = 0, beamHeightA = 0, connPlateBottomDistA = 0, connPlateDistBetweenNutsA = 0, connPlateCenterSymA = 0, innerDistToNutsA = 0, plateThicknessA = 0;
            double connPlateHeightB = 0, beamHeightB = 0, connPlateBottomDistB = 0, connPlateDistBetweenNutsB = 0, connPlateCenterSymB = 0, innerDistToNutsB = 0, plateThicknessB = 0;

            string beamProfileNameA = BeamsA.GetProfileName(currentBeamIndexA);
            string beamProfileNameB = BeamsB.GetProfileName(currentBeamIndexB);
            // A null profile name yields null characteristics, and the branch below uses that to
            // choose which beam supplies the geometry.
            ProfileChars chBeamA = beamProfileNameA != null ? beamProfileNameA.GetProfileChars(CountryCode) : null;
            ProfileChars chBeamB = beamProfileNameB != null ? beamProfileNameB.GetProfileChars(CountryCode) : null;

            // The else branch indexes chBeamB directly, so at least one of the two names has to
            // resolve to characteristics.
            if (chBeamA != null)
            {
                connPlateHeightA = GetConnPlateHeight(chBeamA);
                beamHeightA = chBeamA[ProfileChar.h];
                // The plate is centred on the beam depth. For example, a 0.3 deep beam with a 0.2
                // plate gives a margin of 0.05 above and below.
                connPlateBottomDistA = (beamHeightA - connPlateHeightA) / 2;
                connPlateDistBetweenNutsA = GetConnPlateDistBetweenNuts(chBeamA);
                // This is the margin from each plate end to the nearest bolt, so the two bolts sit
                // symmetrically. With a 0.2 plate and 0.1 between nuts it is 0.05, which puts the
                // bolts at 0.05 + 0.05 = 0.10 and 0.20.
                connPlateCenterSymA = (connPlateHeightA - connPlateDistBetweenNutsA) / 2;
                innerDistToNutsA = GetInnerDistToNuts(chBeamA);

                // The values are copied to side B so that a missing side still has geometry. The
                // side-nut positions and the side A dimensions below read these fields even when
                // only one beam exists.
                connPlateHeightB = connPlateHeightA;
                beamHeightB = beamHeightA;
                connPlateBottomDistB = connPlateBottomDistA;
                connPlateDistBetweenNutsB = connPlateDistBetweenNutsA;
                connPlateCenterSymB = connPlateCenterSymA;
                innerDistToNutsB = innerDistToNutsA;
            }
            else
            {
                // When A has no profile, B supplies the geometry and A receives a copy of it.
                connPlateHeightB = GetConnPlateHeight(chBeamB);
                beamHeightB = chBeamB[ProfileChar.h];
                connPlateBottomDistB = (beamHeightB - connPlateHeightB) / 2;
                connPlateDistBetweenNutsB = GetConnPlateDistBetweenNuts(chBeamB);
                connPlateCenterSymB = (connPlateHeightB - connPlateDistBetweenNutsB) / 2;
                innerDistToNutsB = GetInnerDistToNuts(chBeamB);

                connPlateHeightA = connPlateHeightB;
                beamHeightA = beamHeightB;
                connPlateBottomDistA = connPlateBottomDistB;
                connPlateDistBetweenNutsA = connPlateDistBetweenNutsB;
                connPlateCenterSymA = connPlateCenterSymB;
                innerDistToNutsA = innerDistToNutsB;
            }

            // Plate thickness is not shared, so each side keeps its own value for the thickness
            // strip and for the side-nut offsets.
            plateThicknessB = BeamsB.GetPlateThickness(currentBeamIndexB);
            plateThicknessA = BeamsA.GetPlateThickness(currentBeamIndexA);

            // The front and front2 flags select the Front or Back profile view and gate the
            // plate-thickness strips and side nuts. Both are set true here.
            bool front = true;
            bool front2 = true;

            // The girder's connection plate is centred on the girder depth in the same way as the
            // beam plates, leaving this margin at each end.
            double gConnPlateTopDist = (ProfileGirderStructure[ProfileChar.h] - GetConnPlateHeight(ProfileGirderStructure)) / 2;
            double gW = ProfileGirderStructure[ProfileChar.b];
            double gH = ProfileGirderStructure[ProfileChar.h];
            double gT = ProfileGirderStructure[ProfileChar.t];

            // The visible beam lengths are shortened by the gap to the girder. Unnotched, gap plus
            // length is always 0.35. With BeamDistToGirderA = 0.02, aa = 0.33, and the far end
            // lies 0.35 beyond the girder width.
            double aa = 0.35 - BeamDistToGirderA;
            double bb = 0.35 - BeamDistToGirderB;

            //beam B
            if (currentBeamIndexB != -1)
            {
                ProfileView orientation;
                if (front2)
                {
                    orientation = ProfileView.Front;
                }
                else
                {
                    orientation = ProfileView.Back;
                }

                // Unnotched, beam B starts after the girder width plus the configured gap.
                double beamLeftEdge = gW + BeamDistToGirderB;

                Rect? topCrecs, botCrecs;
                topCrecs = null;
                botCrecs = null;

                // Notched beams 
                if (Notch)
                {
                    // With a notch, the beam's left edge moves back into the girder width, by the
                    // bolt shift plus the bolt-to-edge distance.
                    beamLeftEdge = gW - BoltShiftWithNotchX - BoltToBeamEdgeDist;

                    // Here beamTopFl holds the girder's top-flange height and gTopFl holds beam
                    // B's.
                    double beamTopFl = FloorBeamToGirderHelper.GetTopFlangeHeight(ProfileGirderStructure);
                    ProfileChars beamPcB = beamProfileNameB.GetProfileChars(CountryCode);
                    double gTopFl = FloorBeamToGirderHelper.GetTopFlangeHeight(beamPcB);

                    // This resolves to BeamDistToGirderB + BoltShiftWithNotchX +
                    // BoltToBeamEdgeDist. Side A computes the same sum, so both notches are
                    // equally wide.
                    double beamWidth = gW + BeamDistToGirderB - beamLeftEdge;
                    // The top cut is at least 5e-3 deeper than the girder flange, or as deep as
                    // the beam's own flange if that is larger.
                    double beamHeight = Math.Max(beamTopFl + 5e-3, gTopFl);

                    topCrecs = new Rect(new Size(beamWidth, beamHeight));
                    double gH2 = beamPcB[ProfileChar.h];
                    // A bottom cut is needed only when the beam depth exceeds the girder depth
                    // below its top flange. With gH = 0.4 and a 0.02 flange, a 0.3 beam needs
                    // none, but a 0.45 beam does.
                    if (gH - beamTopFl < gH2)
                    {
                        double gY = gH - beamTopFl - 5e-3;                  // fix bottom cut flange possitiom; have small distance between beams
                        double cutP = gH2 - gTopFl;                         // Added cut2 part corner should be beamB bottom flang top part  
                        // The cut starts at the lower of the two candidates. For gH 0.4, flanges
                        // 0.02 and 0.015 and beam depth 0.45, gY = min(0.375, 0.435) = 0.375, so
                        // the cut is 0.075 deep.
                        gY = Math.Min(gY, cutP);
                        botCrecs = new Rect(new Point(0.0, gY), new Size(beamWidth, gH2 - gY));
                    }
                }
                // The pen is frozen before it is reused for both strokes. The two lines form a
                // small navy cross, 0.02 across, at the origin, which is drawn only when side B
                // exists.
                Pen pen = new Pen(Brushes.Navy, 1);
                pen.Freeze();
                scene.AddLine(new Point(-0.01, -0.01), new Point(0.01, 0.01), pen);
                scene.AddLine(new Point(-0.01, +0.01), new Point(0.01, -0.01), pen);
                DrawProfileFrontBack(scene, beamLeftEdge, 0, bb, beamProfileNameB, ProfileOrientation.Right, orientation, Brushes.WhiteSmoke, true, topCrecs, botCrecs);

                // The gap dimension is bound two-way to BeamDistToGirderB through PLConverter, so
                // the displayed value and the property stay linked in both directions.
                BindingBase binDimCon = new ValidationBinding("BeamDistToGirderB") { Source = this, Mode = BindingMode.TwoWay, Converter = UnitConverters.PLConverter };
                scene.AddDimension(new Point(gW, 0), new Point(gW + BeamDistToGirderB, 0), 22, false, DimTextPosition.Above, binDimCon, null, FontSizeWhole, DefaultPen, MainColor, null, DimEndings.StartTickEndArrow);

                // This is the outer end of plate B. The bolt line lies innerDistToNuts past the
                // gap, and the plate extends a further connPlateCenterSym beyond it, matching the
                // vertical bolt margin.
                double pointX = gW + BeamDistToGirderB + connPlateCenterSymB + innerDistToNutsB;
                if (Notch)
                {
                    // With a notch, the plate end is set from the notch bolt shift and the
                    // bolt-to-cleat edge distance instead.
                    pointX = gW - BoltShiftWithNotchX + BoltToCleatEdgeDist;
                }
                // The plate runs horizontally from the girder thickness gT to pointX, and
                // vertically over the centred plate height.
                scene.AddRectangle(new Rect(new Point(gT, connPlateBottomDistB), new Point(pointX, connPlateBottomDistB + (connPlateHeightB))), DefaultPen, MainColor);
                if (front2)
                {
                    // This second rectangle is the plate-thickness strip at the girder face,
                    // plateThicknessB wide.
                    scene.AddRectangle(new Rect(new Point(gT, connPlateBottomDistB), new Point(gT + plateThicknessB, connPlateBottomDistB + (connPlateHeightB))), DefaultPen, MainColor);
                }

                // The two front nuts sit on the bolt line connPlateCenterSym inside the plate end,
                // at the two bolt heights derived from the plate margins.
                DrawNutFront(scene, pointX - connPlateCenterSymB, connPlateBottomDistB + (connPlateCenterSymB), Brushes.WhiteSmoke);
                DrawNutFront(scene, pointX - connPlateCenterSymB, connPlateBottomDistB + (connPlateCenterSymB) + connPlateDistBetweenNutsB, Brushes.WhiteSmoke);

                BindingBase binDimB = new Binding() { Converter = UnitConverters.PLConverter, Mode = BindingMode.OneTime };
                // The chain above the detail, at y = -0.100, measures from the girder face to the
                // bolt line and then from the bolt line to the plate end.
                scene.AddDimension(new Point(gT, -0.100), new Point(pointX - connPlateCenterSymB, -0.100), 22.1, false, DimTextPosition.Above, binDimB, null, FontSizeDetail, DefaultPen, MainColor, null, DimEndings.StartTickEndArrow);
                scene.AddDimension(new Point(pointX - connPlateCenterSymB, -0.100), new Point(pointX, -0.100), 22.1, false, DimTextPosition.Above, binDimB, null, FontSizeDetail, DefaultPen, MainColor, null, DimEndings.StartTickEndArrow);
            }
            //beam A
            if (currentBeamIndexA != -1)
            {
                ProfileView orientationBeamA;
                if (front)
                {
                    orientationBeamA = ProfileView.Front;
                }
                else
                {
                    orientationBeamA = ProfileView.Back;
                }

                // Side A mirrors side B in negative x. Every position is additionally offset by
                // the girder connection-plate thickness, because the girder profile is drawn at
                // -GirderConnPlateThickness.
                double beamRightEdge = -GirderConnPlateThickness - gW - BeamDistToGirderA;

                Rect? topCrecs, botCrecs;
                topCrecs = null;
                botCrecs = null;
                if (Notch)
                {
                    // This mirrors the notched edge of side B, shifted by
                    // GirderConnPlateThickness.
                    beamRightEdge = -(GirderConnPlateThickness + gW - BoltShiftWithNotchX - BoltToBeamEdgeDist);

                    double beamTopFl = FloorBeamToGirderHelper.GetTopFlangeHeight(ProfileGirderStructure);
                    ProfileChars beamPcA = beamProfileNameA.GetProfileChars(CountryCode);
                    double gTopFl = FloorBeamToGirderHelper.GetTopFlangeHeight(beamPcA);

                    // Adding the negative beamRightEdge leaves BeamDistToGirderA +
                    // BoltShiftWithNotchX + BoltToBeamEdgeDist.
                    double beamWidth = GirderConnPlateThickness + gW + BeamDistToGirderA + beamRightEdge;
                    double beamHeight = Math.Max(beamTopFl + 5e-3, gTopFl);

                    topCrecs = new Rect(new Size(beamWidth, beamHeight));

                    double gH2 = beamPcA[ProfileChar.h];
                    if (gH - beamTopFl < gH2)
                    {
                        double cutP = gH - beamTopFl - 5e-3;                    // fix bottom cut flange possition; have small distance between beams
                        double gY = gH2 - gTopFl;                               // Added cut2 part corner should be beamA bottom flang top part
                        // The names are swapped relative to side B, but the minimum and the
                        // resulting cut are the same.
                        gY = Math.Min(cutP, gY);
                        botCrecs = new Rect(new Point(0.0, gY), new Size(beamWidth, gH2 - gY));
                    }
                }

                DrawProfileFrontBack(scene, beamRightEdge, 0, aa, beamProfileNameA, ProfileOrientation.Left, orientationBeamA, Brushes.WhiteSmoke, true, topCrecs, botCrecs);

                BindingBase binDimCon = new ValidationBinding("BeamDistToGirderA") { Source = this, Mode = BindingMode.TwoWay, Converter = UnitConverters.PLConverter };
                scene.AddDimension(new Point(-gW - GirderConnPlateThickness, 0), new Point(-gW - GirderConnPlateThickness - BeamDistToGirderA, 0), 22, false, DimTextPosition.Above, binDimCon, null, FontSizeWhole, DefaultPen, MainColor, null, DimEndings.StartTickEndArrow);

                // This is the outer end of plate A, the mirror of side B's pointX, so the nuts
                // below are placed at pointX + connPlateCenterSymA.
                double pointX = -GirderConnPlateThickness - gW - BeamDistToGirderA - innerDistToNutsA - connPlateCenterSymA;
                if (Notch)
                {
                    pointX = -(GirderConnPlateThickness + gW - BoltShiftWithNotchX + BoltToCleatEdgeDist);
                }
                // The plate spans from the girder face at -GirderConnPlateThickness - gT out to
                // pointX.
                scene.AddRectangle(new Rect(new Point(-GirderConnPlateThickness - gT, connPlateBottomDistA), new Point(pointX, connPlateBottomDistA + (connPlateHeightA))), DefaultPen, MainColor);
                if (front)
                {
                    scene.AddRectangle(new Rect(new Point(-GirderConnPlateThickness - gT, connPlateBottomDistA), new Point(-GirderConnPlateThickness - gT - plateThicknessA, connPlateBottomDistA + (connPlateHeightA))), DefaultPen, MainColor);
                }

                DrawNutFront(scene, pointX + connPlateCenterSymA, connPlateBottomDistA + (connPlateCenterSymA), Brushes.WhiteSmoke);
                DrawNutFront(scene, pointX + connPlateCenterSymA, connPlateBottomDistA + (connPlateCenterSymA) + connPlateDistBetweenNutsA, Brushes.WhiteSmoke);

                BindingBase binDimB = new Binding() { Converter = UnitConverters.PLConverter, Mode = BindingMode.OneTime };
                scene.AddDimension(new Point(-(GirderConnPlateThickness + gT), -0.100), new Point(pointX + connPlateCenterSymA, -0.100), 22.1, false, DimTextPosition.Above, binDimB, null, FontSizeDetail, DefaultPen, MainColor, null, DimEndings.StartTickEndArrow);
                scene.AddDimension(new Point(pointX + connPlateCenterSymA, -0.100), new Point(pointX, -0.100), 22.1, false, DimTextPosition.Above, binDimB, null, FontSizeDetail, DefaultPen, MainColor, null, DimEndings.StartTickEndArrow);
            }
            // The girder cross-section is always drawn, whichever beams exist, left-oriented at
            // -GirderConnPlateThickness.
            DrawProfileCross(scene, -GirderConnPlateThickness, 0, ProfileGirderStructureName, ProfileOrientation.Left, Brushes.WhiteSmoke);

            if (GirderType == GirderTypeEnum.Lattice)
            {
                // A lattice girder adds a second, right-facing profile at the origin, and the
                // girder plate fills the gap between the two profiles.
                DrawProfileCross(scene, 0, 0, ProfileGirderStructureName, ProfileOrientation.Right, Brushes.WhiteSmoke);
            }

            if (GirderType == GirderTypeEnum.Lattice)
            {
                // The girder plate is GirderConnPlateThickness wide and is inset by
                // gConnPlateTopDist at both ends.
                scene.AddRectangle(new Rect(new Point(-GirderConnPlateThickness, gConnPlateTopDist), new Size(GirderConnPlateThickness, gH - (2 * gConnPlateTopDist))), DefaultPen, Brushes.WhiteSmoke);
            }

            // Side nuts are drawn on the right even without beam B. In that case their heights
            // come from B's copied geometry.
            if (front2 || currentBeamIndexB == -1)
            {
                double nutOrientationRightX = 0;
                if (GirderType == GirderTypeEnum.Lattice)
                {
                    // On a lattice girder, the right nuts sit outside the second profile's
                    // thickness gT, plus plate B's thickness when that beam exists.
                    nutOrientationRightX += gT;
                    if (currentBeamIndexB != -1)
                    {
                        nutOrientationRightX += plateThicknessB;
                    }
                }
                else
                {
                    // Without the lattice's second profile, the right nuts sit against the single
                    // girder at -GirderConnPlateThickness.
                    nutOrientationRightX -= GirderConnPlateThickness;
                }
                DrawNutSide(scene, nutOrientationRightX, connPlateBottomDistB + (connPlateCenterSymB), NutOrientation.Right, Brushes.WhiteSmoke);
                DrawNutSide(scene, nutOrientationRightX, connPlateBottomDistB + (connPlateCenterSymB) + connPlateDistBetweenNutsB, NutOrientation.Right, Brushes.WhiteSmoke);
            }

            if (front || currentBeamIndexA == -1)
            {
                // The left nuts sit outside the girder thickness, and further out by plate A's
                // thickness when beam A exists.
                double nutOrientationLeftX = -GirderConnPlateThickness - gT;
                if (currentBeamIndexA != -1)
                {
                    nutOrientationLeftX -= plateThicknessA;
                }
                DrawNutSide(scene, nutOrientationLeftX, connPlateBottomDistA + (connPlateCenterSymA), NutOrientation.Left, Brushes.WhiteSmoke);
                DrawNutSide(scene, nutOrientationLeftX, connPlateBottomDistA + (connPlateCenterSymA) + connPlateDistBetweenNutsA, NutOrientation.Left, Brushes.WhiteSmoke);
            }

            if (currentBeamIndexA != -1)
            {
                // The side label sits at the far end of beam A. The profile name is centred over
                // its visible length, just beyond the beam depth.
                scene.AddText(Pelvilor.Resources.Properties.Resources.Side + " A", new Point(-GirderConnPlateThickness - gW - BeamDistToGirderA - aa, -0.010), 14, Brushes.Black, Brushes.Transparent, null, Alignment.BottomLeft);
                scene.AddText(beamProfileNameA, new Point(-GirderConnPlateThickness - gW - BeamDistToGirderA - aa / 2, beamHeightA + 0.010), 12, Brushes.Black, Brushes.Transparent, null, Alignment.TopCenter);
                // The plate name is built from the beam depth and plate thickness and placed
                // midway between the connection-plate ends.
                string beamNameA = CreateMLCname(chBeamA[ProfileChar.h], plateThicknessA);
                scene.AddText(beamNameA, new Point(-GirderConnPlateThickness - (gW + BeamDistToGirderA + innerDistToNutsA + connPlateCenterSymA) / 2, connPlateBottomDistA + (connPlateHeightA / 2)), 12, Brushes.Black, Brushes.Transparent, null, Alignment.MiddleCenter);
            }

            if (currentBeamIndexB != -1)
            {
                scene.AddText(Pelvilor.Resources.Properties.Resources.Side + " B", new Point(gW + BeamDistToGirderB + bb, -0.010), 14, Brushes.Black, Brushes.Transparent, null, Alignment.BottomRight);
                scene.AddText(beamProfileNameB, new Point(gW + BeamDistToGirderB + bb / 2, beamHeightB + 0.010), 12, Brushes.Black, Brushes.Transparent, null, Alignment.TopCenter);
                string beamName = CreateMLCname(chBeamB[ProfileChar.h], plateThicknessB);
                scene.AddText(beamName, new Point((gW + BeamDistToGirderB + connPlateCenterSymB + innerDistToNutsB) / 2, connPlateBottomDistB + (connPlateHeightB / 2)), 12, Brushes.Black, Brushes.Transparent, null, Alignment.MiddleCenter);
            }

            // The "2x " prefix reflects the two girder profiles drawn for a lattice girder.
            string girderProfileName = "";
            if (GirderType == GirderTypeEnum.Lattice)
            {
                girderProfileName = "2x ";
            }
            scene.AddText(girderProfileName + ProfileGirderStructureName, new Point(-GirderConnPlateThickness / 2, -0.010), 12, Brushes.Black, Brushes.Transparent, null, Alignment.BottomCenter);

            // This overhang spaces the stacked vertical dimensions apart from their anchors and
            // from each other.
            double dimOverHangX = 0.06;

            BindingBase binding = new Binding() { Converter = UnitConverters.PLConverter, Mode = BindingMode.OneTime };
            double dimX;

            if (currentBeamIndexB != -1)
            {
                dimX = gW + BeamDistToGirderB + innerDistToNutsB;
                // The three dimensions chain the lower bolt margin, the bolt spacing and the upper
                // bolt margin. For each one, anchor x plus offset equals dimX +
                // 2·connPlateCenterSymB + 0.06, so the chain lines up.
                scene.AddDimension(new Point(dimX + connPlateCenterSymB, connPlateBottomDistB), new Point(dimX + connPlateCenterSymB, connPlateBottomDistB + (connPlateCenterSymB)), connPlateCenterSymB + dimOverHangX, true, DimTextPosition.Below, binding, null, FontSizeDetail, DefaultPen, Brushes.Black, null, DimEndings.StartTickEndArrow);
                scene.AddDimension(new Point(dimX, connPlateBottomDistB + (connPlateCenterSymB)), new Point(dimX, connPlateBottomDistB + (connPlateHeightB) - (connPlateCenterSymB)), 2 * connPlateCenterSymB + dimOverHangX, true, DimTextPosition.Below, binding, null, FontSizeDetail, DefaultPen, Brushes.Black, null, DimEndings.StartTickEndArrow);
                scene.AddDimension(new Point(dimX + connPlateCenterSymB, connPlateBottomDistB + (connPlateHeightB) - (connPlateCenterSymB)), new Point(dimX + connPlateCenterSymB, connPlateBottomDistB + (connPlateHeightB)), connPlateCenterSymB + dimOverHangX, true, DimTextPosition.Below, binding, null, FontSizeDetail, DefaultPen, Brushes.Black, null, DimEndings.StartTickEndArrow);

                // At beam B's far end, two dimensions measure the plate margins, and a third, one
                // overhang further out, measures the full beam depth.
                dimX = gW + BeamDistToGirderB + bb;
                scene.AddDimension(new Point(dimX, 0), new Point(dimX, connPlateBottomDistB), dimOverHangX, true, DimTextPosition.Below, binding, null, FontSizeDetail, DefaultPen, Brushes.Black, null, DimEndings.StartTickEndArrow);
                scene.AddDimension(new Point(dimX, beamHeightB - connPlateBottomDistB), new Point(dimX, beamHeightB), dimOverHangX, true, DimTextPosition.Below, binding, null, FontSizeDetail, DefaultPen, Brushes.Black, null, DimEndings.StartTickEndArrow);
                scene.AddDimension(new Point(dimX + dimOverHangX, 0), new Point(dimX + dimOverHangX, beamHeightB), dimOverHangX, true, DimTextPosition.Below, binding, null, FontSizeDetail, DefaultPen, Brushes.Black, null, DimEndings.StartTickEndArrow);

                // Returning here means side A's vertical dimensions are drawn only when beam B is
                // absent.
                return;
            }
            // This mirrors B's chain in negative x. Anchor minus offset is the same for all three
            // dimensions.
            dimX = -GirderConnPlateThickness - gW - BeamDistToGirderA - innerDistToNutsA;
            scene.AddDimension(new Point(dimX - connPlateCenterSymA, connPlateBottomDistA), new Point(dimX - connPlateCenterSymA, connPlateBottomDistA + (connPlateCenterSymA)), connPlateCenterSymA + dimOverHangX, true, DimTextPosition.Above, binding, null, FontSizeDetail, DefaultPen, Brushes.Black, null, DimEndings.StartTickEndArrow);
            scene.AddDimension(new Point(dimX, connPlateBottomDistA + (connPlateCenterSymA)), new Point(dimX, connPlateBottomDistA + (connPlateHeightA) - (connPlateCenterSymA)), 2 * connPlateCenterSymA + dimOverHangX, true, DimTextPosition.Above, binding, null, FontSizeDetail, DefaultPen, Brushes.Black, null, DimEndings.StartTickEndArrow);
            scene.AddDimension(new Point(dimX - connPlateCenterSymA, connPlateBottomDistA + (connPlateHeightA) - (connPlateCenterSymA)), new Point(dimX - connPlateCenterSymA, connPlateBottomDistA + (connPlateHeightA)), connPlateCenterSymA + dimOverHangX, true, DimTextPosition.Above, binding, null, FontSizeDetail, DefaultPen, Brushes.Black, null, DimEndings.StartTickEndArrow);

            dimX = -GirderConnPlateThickness - gW - BeamDistToGirderA - aa;
            scene.AddDimension(new Point(dimX, 0), new Point(dimX, connPlateBottomDistA), dimOverHangX, true, DimTextPosition.Above, binding, null, FontSizeDetail, DefaultPen, Brushes.Black, null, DimEndings.StartTickEndArrow);
            // Because of the copy step, beamHeightB equals beamHeightA here, so the span ends at
            // the top of beam A.
            scene.AddDimension(new Point(dimX, beamHeightA - connPlateBottomDistA), new Point(dimX, beamHeightB), dimOverHangX, true, DimTextPosition.Above, binding, null, FontSizeDetail, DefaultPen, Brushes.Black, null, DimEndings.StartTickEndArrow);
            scene.AddDimension(new Point(dimX - dimOverHangX, 0), new Point(dimX - dimOverHangX, beamHeightA), dimOverHangX, true, DimTextPosition.Above, binding, null, FontSizeDetail, DefaultPen, Brushes.Black, null, DimEndings.StartTickEndArrow);
        }
    }
}
