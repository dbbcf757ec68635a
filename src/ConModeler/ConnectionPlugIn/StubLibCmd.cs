/*
 * Edits a beam stub operation in the connection editor by mapping its stored property values to
 * and from BeamSegmentStubData, and reuses an inner Plate2PlateLibCmd for the plate-to-plate part
 * of the same operation. CreateMyDefine registers the inner command's properties first and then
 * the stub's own group and fields into the same definition. InitializeOperation writes starting
 * values and then calls CleanUpDefaultValues, which derives weld sizes, plate thickness and
 * material from the selected member. MyValidate hides fields that the chosen profile type or
 * switches make irrelevant and then defers to the inner command. FromCM and ToCM copy values in
 * both directions and pass the Plate2Plate sub-data through the inner command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CI;
using CI.Mathematics;
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
    [Guid("eb8a86f6-89cc-4060-9cd1-82fc24eb5c1e")]
    public class StubLibCmd : LibCommandItem<BeamSegmentStubData>
    {
        /// <summary>
        /// Inner command that owns the plate-to-plate properties; define, validation, version
        /// update, conversion and anchoring data all forward to it, so both sets of properties
        /// share one LibItemData.
        /// </summary>
        Plate2PlateLibCmd plt2PlateLibCmd;

        /// <summary>
        /// Property IDs for the stub's own fields; MyValidate and the read/write calls address
        /// fields by these numbers, so values already written under an old number would no longer
        /// be read back after a change.
        /// </summary>
        public enum myID
        {
            StubMainGroup = 300,

            ExplodeToPlates = 301,
            InclinationTop = 302,
            InclinationBottom = 303,
            InclinationLeft = 304,
            InclinationRight = 305,

            StubSymmetry = 306,
            Version = 307,

            StubPltThickness = 308,

            StubProfileType = 309,
            Css = 310,
            EccY = 311,
            EccZ = 312,
        }

        public StubLibCmd(IConnectionEditorContextProvider contextProvider)
            : base(contextProvider)
        {
            // The inner command uses the same context provider, so both work on the same
            // connection model.
            plt2PlateLibCmd = new Plate2PlateLibCmd(contextProvider);
        }

        public override void CreateMyDefine(LibItemDefine def)
        {
            // Member1Name is set before the inner define runs, so the inner command has this
            // caption when it registers its member field.
            plt2PlateLibCmd.Member1Name = Resources.Member;
            plt2PlateLibCmd.CreateMyDefine(def);
            def.AddGroupe((int)myID.StubMainGroup, SyneLin.Connections.Properties.Resources.CmdName_Stub, string.Empty);
            // The profile type drives visibility in MyValidate: only CSSProfile shows Css and the
            // eccentricities, and NotDefined also hides every plate field.
            def.AddEnum<StubProfileType>((int)myID.StubProfileType, Resources.TypeCaption,
                    Resources.TypeCaption,
                    default(StubProfileType), LibCmdDefines.StubProfileTypeDefine);

            def.AddObject((int)myID.Css, Resources.Cmd_Beam_Css, Resources.Cmd_Beam_CssTT, new CssOpCmdProp(), true, TypeUnit.Length);
            def.AddDouble((int)myID.EccY, Resources.Cmd_Beam_Offset_ey, Resources.Cmd_Beam_Offset_ey_TT, 0, TypeUnit.Length);
            def.AddDouble((int)myID.EccZ, Resources.Cmd_Beam_Offset_ez, Resources.Cmd_Beam_Offset_ez_TT, 0, TypeUnit.Length);

            def.AddBool((int)myID.ExplodeToPlates, Resources.Cmd_Stub_Explode, Resources.Cmd_Stub_ExplodeTT, false);

            // Thickness is stored as a plate cross-section object built from text; FromCM writes
            // it in the same text form, scaled by 1000.
            def.AddObject((int)myID.StubPltThickness, Resources.ThicknessCaption, Resources.Cmd_Plt_ThicknessTT, SimpleCssFactory.Plate_T("0"), true, TypeUnit.Thickness);
            // Symmetry defaults to true, and in that case ToCM copies the bottom and right
            // inclinations to top and left.
            def.AddBool((int)myID.StubSymmetry, Resources.IsSymmetricalCaption, Resources.IsSymmetricalCaptionTT, true);

            def.AddDouble((int)myID.InclinationBottom, Resources.Cmd_Stub_IncliBot, Resources.Cmd_Stub_IncliBotTT, 0, TypeUnit.Angle);
            def.AddDouble((int)myID.InclinationRight, Resources.Cmd_Stub_IncliRight, Resources.Cmd_Stub_IncliRightTT, 0, TypeUnit.Angle);
            def.AddDouble((int)myID.InclinationTop, Resources.Cmd_Stub_IncliTop, Resources.Cmd_Stub_IncliTopTT, 0, TypeUnit.Angle);
            def.AddDouble((int)myID.InclinationLeft, Resources.Cmd_Stub_IncliLeft, Resources.Cmd_Stub_IncliLeftTT, 0, TypeUnit.Angle);

            // Hidden in MyValidate; VersionUpdate sets it to 1 once any upgrade has run.
            def.AddInt((int)myID.Version, "Version", string.Empty, 0);
        }

        /// <summary>
        /// Returns without changes when the context or its DataWs is null. It looks for the beam of
        /// this operation whose OperationId matches the Css_Member1 selection and uses that beam's
        /// first plate as the reference; without such a plate nothing is written. When cleanup is
        /// true it also resizes welds and the cleat plate in the model itself, and when it is false
        /// only libData receives the defaults.
        /// </summary>
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, CI.ApplicationSettings.PreDesign.IPDSettings pDSettings, bool cleanup = true)
        {
            ConnectionDataContract connWs = context?.DataWs;
            if (connWs == null) return;

            // Selects between two sets of fixed default sizes used below.
            bool european = pDSettings.PreferredRounding == CI.ApplicationSettings.PreDesign.PreferredRounding.EuropeanUnits;

            var currentOperationId = GetOperationID(libData);
            var beams = context.ConnectionModel.Beams.Values
                .Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId))
                .ToList();

            var selBeamProp = libData.ReadObject<SelectOpCmdProp>((int)TemplatesTools.MyPropIDs.Css_Member1);
            // Find returns null when no beam matches, so the null-conditional skips the whole
            // block rather than throwing.
            var selBeam = beams.Find(b => b.OperationId == selBeamProp.ActualId);
            var selPlate = selBeam?.Plates.Values.FirstOrDefault();
            if (selPlate != null)
            {
                // These values stay in force when cleanup is false; with cleanup the weld sizes
                // come from CalculateCleanUpWeldSize and the thickness comes from the cleat plate.
                double weldSize = european ? 0.00635 : 0.004;
                var defPltThickness = european ? 0.019049999999999997 : 0.015;

                double webWeldSize = weldSize;
                double flangeWeldSize = weldSize;

                IPlate weldable = null;
                if (cleanup)
                {
                    // The cleat plate of this operation, if one exists, becomes the weld target
                    // and the source of thickness and material below.
                    weldable = context.ConnectionModel.AllPlates?.Values?
                        .FirstOrDefault(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.CleatOfBeam);

                    (var weldsWeb, _) = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, weldable, true);
                    // Welds that touch a flange plate are separated from the rest; EmptyIfNull
                    // lets Except and Any run when no weld collection was returned.
                    var flangeWelds = EmptyIfNull(weldsWeb?.Where(w => w.ConnectedParts.Any(p => p is IPlate && ((IPlate)p).IsFlange())));
                    var webWelds = EmptyIfNull(weldsWeb).Except(flangeWelds);

                    (webWeldSize, flangeWeldSize) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, webWelds, flangeWelds);
                    // The computed sizes are written onto the model's welds directly, not only
                    // into libData.
                    if (webWelds.Any())
                        webWelds.ForEach(w => w.Size = webWeldSize);
                    if (flangeWelds.Any())
                        flangeWelds.ForEach(w => w.Size = flangeWeldSize);

                    // Uses the cleat thickness rounded up to the plate-thickness precision
                    // setting; with no cleat, or a cleat of zero thickness, a fixed default is
                    // used instead.
                    defPltThickness = weldable != null && weldable?.Thickness != 0 ?
                            Rounding.Mround2(weldable.Thickness, pDSettings.PrecisionRoundingPltThickness, "up")
                        : european ? 0.0127 : 0.012;

                    // The rounded value is written back to the cleat, so the model and the stored
                    // thickness agree.
                    if (weldable != null)
                        weldable.Thickness = defPltThickness;
                }

                // Only the weld type is taken from the stored weld data; the size comes from the
                // values above, and the weld refers to the cleat or, when there is none, to the
                // member's first plate.
                var weldDataCmd = libData.ReadObject<WeldDataCmdProp>((int)SyneLin.Connections.TemplatesTools.MyPropIDs.Css_shear);
                var weldDataCmdFlange = libData.ReadObject<WeldDataCmdProp>((int)SyneLin.Connections.TemplatesTools.MyPropIDs.Css_Flange);
                libData.WriteWeld(weldDataCmd.WeldType, webWeldSize, weldable ?? selPlate, connWs, (int)SyneLin.Connections.TemplatesTools.MyPropIDs.Css_shear);
                libData.WriteWeld(weldDataCmdFlange.WeldType, flangeWeldSize, weldable ?? selPlate, connWs, (int)SyneLin.Connections.TemplatesTools.MyPropIDs.Css_Flange);

                libData.WritePlateThickness(defPltThickness, (int)TemplatesTools.MyPropIDs.Css_StubPlateThickness);

                // material - using beam material
                libData.WriteMaterial(weldable?.Material ?? selPlate.Material, (int)TemplatesTools.MyPropIDs.Css_StubPlateMaterial);
            }
        }

        /// <summary>
        /// Picks the first ended beam of this operation, or the first continuous beam if there is
        /// none, and stores its id as Css_Member1 so that CleanUpDefaultValues can find it. It then
        /// writes fixed defaults and finishes with CleanUpDefaultValues, passing false so the model
        /// is not changed.
        /// </summary>
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, CI.ApplicationSettings.PreDesign.IPDSettings pDSettings)
        {
            bool european = pDSettings.PreferredRounding == CI.ApplicationSettings.PreDesign.PreferredRounding.EuropeanUnits;

            var currentOperationId = GetOperationID(libData);
            var continuousBeam = InitializeOperationTools.FirstContinuousBeam(context.ConnectionModel, currentOperationId);
            var beam = InitializeOperationTools.FirstEndedBeam(context.ConnectionModel, currentOperationId, true)
                ?? continuousBeam;

            bool isTube = false;
            if (beam != null)
            {
                // save operation id, that is necessary for new connections
                libData.WriteObject<SelectOpCmdProp>((int)TemplatesTools.MyPropIDs.Css_Member1, new SelectOpCmdProp() { ActualId = beam.OperationId });
                // isTube decides the plate size method written below.
                isTube = beam.IsTube();
            }

            libData.WriteDouble((int)TemplatesTools.MyPropIDs.DetailDesc, european ? 0.254 : 0.25);

            // Properties addressed by raw numeric IDs, none of them in myID, are reset to zero.
            libData.WriteDouble(258, 0.0);
            libData.WriteDouble(251, 0);
            libData.WriteDouble(252, 0);
            libData.WriteDouble(253, 0);
            libData.WriteDouble(254, 0);

            libData.WriteDouble((int)TemplatesTools.MyPropIDs.Css_StubPlateEdgeDist, european ? 0.254 : 0.25);

            // A Shop manufacturing preference gives a Shop connection; any other preference gives
            // Site.
            libData.WriteEnum((int)TemplatesTools.MyPropIDs.ConnectionType, pDSettings.ManufacturingPreference == CI.ApplicationSettings.PreDesign.ManufacturingPreference.Shop ? ConnectionType.Shop : ConnectionType.Site);

            // Tube members size the plate by the tube profile height, and other members by their
            // top and bottom flanges.
            libData.WriteEnum((int)TemplatesTools.MyPropIDs.DetailPlateSizeMethod, isTube ? PlateSizeMethodTypes.TubeProfileHeight : PlateSizeMethodTypes.TopAndBottomFlanges);

            // One tolerance value is written under each of the raw IDs that follow.
            var tol = NumberGroups.Create(european ? -0.038099999999999995 : -0.04);

            libData.WriteObject<NumberGroups>(404, tol);
            libData.WriteObject<NumberGroups>(425, tol);
            libData.WriteObject<NumberGroups>(409, tol);
            libData.WriteObject<NumberGroups>(426, tol);
            libData.WriteObject<NumberGroups>(426, tol);

            // With cleanup false, model welds and plates are left alone, and only the weld,
            // thickness and material defaults go into libData.
            CleanUpDefaultValues(libData, context, pDSettings, false);
        }

        /// <summary>
        /// Collects the fields to hide in ret. It returns false with a message only when the
        /// thickness of the exploded plates fails validation; otherwise the result comes from the
        /// inner command, which receives the same ret.
        /// </summary>
        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            ret.UnVisibility.Add((int)myID.Version, true);

            ret.UnVisibility.Add(2, true);

            StubProfileType tmpProfileType = data.ReadEnum<StubProfileType>((int)StubLibCmd.myID.StubProfileType);
            // The cross-section and eccentricities apply only to CSSProfile.
            if (tmpProfileType != StubProfileType.CSSProfile)
            {
                ret.UnVisibility.Add((int)myID.Css, true);
                ret.UnVisibility.Add((int)myID.EccY, true);
                ret.UnVisibility.Add((int)myID.EccZ, true);
            }

            // NotDefined hides all plate fields, including the explode switch. Any other type
            // shows the switch, and shows the plate fields only once ExplodeToPlates is set.
            if (tmpProfileType == StubProfileType.NotDefined)
            {
                ret.UnVisibility.Add((int)myID.StubSymmetry, true);
                ret.UnVisibility.Add((int)myID.InclinationTop, true);
                ret.UnVisibility.Add((int)myID.InclinationLeft, true);
                ret.UnVisibility.Add((int)myID.InclinationBottom, true);
                ret.UnVisibility.Add((int)myID.InclinationRight, true);
                ret.UnVisibility.Add((int)myID.StubPltThickness, true);
                ret.UnVisibility.Add((int)myID.ExplodeToPlates, true);
            }
            else
                if (!data.ReadBool((int)myID.ExplodeToPlates))
                {
                    ret.UnVisibility.Add((int)myID.StubSymmetry, true);
                    ret.UnVisibility.Add((int)myID.InclinationTop, true);
                    ret.UnVisibility.Add((int)myID.InclinationLeft, true);
                    ret.UnVisibility.Add((int)myID.InclinationBottom, true);
                    ret.UnVisibility.Add((int)myID.InclinationRight, true);
                    ret.UnVisibility.Add((int)myID.StubPltThickness, true);
                }
                else
                {
                    // With symmetry, top and left are hidden because ToCM fills them from bottom
                    // and right.
                    if (data.ReadBool((int)myID.StubSymmetry))
                    {
                        ret.UnVisibility.Add((int)myID.InclinationTop, true);
                        ret.UnVisibility.Add((int)myID.InclinationLeft, true);
                    }

                    // Thickness is checked only when the plate fields are visible; a non-empty
                    // message stops validation before the inner command runs.
                    string error = PlateDataSubLib.ValidatePlateThickness(data.ReadObject<PlateMprlData>((int)myID.StubPltThickness).Thickness, myUnitsProvider);
                    if (!string.IsNullOrEmpty(error))
                    {
                        ret.Message = error;
                        return false;
                    }
                }

            return plt2PlateLibCmd.MyValidate(initialize, data, context, ret);
        }

        /// <summary>
        /// The inner command upgrades first. Data from before global version 3 has its stub plate
        /// part type set to CleatOfBeam, and data from before 14 has its connectors converted to
        /// fasteners using the stored plate size method.
        /// </summary>
        public override void VersionUpdate(LibItemData libData, int globalVersion)
        {
            bool updateVersion = false;
            plt2PlateLibCmd.VersionUpdate(libData, globalVersion);
            if (globalVersion < 3)
            {
                PlateEditorData back = libData.ReadObject<PlateEditorData>((int)TemplatesTools.MyPropIDs.Css_Stub);
                if (back != null)
                {
                    back.PartType = PartType.CleatOfBeam;
                    libData.WriteObject<PlateEditorData>((int)TemplatesTools.MyPropIDs.Css_Stub, back);
                    libData.WriteInt((int)myID.Version, 1);
                }
                updateVersion |= true;
            }
            if (globalVersion < 14)
            {
                ConnectorsSubLibCmd.ConvertToFasteners(libData, libData, libData.ReadEnum<PlateSizeMethodTypes>((int)TemplatesTools.MyPropIDs.DetailPlateSizeMethod), Fastener.BP1_Bearing);
                updateVersion = true;
            }

            if (updateVersion)
                libData.WriteInt((int)myID.Version, 1);
        }

        #region ToCM

        /// <summary>
        /// Symmetry is written as false, so ToCM reads every inclination from its own field instead
        /// of mirroring it.
        /// </summary>
        public override void FromCM(LibItemData libData, BeamSegmentStubData cmdData, IConnectionEditorContext context)
        {
            libData.WriteBool((int)myID.ExplodeToPlates, cmdData.ExplodeToPlates);
            libData.WriteEnum((int)myID.StubProfileType, cmdData.ProfileType);

            libData.WriteObject((int)myID.Css, LibCmdTools.ParseCssId(cmdData.CrossSectionType, context?.DataWs));

            libData.WriteDouble((int)myID.EccY, cmdData.EccentricityBeginY);
            libData.WriteDouble((int)myID.EccZ, cmdData.EccentricityBeginZ);

            // The thickness is scaled by 1000 and written with two decimals; for example, 0.015
            // becomes "15.00".
            libData.WriteObject((int)myID.StubPltThickness, SimpleCssFactory.Plate_T((cmdData.StubPltThickness * 1000).ToString("F2")));
            libData.WriteBool((int)myID.StubSymmetry, false);

            
            libData.WriteDouble((int)myID.InclinationTop, cmdData.InclinationTop);
            libData.WriteDouble((int)myID.InclinationLeft, cmdData.InclinationLeft);
            libData.WriteDouble((int)myID.InclinationBottom, cmdData.InclinationBottom);
            libData.WriteDouble((int)myID.InclinationRight, cmdData.InclinationRight);

            plt2PlateLibCmd.FromCM(libData, cmdData.Plate2Plate, context);
        }
        public override void ToCM(BeamSegmentStubData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            cmdData.ProfileType = libData.ReadEnum<StubProfileType>((int)myID.StubProfileType);
            cmdData.ExplodeToPlates = libData.ReadBool((int)myID.ExplodeToPlates);

            var cssParam = libData.ReadObject<CssOpCmdProp>((int)myID.Css);
            int cssId = cssParam.CssId;
            // A CssId of 0 means no section was chosen, so the first entry of DataWs.CrossSections
            // is used; First() throws if that collection is empty.
            if (cssId == 0)
            {
                // take first section in the list
                cssId = context.DataWs.CrossSections.First().Key;
            }
            // Written as "#" followed by the id, so 5 gives "#5", the form that FromCM passes to
            // ParseCssId.
            cmdData.CrossSectionType = $"#{cssId}";

            cmdData.EccentricityBeginY = libData.ReadDouble((int)myID.EccY);
            cmdData.EccentricityBeginZ = libData.ReadDouble((int)myID.EccZ);

            cmdData.StubPltThickness = libData.ReadObject<PlateMprlData>((int)myID.StubPltThickness).Thickness;
            cmdData.InclinationBottom = libData.ReadDouble((int)myID.InclinationBottom);
            cmdData.InclinationRight = libData.ReadDouble((int)myID.InclinationRight);
            // Example: with symmetry set, bottom 10 and right 5 give top 10 and left 5.
            if (!libData.ReadBool((int)myID.StubSymmetry))
            {
                cmdData.InclinationTop = libData.ReadDouble((int)myID.InclinationTop);
                cmdData.InclinationLeft = libData.ReadDouble((int)myID.InclinationLeft);
            }
            else
            {
                cmdData.InclinationTop = cmdData.InclinationBottom;
                cmdData.InclinationLeft = cmdData.InclinationRight;
            }



            plt2PlateLibCmd.ToCM(cmdData.Plate2Plate, libData, context);
            // Member2 is overwritten with Member1 after the inner conversion, so both sides refer
            // to the same member.
            cmdData.Plate2Plate.Member2 = cmdData.Plate2Plate.Member1;
        }

        /// <summary>
        /// Returns a single-entry list built from the bolts data that the inner command currently
        /// holds.
        /// </summary>
        public override List<DataRec> AnchoringEditorData(LibItemData libData)
        {
            List<DataRec> result = new List<DataRec>();
            ConnectorsSubLibCmd3 bolts3 = plt2PlateLibCmd.GetActualBoltsData3(libData);
            result.Add(bolts3.AnchoringEditorData(libData));
            return result;
        }

        /// <summary>
        /// Gives an empty sequence in place of null, so later LINQ calls can run.
        /// </summary>
        private static IEnumerable<T> EmptyIfNull<T>(IEnumerable<T> items)
        {
            return items ?? Enumerable.Empty<T>();
        }
        #endregion
    }
}
