/*
 * Validates the mezzanine floor's input properties, checks point and distributed loads against the
 * floor beam length, looks up connection-plate sizes by profile height, draws profiles, nuts,
 * washers and strut holders into a Scene2D, and opens the load-combination dialog.
 * ValidateProperty registers one check per property name on a Validator chain and runs only the
 * one named by propertyName. It publishes the message to ErrorText and asks WPF to re-query
 * command states. The drawing helpers take an anchor point in scene units and mirror their
 * geometry to the left for ProfileOrientation.Left or NutOrientation.Left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using MyToolkit.Mathematics;

using Pelvilor.CalcController;
using Pelvilor.CalcController.Combinations;
using Pelvilor.Common;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Spreadsheet;
using System.Windows.Media.Animation;

namespace Pelvilor.MezzanineFloors.ViewModels
{
    public partial class MezzanineFloorViewModel : ModuleViewModel<MezzanineFloorsData>
    {
        /// <summary>
        /// Returns a PropertyError carrying the message when the named property fails its check,
        /// and null when it passes. Before the view model is initialized it returns an empty
        /// PropertyError and leaves ErrorText unchanged.
        /// </summary>
        protected override PropertyError ValidateProperty(string propertyName, int index = -1)
        {
            if (!_initializedVM)
            {
                return new PropertyError();
            }

            // The actions below write their message through these captured locals. If no action
            // sets errorText, it stays empty and the method returns null.
            bool presentInList = false;
            string errorText = string.Empty;
            Validator.GetEmpty().AddAction("GirderConnPlateThickness", () =>
            {
                // The plate thickness must lie between 0.006 and the current StrutHolderThickness,
                // so the upper bound moves with the strut holder setting.
                errorText = Validator.ValidateMinMaxValue(GirderConnPlateThickness, 0.006, StrutHolderThickness);
            }).AddAction("NumOfConnBoltsColumnsEnum", () =>
            {
               
                // The check fails if either beam set A or beam set B rejects the current
                // LastNutOffset.
                if (!BeamsA.CanSetLastNutOffset(LastNutOffset) || !BeamsB.CanSetLastNutOffset(LastNutOffset))
                {
                    errorText = Resources.Properties.Resources.FirstBeamTooNearErr;
                }
                    
            }).AddAction("NumOfGirderConnNutsEnum", () =>
            {
            }).AddAction("BetweenPillarAndGirder", () =>
            {
                errorText = Validator.ValidateMinMaxValue(BetweenPillarAndGirder, WasherThickness, StrutHolderDiameter);
            }).AddAction("DimBetweenGirderConnNuts", () =>
            {
                errorText = Validator.ValidateMinMaxValue(DimBetweenGirderConnNuts, 0.04, StrutHolderDiameter);
            }).AddAction("DistToFirstGirderConnPlateNut", () =>
            {
                // The lower bound comes from BoltToCleatEdgeDist and the upper bound from
                // DefaultSs.
                errorText = Validator.ValidateMinMaxValue(DistToFirstGirderConnPlateNut, BoltToCleatEdgeDist, DefaultSs);
            }).AddAction("FloorBeamLengthA", () =>
            {
                // For talvedexUser the only rule is that the value is non-negative.
                if (talvedexUser)
                {
                    errorText = Validator.ValidateMinMaxValue(FloorBeamLengthA, 0, double.PositiveInfinity);
                }
                else
                {
                    // For FX floors, A must stay within 0.6 to 1.6 times B, clamped to 2 to 12.
                    // With B = 5 the range is 3 to 8. With B = 10 it is 6 to 12, because 16 is
                    // capped at 12.
                    if (FloorStructureType == FloorStructureTypeEnum.FX) 
                    {                    
                        errorText = Validator.ValidateMinMaxValue(FloorBeamLengthA, max(2, FloorBeamLengthB*0.6), min(12, FloorBeamLengthB * 1.6));
                    }
                    else
                    {
                        // Other floor structures use a fixed range of 2 to 12, independent of B.
                        errorText = Validator.ValidateMinMaxValue(FloorBeamLengthA, 2, 12);
                    }
                }
            }).AddAction("FloorBeamLengthB", () =>
            {
                // Beams and sanity checks for them
                if (talvedexUser)
                {
                    errorText = Validator.ValidateMinMaxValue(FloorBeamLengthB, 0, double.PositiveInfinity);
                }
                else
                {
                    if (FloorStructureType == FloorStructureTypeEnum.FX)
                    {
                        // This mirrors the check on A. With A = 3 the range is 2 to 4.8, because
                        // 0.6 × 3 = 1.8 is raised to 2.
                        errorText = Validator.ValidateMinMaxValue(FloorBeamLengthB, max(2,FloorBeamLengthA*0.6), min(12, FloorBeamLengthA*1.6));
                    }
                    else
                    {
                        // Outside FX, B has no range check and any value clears the error.
                        errorText = "";
                    }
                }
            }).AddAction("BeamDistToGirderA", () =>
            {
                // g -g distance
                errorText = Validator.ValidateMinMaxValue(BeamDistToGirderA, WasherThickness, StrutHolderDiameter);
            }).AddAction("BeamDistToGirderB", () =>
            {
                // g -g distance
                errorText = Validator.ValidateMinMaxValue(BeamDistToGirderB, WasherThickness, StrutHolderDiameter);
            }).AddAction("NumberOfBeamsInit", () =>
            {
                // The beam count must be at least 2 and at most MaxNumberOfBeams.
                errorText = Validator.ValidateMinMaxValue(NumberOfBeamsInit, 2, MaxNumberOfBeams);
            }).AddAction("ToFirstBeamInit", () =>
            {
                // The upper limit is 3.0 for single girders and 2.0 otherwise. For example, a
                // double girder without talvedexUser allows 0.2 to 2.0.
                double max = (GirderType == GirderTypeEnum.Single) ? 3.0 : 2.0;
                // For talvedexUser the upper and lower limits are both lifted, leaving only a
                // non-negative value.
                if (talvedexUser) { max = double.PositiveInfinity; }
                
                double min = 0.2;
                if (talvedexUser) { min = 0.0; }

                errorText = Validator.ValidateMinMaxValue(ToFirstBeamInit, min, max);

            }).AddAction("BetweenBeamInit", () =>
            {
                double max = (GirderType == GirderTypeEnum.Single) ? 3.0 : 2.0;
                if (talvedexUser) { max = double.PositiveInfinity; }

                // The lower bound comes from MinDistBetweenBeams and is lifted to 0 for
                // talvedexUser.
                double min = MinDistBetweenBeams;
                if (talvedexUser) { min = 0.0; }

                errorText = Validator.ValidateMinMaxValue(BetweenBeamInit, min, max);

            }).AddAction("LastDimensionA", () =>
            {
                // LastDimensionA and LastDimensionB share the same limits: 0.15 up to 3.0 or 2.0
                // by girder type, or 0 to infinity for talvedexUser.
                double max = (GirderType == GirderTypeEnum.Single) ? 3.0 : 2.0;
                if (talvedexUser) { max = double.PositiveInfinity; }

                double min = 0.15;
                if (talvedexUser) { min = 0.0; }

                errorText = Validator.ValidateMinMaxValue(LastDimensionA, min, max);

            }).AddAction("LastDimensionB", () =>
            {
                double max = (GirderType == GirderTypeEnum.Single) ? 3.0 : 2.0;
                if (talvedexUser) { max = double.PositiveInfinity; }

                double min = 0.15;
                if (talvedexUser) { min = 0.0; }

                errorText = Validator.ValidateMinMaxValue(LastDimensionB, min, max);
            }).AddAction("GirderLength", () =>
            {
                // min 2.0m -for praticallity
                double min = talvedexUser ? DefaultSs : 2;
                // The integer upper bound widens to a double in the call below. It is 30 for
                // talvedexUser and 8 otherwise, and the lower bound is DefaultSs or 2.
                int max = talvedexUser ? 30 : 8;
                errorText = Validator.ValidateMinMaxValue(GirderLength, min, max);

            }).AddAction("FloorBeamLength", () =>
            {
                // min 2.0m -for praticallity
                double min = talvedexUser ? DefaultSs : 2;
                int max = talvedexUser ? 30 : 12;
                errorText = Validator.ValidateMinMaxValue(FloorBeamLength, min, max);
                // The beam loads are checked only after the length passes its range, so a range
                // message takes precedence over a load message.
                if (string.IsNullOrEmpty(errorText))
                {
                    errorText = ValidateBeamForces();
                }
            }).AddAction("LoadForces", () =>
            {
                // Editing the point or distributed loads re-runs the same check against the
                // current FloorBeamLength.
                errorText = ValidateBeamForces();
            }).AddAction("DistributedForces", () =>
            {
                errorText = ValidateBeamForces();
            }).AddAction("Gap", () =>
            {
                errorText = Validator.ValidateMinMaxValue(Gap, WasherThickness, StrutHolderDiameter);

            }).AddAction(nameof(FloorBeamCentres), () =>
            {
                // Beam centres must be between 0.2 and 3.
                errorText = Validator.ValidateMinMaxValue(FloorBeamCentres, 0.2, 3);
            }).AddAction(nameof(BeamFinPlateWeldSize), () =>
            {
                // Both fin-plate weld sizes have only a lower bound of 0.004 and no upper bound.
                errorText = Validator.ValidateMinValue(this.BeamFinPlateWeldSize, 0.004);
            }).AddAction(nameof(StructureFinPlateWeldSize), () =>
            {
                errorText = Validator.ValidateMinValue(this.StructureFinPlateWeldSize, 0.004);

            }).AddAction("LiveLoad", () =>
            {
                // With talvedex set the surface loads and normal force are not validated and any
                // value passes.
                if (!talvedex)
                {
                    // LiveLoad has an upper bound of 15000, while SuplementaryLoad and DeadLoad
                    // below have only a lower bound of 0.
                    errorText = Validator.ValidateSurfaceLoad(LiveLoad, 0, 15000);
                }
                else
                {
                    errorText = string.Empty;
                }
            }).AddAction("SuplementaryLoad", () =>
            {
                if (!talvedex)
                {
                    errorText = Validator.ValidateSurfaceLoad(SuplementaryLoad, 0);
                }
                else
                {
                    errorText = string.Empty;
                }
            }).AddAction("DeadLoad", () =>
            {
                if (!talvedex)
                { 
                    errorText = Validator.ValidateSurfaceLoad(DeadLoad, 0);
                }
                else
                {
                    errorText = string.Empty;
                }
            }).AddAction("NormalForce", () =>
            {
                if (!talvedex)
                {
                    errorText = Validator.ValidateMinValue(NormalForce, 0);
                }
                else
                {
                    errorText = string.Empty;
                }
            }).TriggerActionOnProperty(propertyName);


            // ErrorText is assigned even when empty, so a passing check clears a message left by
            // an earlier failure.
            this.ErrorText = errorText;

            // This makes WPF re-evaluate CanExecute on commands, so command states refresh after
            // every validation.
            System.Windows.Input.CommandManager.InvalidateRequerySuggested();

            if (!string.IsNullOrEmpty(errorText))
            {
                return new PropertyError
                {
                    PropertyName = propertyName,
                    Error = errorText,
                    PresentInList = presentInList
                };
            }

            return null;
        }

        /// <summary>
        /// Returns a message for the first failing load check, or null when talvedex is set,
        /// LoadForcesEnabled is false or both checks pass. The distributed-load check also runs
        /// only when LoadForcesEnabled is true.
        /// </summary>
        private string ValidateBeamForces()
        {
            if (!talvedex)
            {
                if (LoadForcesEnabled)
                {

                    // The sum of DistanceToPrevious plus 0.2 must fit in the beam length with a
                    // 0.001 tolerance. For a length of 5 with distances 2.0 and 2.9, the total is
                    // 5.1, which is above 5.001, so the check fails. An empty list sums to 0.
                    if (LoadForces.Select(f => f.DistanceToPrevious).DefaultIfEmpty(0).Sum() + 0.2 > FloorBeamLength + 0.001)
                    {
                        return Resources.Properties.Resources.LoadForcesMinDistance1st;
                    }

                    // Each distributed load contributes Dx1 + Dx2, and the total across all loads
                    // must fit in the beam length with the same 0.001 tolerance.
                    if (DistributedForces.Select(f => f.Dx1 + f.Dx2).DefaultIfEmpty(0).Sum() > FloorBeamLength + 0.001)
                    {
                        return Resources.Properties.Resources.LoadDistributedForcesMinDistance1st;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// These return the larger or smaller of two doubles and are used to clamp the FX
        /// beam-length ranges. The local int max in the girder and beam length checks shadows this
        /// method inside those lambdas.
        /// </summary>
        private double max(double a, double b) { return a > b ? a : b; }
        private double min(double a, double b) { return a < b ? a : b; }

        /// <summary>
        /// Returns WasherOuterDiameter whatever the profile passed in.
        /// </summary>
        private double GetInnerDistToNuts(ProfileChars Profile)
        {
            // vnitrni vzdalenost v patce mezi maticemi
                                                    
            return WasherOuterDiameter;
        }

        /// <summary>
        /// Scales the profile height h by 1000 and rounds it to an integer, so a value such as
        /// 0.30199999 still matches 302. It then looks that integer up in a fixed table; for
        /// example, h = 0.302 gives 0.234. Heights not in the table return 0.
        /// </summary>
        private double GetConnPlateHeight(ProfileChars Profile)
        {
            double Height = Convert.ToInt32(Profile[ProfileChar.h] * 1000);

            switch (Height)
            {
                case 142:
                case 150:
                    return 0.11;

                case 165:
                case 172:
                    return 0.12;

                case 202:
                case 220:
                    return 0.15;

                case 232:
                    return 0.164;

                case 262:
                    return 0.194;

                case 302:
                    return 0.234;

                case 342:
                    return 0.274;

                case 402:
                    return 0.334;

                case 432:
                    return 0.364;

                case 452:
                    return 0.384;
            }

            return 0;            
        }

        /// <summary>
        /// Uses the same height keys and rounding as GetConnPlateHeight but returns the distance
        /// between nuts. For example, h = 0.202 gives 0.09, and unlisted heights return 0.
        /// </summary>
        private double GetConnPlateDistBetweenNuts(ProfileChars Profile)
        {
            double Height = Convert.ToInt32(Profile[ProfileChar.h] * 1000);

            switch (Height)
            {
                case 142:
                case 150:
                    return 0.06;

                case 165:
                case 172:
                    return 0.07;

                case 202:
                case 220:
                    return 0.09;

                case 232:
                    return 0.114;

                case 262:
                    return 0.144;

                case 302:
                    return 0.184;

                case 342:
                    return 0.224;

                case 402:
                    return 0.284;

                case 432:
                    return 0.314;

                case 452:
                    return 0.334;
            }

            return 0;            
        }

        /// <summary>
        /// Left mirrors the cross-section across the vertical line through X and negates the length
        /// in front or back views. Right draws toward positive X.
        /// </summary>
        enum ProfileOrientation { Left = 0, Right = 1 }

        /// <summary>
        /// Draws a cross-section as two polygons spanning Y to Y + h. The upper half uses flange
        /// width Hp and lip height Lh. The lower half uses Dp and Ld, built with the same shape and
        /// then flipped vertically so both halves meet at mid-height.
        /// </summary>
        private void DrawProfileCross(Scene2D scene, double X, double Y, string ProfileName, ProfileOrientation Or, Brush color)
        {
            // Negates X about the origin before translation, so a Left profile extends to the left
            // of the anchor X.
            Func<List<System.Windows.Point>, List<System.Windows.Point>> mirror =
                (P) =>
                {
                    List<System.Windows.Point> A = new List<System.Windows.Point>();
                    for (int i = 0; i < P.Count; i++)
                    {
                        A.Add(new System.Windows.Point(-P[i].X, P[i].Y));
                    }
                    return A;
                };

            ProfileChars Profile = ProfileName?.GetProfileChars(this.CountryCode);
            double height = Profile[ProfileChar.h], width = Profile[ProfileChar.Hp], width2 = Profile[ProfileChar.Dp], height2 = Profile[ProfileChar.Lh], height3 = Profile[ProfileChar.Ld],
                Thickness = Profile[ProfileChar.t];

            // L is the length of the angled lip tip. It is 0.012 for C profiles and 0 for any
            // other type, in which case the tip points fall back onto the lip corner.
            double L = 0;
            if (ProfileName.GetProfileType(GetCountryCode()) == ProfileType.C) // Cee profil(bottomovej kratsi konec pod Z30 je uhlopricka dlhá 15mm
            {
                L = 0.012;
            }
            double uhol = 15;
            // Converts 15 degrees to radians (about 0.2618) for the lip-tip sine and cosine.
            uhol = uhol / 360 * (2 * Math.PI);
            double sqrt2 = Math.Sqrt(2);
            double sin = Math.Sin(uhol);
            double cos = Math.Cos(uhol);

            // Upper
            double lipHeight = height2;

            Func<List<System.Windows.Point>, List<System.Windows.Point>> upper =
                (P) =>
                {
                    List<System.Windows.Point> A = new List<System.Windows.Point>();
                    for (int i = 0; i < P.Count; i++)
                    {
                        A.Add(new System.Windows.Point(P[i].X + X, P[i].Y + Y));
                    }
                    return A;
                };

            // Maps each local y to Y + height − y. A point at y = 0 lands at Y + height, and a
            // point at y = height/2 lands at Y + height/2, where it meets the upper half.
            Func<List<System.Windows.Point>, List<System.Windows.Point>> lower =
                (P) =>
                {
                    List<System.Windows.Point> A = new List<System.Windows.Point>();
                    for (int i = 0; i < P.Count; i++)
                    {
                        A.Add(new System.Windows.Point(P[i].X + X, Y + height / 2 + height / 2 - P[i].Y));
                    }
                    return A;
                };

            // The polygon starts at the web's mid-height, runs down the web and out along the
            // flange to the lip, then returns inward by Thickness. It reads width and lipHeight
            // when called, so reassigning them before the second call changes the lower half.
            Func<List<System.Windows.Point>> profilePolygon =
                () =>
                new List<System.Windows.Point>()
                {
                    new System.Windows.Point(0,height/2),
                    new System.Windows.Point(0,0),
                    new System.Windows.Point(width,0),
                    new System.Windows.Point(width,lipHeight),
                    new System.Windows.Point(width-cos*L,lipHeight+sin*L),
                    new System.Windows.Point(width-cos*L-Thickness/sqrt2,lipHeight+sin*L-Thickness/sqrt2),
                    new System.Windows.Point(width-Thickness,lipHeight-Thickness/sqrt2),
                    new System.Windows.Point(width-Thickness,Thickness),
                    new System.Windows.Point(Thickness,Thickness),
                    new System.Windows.Point(Thickness,height/2)
                };
            List<System.Windows.Point> P1 = profilePolygon();
            if (Or == ProfileOrientation.Left)
            {
                P1 = mirror(P1);
            }

            // The upper half is added before width and lipHeight are switched to the lower-flange
            // values.
            scene.AddPolygon(upper(P1), Scene2D.DefaultPen, color);

            // Lower
            width = width2;
            // These must be set before the second profilePolygon call, because the builder reads
            // the current values of width and lipHeight.
            lipHeight = height3;

            List<System.Windows.Point> P2 = profilePolygon();
            if (Or == ProfileOrientation.Left)
            {
                P2 = mirror(P2);
            }

            scene.AddPolygon(lower(P2), Scene2D.DefaultPen, color);
        }

        /// <summary>
        /// Draws a profile's elevation of the given Length from X: a filled rectangle, its edges,
        /// lip lines in the back view, an open or closed far end, and optional white-painted
        /// notches. Nothing is drawn when the profile cannot be resolved.
        /// </summary>
        private void DrawProfileFrontBack(Scene2D scene, double X, double Y,
            double Length, string ProfileName, ProfileOrientation Or, ProfileView View, Brush color, bool Opened, System.Windows.Rect? topNotch, System.Windows.Rect? botNotch)
        {
            ProfileChars Profile = ProfileName?.GetProfileChars(this.CountryCode);
            // Without a profile there is nothing to draw.
            if (Profile is null)
                return;
            // Height2 holds the lower lip Ld and Height3 holds the upper lip Lh.
            double Height = Profile[ProfileChar.h], Height2 = Profile[ProfileChar.Ld], Height3 = Profile[ProfileChar.Lh];

            double Uhlopricka = 0;
            double Pas = 0;
            if (ProfileName.GetProfileType(GetCountryCode()) == ProfileType.C) // Cee profil(bottomovej kratsi konec pod Z30 je uhlopricka dlhá 15mm
            {
                Uhlopricka = 0.0031;
                Pas = 0.0031;
            }

            if (Or == ProfileOrientation.Left)
            {
                // A negative length draws the profile leftward. Rect built from two points
                // normalises itself, so the fill rectangle is still valid.
                Length = -Length;
            }

            // Outside of profile
            scene.AddRectangle(new Rect
            (
            new System.Windows.Point(X, Y),
            new System.Windows.Point(X + Length, Y + Height)
            ), Scene2D.TransparentPen, color
            );

            // Horizontal lines
            scene.AddLine(new System.Windows.Point(X, Y), new Point(X + Length, Y));
            scene.AddLine(new System.Windows.Point(X, Y + Height), new Point(X + Length, Y + Height));
            // Only the start edge at X is drawn here. The far end is drawn below as either a line
            // or a gradient, depending on Opened.
            scene.AddLine(new System.Windows.Point(X, Y), new Point(X, Y + Height));

            // The back view adds lip lines at Lh below the top and Ld above the bottom.
            if (View == ProfileView.Back)
            {
                scene.AddLine(new Point(X, Y + Height3), new Point(X + Length, Y + Height3));
                scene.AddLine(new Point(X, Y + Height - Height2), new Point(X + Length, Y + Height - Height2));

                scene.AddLine(new Point(X, Y + Height3 + Uhlopricka), new Point(X + Length, Y + Height3 + Uhlopricka));
                scene.AddLine(new Point(X, Y + Height - Height2 - Pas), new Point(X + Length, Y + Height - Height2 - Pas));
            }

            // An opened end covers the last tenth of the length with a gradient, extending 0.01
            // past the top and bottom. The brush is chosen by orientation because a negative
            // Length puts the far end on the other side.
            if (Opened)
            {
                Brush gradBrush;
                if (Or == ProfileOrientation.Left)
                {
                    gradBrush = WhiteTransHorGrad;
                }
                else
                {
                    gradBrush = TransWhitepHorGrad;
                }

                scene.AddRectangle
                (
                new System.Windows.Rect(new System.Windows.Point(X + Length * 0.9, Y - 0.01),
                new System.Windows.Point(X + Length, Y + Height + 0.01)),
                Scene2D.TransparentPen,
                gradBrush);
            }
            else
            {
                scene.AddLine(new Point(X + Length, Y), new Point(X + Length, Y + Height));
            }

            // The top notch uses only the Width and Height of topNotch and is anchored at the
            // start corner (X, Y). The white rectangle reaches back BoltShiftWithNotchX behind X
            // and WasherThickness above Y. side is +1 for Right and −1 for Left.
            if (topNotch.HasValue)
            {
                int side = (Or == ProfileOrientation.Right) ? 1 : -1;
                double notchWidth = topNotch.Value.Width;
                double topNotchX = X + side * notchWidth;
                double topNotchY = Y + topNotch.Value.Height;

                scene.AddRectangle
                    (
                    new System.Windows.Rect(
                    new System.Windows.Point(X - side * BoltShiftWithNotchX, Y - WasherThickness),
                    new System.Windows.Point(topNotchX, topNotchY)),
                    Scene2D.TransparentPen, Brushes.White
                    );

                
                scene.AddLine(new Point(X, topNotchY), new Point(topNotchX, topNotchY));
                scene.AddLine(new Point(topNotchX, topNotchY), new Point(topNotchX, Y));
            }

            // The bottom notch is placed at Location relative to (X, Y), with X mirrored by side.
            // For Right with location (0.02, 0.15), width 0.05 and height 0.03, it spans X + 0.02
            // to X + 0.07 and Y + 0.15 to Y + 0.18, and is whitened WasherThickness further down.
            if (botNotch.HasValue)
            {
                int side = (Or == ProfileOrientation.Right) ? 1 : -1;
                System.Windows.Point notchPosition = botNotch.Value.Location;
                double notchWidth = botNotch.Value.Width;
                double botNotchX = X + side * notchPosition.X;
                double botNotchX2 = botNotchX + side * notchWidth;
                double botNotchY = Y + notchPosition.Y;
                double botNotchY2 = botNotchY + botNotch.Value.Height;

                scene.AddRectangle
                    (
                    new System.Windows.Rect(
                    new System.Windows.Point(botNotchX - side * BoltShiftWithNotchX, botNotchY),
                    new System.Windows.Point(botNotchX2, botNotchY2 + WasherThickness)),
                    Scene2D.TransparentPen, Brushes.White
                    );

                scene.AddLine(new Point(botNotchX, botNotchY), new Point(botNotchX2, botNotchY));
                scene.AddLine(new Point(botNotchX2, botNotchY), new Point(botNotchX2, botNotchY2));
            }
        }

        /// <summary>
        /// Draws a nut face-on as an outer circle, a closed outline polygon and an inner circle,
        /// added to the scene in that order.
        /// </summary>
        private void DrawNutFront(Scene2D scene, double X, double Y, Brush color)
        {
            Pen pen = Scene2D.DefaultPen;
            // Uses Pythagoras on the nut diameter and thickness. For a diameter of 0.03 and a
            // thickness of 0.01, dd = √0.0008 ≈ 0.0283.
            double dd = Math.Sqrt(Math.Pow(NutOuterDiameter, 2) - Math.Pow(NutThickness, 2));
            IList<System.Windows.Point> hlavaMatice = 
                new List<System.Windows.Point>
                {
                    new System.Windows.Point(X - NutThickness, Y),
                    new System.Windows.Point(X - 0.0065, Y - dd / 2),
                    new System.Windows.Point(X + 0.0065, Y - dd / 2),
                    new System.Windows.Point(X + NutThickness, Y),
                    new System.Windows.Point(X + 0.0065, Y + dd / 2),
                    new System.Windows.Point(X - dd / 4, Y + dd / 2)
                }.Close();

            scene.AddCircle(new System.Windows.Point(X, Y), 0.015, pen, color);
            scene.AddPolygon(hlavaMatice, pen, color);
            scene.AddCircle(new System.Windows.Point(X, Y), 0.008, pen, color);
        }

        /// <summary>
        /// Draws a nut and washer side-on at bolt position X. For Left, the washer occupies X −
        /// WasherThickness to X and the nut starts BoltDiameter left of X. For Right, the washer
        /// starts at X and the nut starts after WasherThickness.
        /// </summary>
        private void DrawNutSide(Scene2D scene, double X, double Y, NutOrientation orientation, Brush color)
        {
            Pen pen = Scene2D.DefaultPen;
            double Xm = X, Xp = X;

            if (orientation == NutOrientation.Left)
            {
                Xm -= BoltDiameter;
            }
            else
            {
                Xm += WasherThickness;
            }

            // Matica
            scene.AddRectangle
                (
                new Rect(new System.Windows.Point(Xm, Y - NutThickness), 
                new System.Windows.Point(Xm + NutThickness, Y - NutThickness + NutOuterDiameter)),
                pen,
                color
                );
            // Marks the bolt axis across the nut at height Y.
            scene.AddLine(new System.Windows.Point(Xm, Y), new Point(Xm + NutThickness, Y));

            // Podlozka
            if (orientation == NutOrientation.Left)
            {
                Xp -= WasherThickness;
            }

            // The washer rectangle starts 0.015 above Y and spans WasherOuterDiameter downward.
            scene.AddRectangle
                (
                new Rect(new System.Windows.Point(Xp, Y - 0.015), 
                new System.Windows.Point(Xp + WasherThickness, Y - 0.015 + WasherOuterDiameter)),
                pen,
                color
                );
        }

        /// <summary>
        /// Draws the strut holder side-on: StrutHolderThickness wide, StrutHolderDiameter tall,
        /// starting DefaultSs above Y. For Left it is shifted 0.023 left of X; for Right it starts
        /// after WasherThickness.
        /// </summary>
        private void DrawStrutHolder(Scene2D scene, double X, double Y, NutOrientation orientation, Brush color)
        {
            Pen pen = Scene2D.DefaultPen;
            double Xs = X;

            if (orientation == NutOrientation.Left)
            {
                Xs -= 0.023;
            }
            else
            {
                Xs += WasherThickness;
            }

            scene.AddRectangle
                (
                new Rect(new System.Windows.Point(Xs, Y - DefaultSs), 
                new System.Windows.Point(Xs + StrutHolderThickness, Y - DefaultSs + StrutHolderDiameter)),
                pen,
                color
                );
        }

        

        public override CombinationsAndLoadCases GetCombinationData()
        {
            return this.CombinationsAndLoadCases;
        }

        /// <summary>
        /// Opens the combination dialog with only the floor structure's combinations, using a fixed
        /// altitude of 400 and downward deflection. Settings are passed by ref, so the dialog's
        /// edits come back in settings.
        /// </summary>
        public override void CombinationSettings()
        {
            MezzanineFloorsData model = this.GetModel();
            IDictionary<CombinationStructure, CombinationsAndLoadCases> clsByStructure = new Dictionary<CombinationStructure, CombinationsAndLoadCases>();
           
            IDialogService dialogService = this.ServiceLocator.GetInstance<IDialogService>();

            clsByStructure.Add(CombinationStructure.Floor, this.CombinationsAndLoadCases);

            double Altitude = 400;
            LoadCaseSettings settings = new LoadCaseSettings()
            {
                Altitude = Altitude,
                OneRoofBuilding_SK = model.CombinationsAndLoadCases.OneRoofBuilding_SK,
                Psi1AndPsi2_SK = model.CombinationsAndLoadCases.Psi1AndPsi2_SK,

                DeflectionDirection = DeflectionDirection.Downwards
            };

            var loadCases = GetAvailableLoadCases(false, model);

            if (dialogService.ShowCombinationDialog(model.CountryCode, "UM_Floor", ref settings, loadCases, clsByStructure, CombinationStructure.Floor))
            {
                // On confirmation, results are hidden and cleared so nothing computed with the
                // earlier combinations stays shown. The SK options are then copied back into the
                // model.
                this.ResultsVisibility = Visibility.Collapsed;
                this.Results = null;

                model.CombinationsAndLoadCases.OneRoofBuilding_SK = settings.OneRoofBuilding_SK;
                model.CombinationsAndLoadCases.Psi1AndPsi2_SK = settings.Psi1AndPsi2_SK;

                // Raised so the UI re-reads the label, since the dialog may have changed
                // UserCombinations.
                this.RaisePropertyChanged("UserCombinationUsed");
            }
        }

        /// <summary>
        /// Returns the user-combination notice only when combinations exist and UserCombinations is
        /// set, and an empty string otherwise.
        /// </summary>
        public string UserCombinationUsed
        {
            get
            {
                if (CombinationsAndLoadCases == null)
                {
                    return string.Empty;
                }

                return CombinationsAndLoadCases.UserCombinations ? Resources.Properties.Resources.COMBI_UserCombinationUsed : string.Empty;
            }
        }


    }
}
