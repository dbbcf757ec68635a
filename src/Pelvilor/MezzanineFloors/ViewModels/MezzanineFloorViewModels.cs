/*
 * Draws a side-on cross-section of floor beams attached along a girder, with side A drawn above
 * the reference line Y and side B below it, into a Scene2D. DrawBeams walks the spacing lists
 * BeamsA and BeamsB in step by running position. It calls DrawBeam for each beam and
 * DrawBeamDimension for each spacing, then adds the end, last-spacing and total-length dimensions.
 * Every dimension is bound back to this view model (Source = this), so editing a dimension in the
 * scene writes the entry or property it names. Walls and EditBothSidesOfStructure decide which
 * outer dimensions are shown or enabled and whether side B items get real ids.
 */
using System;
using System.Windows.Media;
using System.Windows;
using Pelvilor.DataModel;
using System.Windows.Data;
using Pelvilor.CalcController.MezzanineFloors;
using System.Linq;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.Common;

namespace Pelvilor.MezzanineFloors.ViewModels
{
    /// <summary>
	///     Třída ViewModel obsahující nevizuální data modulu podesty.
	/// </summary>
	public partial class MezzanineFloorViewModel : ModuleViewModel<MezzanineFloorsData>
    {
        //parametry pro kreslení v rezu
        private void DrawBeams(Scene2D scene, double X, double Y, FloorStructureTypeEnum FloorStructureType, Brush color)
        {
            // Half of this first pillow value is the offset of each end beam beyond the girder
            // ends, and it also stretches the first and last spacing dimensions.
            double pillowLength = ProfilePillow.Values[0];
            // Girder structure height; side A beams sit this far above Y and side B beams this far
            // below it.
            var heightOfStruct = ProfileGirderStructure[ProfileChar.H];
            // Tolerance for treating an A position and a B position as the same point, so that
            // rounding in the running sums does not split one shared joint into two.
            double epsilon = 0.001;

            // Indices into the spacing lists; each advances only when its side's beam has been
            // drawn in the loop below.
            int At = 0; //index beamu v A
            int Bt = 0; //index beamu v B
            // Joint label counter, appended to JoinShort and mixed into the connection ids; it
            // grows by one on every loop pass whichever branch runs.
            int SerialNrOfJoinPart = 2;

            // Running positions along the girder are sums of spacings, e.g. BeamsA spacings 1.0
            // and 1.5 place beams at 1.0 and 2.5.
            double CumulDimA = BeamsA[At];
            double CumulDimB = BeamsB[Bt];

            // Position of the previous beam on each side, used as the start of the next spacing
            // dimension.
            double oldCumulDimA = 0;
            double oldCumulDimB = 0;

            // Both sides use a right-hand plate and nothing below changes it, so DrawBeam always
            // takes its Right branch from here.
            BeamPlateOrientation BeamsPlateOr = BeamPlateOrientation.Right;
            BeamPlateOrientation BeamsPlateOrB = BeamPlateOrientation.Right;
            // With one side only, side B starts exhausted and at infinity, so the shared and
            // B-only branches never match and every pass takes the A-only branch.
            if (FloorStructureType == FloorStructureTypeEnum.OneSide)
            {
                Bt = BeamsB.Count;
                CumulDimB = double.PositiveInfinity;
            }

            // End beams at both girder ends of side A, each placed half a pillow outside the
            // girder, with ids 1 and 2 and the matching Walls entries.
            DrawFirstBeam(scene, 0 - pillowLength / 2, Y - heightOfStruct - GirderConnPlateThickness / 2, BeamDistToGirderA, BeamsA.GetProfileName(At), 1, BeamsOrientation.Up, color, Walls[0]);
            DrawFirstBeam(scene, 0 + GirderLength + pillowLength / 2, Y - heightOfStruct - GirderConnPlateThickness / 2, BeamDistToGirderA, BeamsA.GetProfileName(At), 2, BeamsOrientation.Up, color, Walls[1]);

            //Kreslení trámu na druhé straně
            if (FloorStructureType == FloorStructureTypeEnum.BothSides)
            {
                // While both sides are edited together, the side B end beams get id -1 instead of
                // 3 and 4.
                DrawFirstBeam(scene, 0 - pillowLength / 2, Y + heightOfStruct - GirderConnPlateThickness / 2, BeamDistToGirderB, BeamsB.GetProfileName(Bt), EditBothSidesOfStructure ? -1 : 3, BeamsOrientation.Down, color, Walls[2]);
                DrawFirstBeam(scene, 0 + GirderLength + pillowLength / 2, Y + heightOfStruct - GirderConnPlateThickness / 2, BeamDistToGirderB, BeamsB.GetProfileName(Bt), EditBothSidesOfStructure ? -1 : 4, BeamsOrientation.Down, color, Walls[3]);
            }

            //Cyklus pro vykreslení nosníků z collections
            while (At < BeamsA.Count || Bt < BeamsB.Count)
            {
                //Podmínky pro vykreslení společného spoje na obou stranách, vykreslení pouze na stěně na jedné straně
                if (Math.Abs(CumulDimA - CumulDimB) < epsilon && At < BeamsA.Count && Bt < BeamsB.Count)
                {
                    // Shared joint: both sides have a beam at the same position, so both are drawn
                    // with one connection id and one joint label, which is shown only on side A.
                    string JoinDescriptionA = BeamsA.GetDescOfBeam(At);
                    string JoinDescriptionB = BeamsB.GetDescOfBeam(Bt);
                    string JoinDescriptionSpec = Pelvilor.Resources.Properties.Resources.JoinShort + SerialNrOfJoinPart.ToString();

                    // Connection id for a shared joint, e.g. At 1, Bt 2, serial 3 gives 1000000 +
                    // 20000 + 300 + 99 = 1020399.
                    DrawBeam(scene, CumulDimA, Y - heightOfStruct - GirderConnPlateThickness / 2, BeamDistToGirderA, BeamsA.GetPlateThickness(At), BeamsA.GetProfileName(At), At, Bt * 10000 + At * 1000000 + SerialNrOfJoinPart * 100 + 99,
                        BeamsOrientation.Up, BeamsPlateOr, JoinDescriptionA, JoinDescriptionSpec, color);

                    // Side B beam ids are offset by 50 from side A ids; -1 while both sides are
                    // edited together, which DrawBeam turns into a grey removing button.
                    int id = EditBothSidesOfStructure ? -1 : Bt + 50;
                    // Same connection id as the side A call, so both halves of the joint carry one
                    // tag.
                    DrawBeam(scene, CumulDimB, Y + heightOfStruct + GirderConnPlateThickness / 2, BeamDistToGirderB, BeamsB.GetPlateThickness(Bt), BeamsB.GetProfileName(Bt), id, Bt * 10000 + At * 1000000 + SerialNrOfJoinPart * 100 + 99,
                        BeamsOrientation.Down, BeamsPlateOrB, JoinDescriptionB, "", color);

                    //kototy nosníků
                    if (At == 0)
                    {
                        // Before the first beam, an editable load-width dimension runs left from
                        // the pillow edge; it is left out when Walls[0] is set.
                        var vb = new ValidationBinding("BeamsA.LoadWidthOfFirstBeam") { Source = this, Mode = BindingMode.TwoWay, Converter = UnitConverters.GLConverter };
                        if (!Walls[0])
                            scene.AddDimension(new Point(-BeamsCroppedLength * 3 / 4, Y - heightOfStruct - BeamsCroppedLength),
                                new Point(0 - pillowLength / 2, Y - heightOfStruct - BeamsCroppedLength), 22, false, DimTextPosition.Above, vb, null, FontSizeWhole, Scene2D.DefaultPen, DimParameterColor, null, DimEndings.End, renderSpec: SceneItemRenderSpecification.SimpleSymmetry,
                            tooltip: Pelvilor.Resources.Properties.Resources.PreviousBeamDimensionToolTip, enebled: !Walls[0]);
                    }

                    // The first spacing dimension starts at the pillow edge (-pillowLength / 2)
                    // instead of 0, e.g. pillow 0.2 and spacing 1.0 span -0.1 to 1.0.
                    double addForStarting = 0;
                    if (At == 0) addForStarting = pillowLength / 2;
                    DrawBeamDimension(scene, oldCumulDimA - addForStarting, CumulDimA, Y - heightOfStruct - BeamsCroppedLength, "", "BeamsA", At, DimTextPosition.Above, MainColor, DimParameterColor);

                    if (Bt == 0)
                    {
                        // Side B's leading load-width dimension appears only when side B is edited
                        // on its own and Walls[2] is clear.
                        var vb = new ValidationBinding("BeamsB.LoadWidthOfFirstBeam") { Source = this, Mode = BindingMode.TwoWay, Converter = UnitConverters.GLConverter };                        
                        if (EditBothSidesOfStructure == false && !Walls[2])
                            scene.AddDimension(new Point(-BeamsCroppedLength * 3 / 4, Y + heightOfStruct + BeamsCroppedLength),
                                new Point(0 - pillowLength / 2, Y + heightOfStruct + BeamsCroppedLength), 22, false, DimTextPosition.Below, vb, null, FontSizeWhole, Scene2D.DefaultPen, DimParameterColor, null, DimEndings.Start, renderSpec: SceneItemRenderSpecification.SimpleSymmetry,
                                tooltip: Pelvilor.Resources.Properties.Resources.PreviousBeamDimensionToolTip, enebled: !EditBothSidesOfStructure && !Walls[2]);
                    }
                    // The side B spacing reuses addForStarting, which is set from At, and is
                    // enabled only when side B is edited on its own.
                    DrawBeamDimension(scene, oldCumulDimB - addForStarting, CumulDimB, Y + heightOfStruct + BeamsCroppedLength, "", "BeamsB", Bt, DimTextPosition.Below, MainColor, DimParameterColor, EditBothSidesOfStructure == false);

                    // Both sides advance together; the old positions become the start of the next
                    // spacing dimensions.
                    oldCumulDimA = CumulDimA;
                    oldCumulDimB = CumulDimB;
                    CumulDimA += BeamsA[++At];
                    CumulDimB += BeamsB[++Bt];
                    //změnil se join se změnou nosníků
                    SerialNrOfJoinPart++;
                }
                // kreslení spoje jen na straně A
                else if (CumulDimA < CumulDimB + epsilon && At < BeamsA.Count)
                {
                    // Side A alone reaches the next position, strictly before B or with B
                    // exhausted.
                    string JoinDescriptionA = BeamsA.GetDescOfBeam(At);
                    string JoinDescriptionSpec = Pelvilor.Resources.Properties.Resources.JoinShort + SerialNrOfJoinPart.ToString();
                    int BeamId = At;
                    // A-only connection id, e.g. At 1, serial 3 gives 1000000 + 300 + 990099 =
                    // 1990399.
                    int ConnId = At * 1000000 + SerialNrOfJoinPart * 100 + 990099;

                    DrawBeam(scene, CumulDimA, Y - heightOfStruct - GirderConnPlateThickness / 2, BeamDistToGirderA, BeamsA.GetPlateThickness(At), BeamsA.GetProfileName(At), BeamId, ConnId,
                        BeamsOrientation.Up, BeamsPlateOr, JoinDescriptionA, JoinDescriptionSpec, color);

                    if (At == 0)
                    {
                        var vb = new ValidationBinding("BeamsA.LoadWidthOfFirstBeam") { Source = this, Mode = BindingMode.TwoWay, Converter = UnitConverters.GLConverter };
                        if (!Walls[0])
                            scene.AddDimension(new Point(-BeamsCroppedLength * 3 / 4, Y - heightOfStruct - BeamsCroppedLength),
                                new Point(0 - pillowLength / 2, Y - heightOfStruct - BeamsCroppedLength), 22, false, DimTextPosition.Above, vb, null, FontSizeWhole, Scene2D.DefaultPen, DimParameterColor, null, DimEndings.End, renderSpec: SceneItemRenderSpecification.SimpleSymmetry,
                                tooltip: Pelvilor.Resources.Properties.Resources.PreviousBeamDimensionToolTip);
                        // The first spacing on side A starts at the pillow edge, as in the shared
                        // branch.
                        DrawBeamDimension(scene, oldCumulDimA - pillowLength / 2, CumulDimA, Y - heightOfStruct - BeamsCroppedLength, "", "BeamsA", At, DimTextPosition.Above, MainColor, DimParameterColor);
                    }
                    else
                    {
                        // Later spacings span exactly from the previous beam to this one.
                        DrawBeamDimension(scene, oldCumulDimA, CumulDimA, Y - heightOfStruct - BeamsCroppedLength, "", "BeamsA", At, DimTextPosition.Above, MainColor, DimParameterColor);
                    }

                    oldCumulDimA = CumulDimA;
                    CumulDimA += BeamsA[++At];
                    SerialNrOfJoinPart++;
                }
                // kreslení spoje jen na straně B
                else if (Bt < BeamsB.Count)
                {
                    // Remaining case: only side B has a beam here.
                    string JoinDescriptionB = BeamsB.GetDescOfBeam(Bt);
                    string JoinDescriptionSpec = Pelvilor.Resources.Properties.Resources.JoinShort + (SerialNrOfJoinPart).ToString();
                    int id = EditBothSidesOfStructure ? -1 : Bt + 50;
                    // B-only connection id, e.g. Bt 2, serial 3 gives 20000 + 300 + 99000099 =
                    // 99020399.
                    int ConnId = Bt * 10000 + SerialNrOfJoinPart * 100 + 99000099;

                    DrawBeam(scene, CumulDimB, Y + heightOfStruct + GirderConnPlateThickness / 2, BeamDistToGirderB, BeamsB.GetPlateThickness(Bt), BeamsB.GetProfileName(Bt), id, ConnId,
                        BeamsOrientation.Down, BeamsPlateOrB, JoinDescriptionB, JoinDescriptionSpec, color);

                    if (Bt == 0)
                    {
                        var vb = new ValidationBinding("BeamsB.LoadWidthOfFirstBeam") { Source = this, Mode = BindingMode.TwoWay, Converter = UnitConverters.GLConverter };
                        // Unlike the shared branch, this leading dimension is added whatever
                        // Walls[2] holds and is only disabled while both sides are edited
                        // together.
                        scene.AddDimension(new Point(-BeamsCroppedLength * 3 / 4, Y + heightOfStruct + BeamsCroppedLength),
                            new Point(0 - pillowLength / 2, Y + heightOfStruct + BeamsCroppedLength), 22, false, DimTextPosition.Below, vb, null, FontSizeWhole, Scene2D.DefaultPen, DimParameterColor, null, DimEndings.Start, renderSpec: SceneItemRenderSpecification.SimpleSymmetry,
                            tooltip: Pelvilor.Resources.Properties.Resources.PreviousBeamDimensionToolTip, enebled: !EditBothSidesOfStructure);
                        DrawBeamDimension(scene, oldCumulDimB - pillowLength / 2, CumulDimB, Y + heightOfStruct + BeamsCroppedLength, "", "BeamsB", Bt, DimTextPosition.Below, MainColor, DimParameterColor, Enabled: !EditBothSidesOfStructure);
                    }
                    else
                    {
                        DrawBeamDimension(scene, oldCumulDimB, CumulDimB, Y + heightOfStruct + BeamsCroppedLength, "", "BeamsB", Bt, DimTextPosition.Below, MainColor, DimParameterColor, Enabled: !EditBothSidesOfStructure);
                    }
                    oldCumulDimB = CumulDimB;
                    // Only side B advances; side A's position is left for a later pass.
                    CumulDimB += BeamsB[++Bt];
                    SerialNrOfJoinPart++;
                }
                else
                {
                    // Ends the loop when neither side can advance, so it cannot run on without
                    // drawing.
                    break;
                }
            }
            //Poslední rozměr pro trámy bez rámů
            ValidationBinding vbLast = new ValidationBinding("LastDimensionA") { Source = this, Mode = BindingMode.OneWay, Converter = UnitConverters.GLConverter };
            // After the loop, oldCumulDimA is the last beam and CumulDimA lies one spacing
            // further; the closing dimension runs to that point plus half a pillow, shown
            // read-only from LastDimensionA.
            var vbLastBeam = new ValidationBinding("BeamsA.LoadWidthOfLastBeam") { Source = this, Mode = BindingMode.TwoWay, Converter = UnitConverters.GLConverter };
            scene.AddDimension(new Point(oldCumulDimA, Y - heightOfStruct - BeamsCroppedLength), new Point(CumulDimA + pillowLength / 2, Y - heightOfStruct - BeamsCroppedLength), 22,
                false, DimTextPosition.Above, vbLast, null, FontSizeWhole, Scene2D.DefaultPen, MainColor, DimParameterColor, renderSpec: SceneItemRenderSpecification.SimpleSymmetry, enebled: true);
            // Trailing load-width dimension past the far end, editable and added only when
            // Walls[1] is clear.
            if (!Walls[1]) scene.AddDimension(new Point(CumulDimA + pillowLength / 2, Y - heightOfStruct - BeamsCroppedLength), new Point(CumulDimA + BeamsCroppedLength * 3 / 4 + pillowLength / 2, Y - heightOfStruct - BeamsCroppedLength), 22,
                    false, DimTextPosition.Above, vbLastBeam, null, FontSizeWhole, Scene2D.DefaultPen, DimParameterColor, null, DimEndings.Start, renderSpec: SceneItemRenderSpecification.SimpleSymmetry, tooltip: Pelvilor.Resources.Properties.Resources.NextBeamDimensionToolTip, enebled: !Walls[1]);

            if (FloorStructureType == FloorStructureTypeEnum.BothSides)
            {
                // Side B's closing dimensions repeat the side A pattern below the line; they exist
                // only for both-sided structures and are disabled while both sides are edited
                // together.
                vbLast = new ValidationBinding("LastDimensionB") { Source = this, Mode = BindingMode.OneWay, Converter = UnitConverters.GLConverter };
                vbLastBeam = new ValidationBinding("BeamsB.LoadWidthOfLastBeam") { Source = this, Mode = BindingMode.TwoWay, Converter = UnitConverters.GLConverter };
                scene.AddDimension(new Point(oldCumulDimB, Y + heightOfStruct + BeamsCroppedLength), new Point(CumulDimB + pillowLength / 2, Y + heightOfStruct + BeamsCroppedLength), 22,
                    false, DimTextPosition.Below, vbLast, null, FontSizeWhole, Scene2D.DefaultPen, MainColor, DimParameterColor, renderSpec: SceneItemRenderSpecification.SimpleSymmetry, enebled: !EditBothSidesOfStructure);
                if (!Walls[3] && !EditBothSidesOfStructure) scene.AddDimension(new Point(CumulDimB + pillowLength / 2, Y + heightOfStruct + BeamsCroppedLength), new Point(CumulDimB + BeamsCroppedLength * 3 / 4, Y + heightOfStruct + BeamsCroppedLength), 22,
                        false, DimTextPosition.Below, vbLastBeam, null, FontSizeWhole, Scene2D.DefaultPen, DimParameterColor, null, DimEndings.End, renderSpec: SceneItemRenderSpecification.SimpleSymmetry, tooltip: Pelvilor.Resources.Properties.Resources.NextBeamDimensionToolTip, enebled: !Walls[3] && !EditBothSidesOfStructure);
            }

            //Výpočet délky A
            ValidationBinding vb2 = new ValidationBinding("FloorBeamLengthA") { Source = this, Mode = BindingMode.TwoWay, Converter = UnitConverters.GLConverter };
            // Vertical dimension from Y up to side A's dimension line, placed one pillow left of X
            // and bound two-way to FloorBeamLengthA.
            scene.AddDimension(new Point(X - pillowLength, Y), new Point(X - pillowLength, Y - heightOfStruct - BeamsCroppedLength), 22, false, DimTextPosition.Above, vb2, null, FontSizeWhole, Scene2D.DefaultPen, MainColor, null, DimEndings.Start,
                    renderSpecification: SceneItemRenderSpecification.SimpleSymmetry);

            if (FloorStructureType == FloorStructureTypeEnum.BothSides)
            {
                //Výpočet délky B
                vb2 = new ValidationBinding("FloorBeamLengthB") { Source = this, Mode = BindingMode.TwoWay, Converter = UnitConverters.GLConverter };
                // The same vertical dimension downward for side B, bound to FloorBeamLengthB.
                scene.AddDimension(new Point(X - pillowLength, Y), new Point(X - pillowLength, Y + heightOfStruct + BeamsCroppedLength), 22, false, DimTextPosition.Above, vb2, null, FontSizeWhole, Scene2D.DefaultPen, MainColor, null, DimEndings.End,
                        renderSpecification: SceneItemRenderSpecification.SimpleSymmetry);
            }
        }

        /// <summary>
        /// Adds one horizontal dimension from X1 to X2 at height Y; its main value binds two-way to
        /// entry Index of the named collection, e.g. "BeamsA[3]", so editing it changes that
        /// spacing.
        /// </summary>
        private void DrawBeamDimension(Scene2D scene, double X1, double X2, double Y, string ParameterName, string BeamCollName, int Index,
            DimTextPosition DimensionOrientation, Brush color, Brush parameterColor, bool Enabled = true)
        {
            ValidationBinding vbpar;
            // An empty parameter name gives no second binding; every call in DrawBeams passes "",
            // so only the collection binding is used there.
            if (!string.IsNullOrEmpty(ParameterName))
            {
                vbpar = new ValidationBinding(ParameterName) { Source = this, Mode = BindingMode.TwoWay, Converter = UnitConverters.GLConverter };
            }
            else
            {
                vbpar = null;
            }

            ValidationBinding vb;
            // With an empty collection name the dimension gets no value binding at all.
            if (BeamCollName != string.Empty)
            {
                vb = new ValidationBinding(BeamCollName + "[" + Index.ToString() + "]") { Source = this, Mode = BindingMode.TwoWay, Converter = UnitConverters.GLConverter };
            }
            else { vb = null; }



            scene.AddDimension(new Point(X1, Y), new Point(X2, Y), 22, false, DimensionOrientation, vb, vbpar, FontSizeWhole,
                Scene2D.DefaultPen, color, parameterColor, renderSpec: SceneItemRenderSpecification.SimpleSymmetry, enebled: Enabled);
        }

        /// <summary>
        /// Draws one beam stub beside the girder at position X, pointing away from Y upward (Up) or
        /// downward, with its connecting plate, labels, a removing button and a transparent hit
        /// area tagged with ConnId.
        /// </summary>
        private void DrawBeam(Scene2D scene, double X, double Y, double DistanceToGirder, double ConnPlateThickness, string ProfileBeamName, int BeamId, int ConnId,
            BeamsOrientation BeamOr, BeamPlateOrientation PlateOr, string BeamDesc, string ConnDesc, Brush color)
        {
            // ProfileBeamName must not be null, because the characteristics are read straight
            // after this lookup.
            var profilechars = ProfileBeamName != null ? ProfilesExtensions.GetProfileChars(ProfileBeamName, CountryCode) : null;

            // The girder structure profile gives the depth that the hit area reaches across.
            ProfileChars profilechars_beamstructure = ProfileGirderStructureName?.GetProfileChars(CountryCode);

            // The beam profile's H is its width in this view, spread half to each side of X.
            var thickness = profilechars[ProfileChar.H];
            // Despite its name, this value is the profile's R1 characteristic. It offsets the
            // connection plate from the beam edge; the section tables hold no R1 column, so it is 0.
            var epsilon = profilechars.Values.ElementAtOrDefault((int)ProfileChar.R1);
            // The hit area below extends by this height across the girder.
            var heightOfStruct = profilechars_beamstructure[ProfileChar.H];

            //Kreslení nosníku nahoře
            if (BeamOr == BeamsOrientation.Up)
            {
                // The removing button is red for a real beam id and light grey for negative ids,
                // such as the -1 used while both sides are edited together.
                DrawRemovingButton(scene, X + thickness / 2, Y - BeamsCroppedLength / 2, BeamId, BeamOr, new Pen(brush: (BeamId >= 0) ? Brushes.Red : Brushes.LightGray, Scene2D.DefaultPen.Thickness));
                //kreslení spoje trámu a průvlaku
                scene.AddRectangle(new Rect(new Point(X - thickness / 2, Y - DistanceToGirder), new Point(X + thickness / 2, Y - BeamsCroppedLength)), new Pen(Brushes.Transparent, 0), color);
                // Edge line where the beam stub ends next to the girder, DistanceToGirder from Y.
                scene.AddLine(new Point(X - thickness / 2, Y - DistanceToGirder), new Point(X + thickness / 2, Y - DistanceToGirder));
                //lišta spoje navíc na trámu
                scene.AddLine(new Point(X - thickness / 2, Y - DistanceToGirder), new Point(X - thickness / 2, Y - BeamsCroppedLength));
                scene.AddLine(new Point(X + thickness / 2, Y - DistanceToGirder), new Point(X + thickness / 2, Y - BeamsCroppedLength));

                //kreslení spojovací lišty
                Point point;
                // A right plate is aligned to the beam's right edge minus epsilon and its own
                // thickness, and a left plate to the left edge plus epsilon.
                if (PlateOr == BeamPlateOrientation.Right)
                {
                    point = new Point(X + thickness / 2 - epsilon - ConnPlateThickness, Y - DistanceToGirder);
                }
                else
                {
                    point = new Point(X - thickness / 2 + epsilon, Y - DistanceToGirder);
                }
                // The plate bridges the DistanceToGirder gap between the beam stub and the girder
                // line at Y.
                scene.AddRectangle(new Rect(point, new Size(ConnPlateThickness, DistanceToGirder)), Scene2D.DefaultPen, brush: color);
                //text trámu
                scene.AddText(BeamDesc, new Point(X, Y - BeamsCroppedLength), 15, Brushes.Black, new SolidColorBrush(Color.FromArgb(250, 250, 250, 250)), null, Alignment.TopCenter);
                //text spoje
                bool enabled = ConnId != 0;
                // The joint label is clickable and tagged only when ConnId is non-zero; its
                // background alpha is 0, so only the text shows.
                scene.AddText(" " + ConnDesc, new Point(X + thickness / 2, Y - 0.01), 12, MainColor, new SolidColorBrush(Color.FromArgb(0, 250, 250, 250)), null, Alignment.BottomLeft, enabled, ConnId);

                //nevykreslený polygon pro mišku v návrhovém režimu
                scene.AddRectangle(new Rect(new Point(X - thickness / 2, Y - DistanceToGirder),
                    new Point(X + thickness / 2, Y + heightOfStruct)), new Pen(Brushes.Transparent, 0), Brushes.Transparent, enabled, ConnId);
            }
            else
            {
                // Downward beam: the same drawing mirrored below Y, so every vertical offset
                // changes sign.
                DrawRemovingButton(scene, X + thickness / 2, Y + BeamsCroppedLength / 2, BeamId, BeamOr, new Pen(brush: (BeamId >= 0) ? Brushes.Red : Brushes.LightGray, Scene2D.DefaultPen.Thickness));
                //kreslení spoje trámu a průvlaku
                scene.AddRectangle(new Rect(new Point(X - thickness / 2, Y + DistanceToGirder), new Point(X + thickness / 2, Y + BeamsCroppedLength)), new Pen(Brushes.Transparent, 0), color);
                scene.AddLine(new Point(X - thickness / 2, Y + DistanceToGirder), new Point(X + thickness / 2, Y + DistanceToGirder));

                //lišta spoje navíc na trámu
                scene.AddLine(new Point(X - thickness / 2, Y + DistanceToGirder), new Point(X - thickness / 2, Y + BeamsCroppedLength));
                scene.AddLine(new Point(X + thickness / 2, Y + DistanceToGirder), new Point(X + thickness / 2, Y + BeamsCroppedLength));

                Point point;
                if (PlateOr == BeamPlateOrientation.Right)
                {
                    // Here the plate rectangle starts at Y and grows downward by DistanceToGirder.
                    point = new Point(X + thickness / 2 - epsilon - ConnPlateThickness, Y);
                }
                else
                {
                    point = new Point(X - thickness / 2 + epsilon, Y);
                }
                // Same plate size as the upward case; only the anchor point differs.
                scene.AddRectangle(new Rect(point, new Size(ConnPlateThickness, DistanceToGirder)), Scene2D.DefaultPen, brush: color);
                //text trámu
                scene.AddText(BeamDesc, new Point(X, Y + BeamsCroppedLength), 15, Brushes.Black, new SolidColorBrush(Color.FromArgb(250, 250, 250, 250)), null, Alignment.BottomCenter);
                //text spoje
                scene.AddText(" " + ConnDesc, new Point(X + thickness / 2, Y + 0.01), 12, MainColor, new SolidColorBrush(Color.FromArgb(0, 250, 250, 250)), null, Alignment.TopRight, true, tag: ConnId);

                //nevykreslený polygon pro mišku v návrhovém režimu
                scene.AddRectangle(new Rect(new Point(X - thickness / 2, Y - heightOfStruct),
                    new Point(X + thickness / 2, Y + DistanceToGirder)), new Pen(Brushes.Transparent, 0), Brushes.Transparent, true, ConnId);

            }
        }
    }
}
