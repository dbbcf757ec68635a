/*
 * Defines, validates and converts the inputs of a plate-cutting operation. The inputs are the part
 * to modify, the part that cuts it, the cut method, the remaining side, an offset and weld
 * settings. Each selection is stored as a SelectOpCmdWithFilterSwitchProp. Its ActualId is either
 * a plate identifier built from operation id and sub id, or a composite of beam operation id and
 * plate index, where a negative index stands for the beam as a whole. InitializeOperation picks
 * default selections and then calls CleanUpDefaultValues with cleanup off to write a default-sized
 * weld. MyValidate sets the selection filters and visibility, while FromCM and ToCM translate
 * between the stored items and the object paths of CutPlateData2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.PDesign;
using SyneLin.Connections.Properties;
using Resources = SyneLin.Connections.Properties.Resources;

namespace ConModeler.ConnectionPlugIn
{
    [System.Runtime.InteropServices.Guid("af234dbe-1ff0-492e-9b21-383c385a0567")]
    public class CutPlateCmd2 : LibCommandItem<CutPlateData2>
    {
        /// <summary>
        /// Static, so every CutPlateCmd2 instance hands weld definition, validation and conversion
        /// to this one object.
        /// </summary>
        private static readonly WeldSubLibCmd weldData = new WeldSubLibCmd();

        /// <summary>
        /// Item id under which CleanUpDefaultValues reads and writes the weld, and which MyValidate
        /// looks up in the visibility map.
        /// </summary>
        private const int WeldId = 105;

        /// <summary>
        /// Item ids of the define; MainGroup's value 0 matches the literal group id passed to
        /// AddGroupe.
        /// </summary>
        public enum myID
        { MainGroup = 0, ModifiedEntity = 1, CuttingEntity = 2, CutMethod = 3, RemainingPart = 4, Offset = 5 }

        public CutPlateCmd2(IConnectionEditorContextProvider contextProvider) : base(contextProvider, null)
        {
        }

        /// <summary>
        /// The defaults given here are what the item data holds before InitializeOperation writes
        /// its own choices: a plate selection to modify, a beam selection to cut with, a
        /// perpendicular cut, the minus side and zero offset.
        /// </summary>
        public override void CreateMyDefine(SyneLin.WsLib.LibItemDefine def)
        {
            def.AddGroupe(0, Resources.CmdName_CutPlate, string.Empty);
            // The last argument is the list LibCmdDefines.ConnectionPartBeamPlateLst written in
            // binary as a RequiredPartTypeDescritionArray; the cutting entity below gets
            // ConnectionPartBeamPlatePlaneLst instead.
            def.AddObject(
                (int)myID.ModifiedEntity,
                ConModeler.Properties.Resources.ModifiedItemCaption,
                ConModeler.Properties.Resources.ModifiedItemCaption,
                new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Plate },
                true,
                SyneLin.Common.TypeUnit.Default,
                SyneLin.Common.DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));
            def.AddObject(
                (int)myID.CuttingEntity,
                ConModeler.Properties.Resources.CutCmd_CutBy,
                ConModeler.Properties.Resources.CutCmd_CutByTT,
                new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam },
                true,
                SyneLin.Common.TypeUnit.Default,
                SyneLin.Common.DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlatePlaneLst, typeof(RequiredPartTypeDescritionArray)));
            def.AddEnum((int)myID.CutMethod,
                ConModeler.Properties.Resources.Cmd_CuttingMethod,
                ConModeler.Properties.Resources.Cmd_CuttingMethodTT,
                CutMethod.Perpendicular,
                LibCmdDefines.CutMethodTypeDefine);
            def.AddEnum((int)myID.RemainingPart,
                ConModeler.Properties.Resources.Cmd_PltCut_RemainingPart,
                ConModeler.Properties.Resources.Cmd_PltCut_RemainingPartTT,
                PlateSideCode.Minus,
                LibCmdDefines.PlateSidePlusMininusDefine);
            def.AddDouble((int)myID.Offset, ConModeler.Properties.Resources.OffsetCaption, ConModeler.Properties.Resources.CutCmd_OffsetTT, 0.0, SyneLin.Common.TypeUnit.Length);
            // The weld items are appended by the shared weldData with IgnoreWeld as default type,
            // using the provider's actual context.
            weldData.AddMyDefine(def, WeldTypeCode.IgnoreWeld, ConModeler.Properties.Resources.AllWelds, ConModeler.Properties.Resources.AllWeldsTT, false, myContextProvider.ActualContext);
        }

        /// <summary>
        /// Resolves both selections to plates, picks a weld size and writes one weld between them
        /// under WeldId. With cleanup on and a resolved modified plate, the size comes from
        /// CalculateCleanUpWeldSize over this operation's welds on that plate and is copied onto
        /// each of them; otherwise a fixed default size is used.
        /// </summary>
        public override void CleanUpDefaultValues(SyneLin.WsLib.LibItemData libData, IConnectionEditorContext context, CI.ApplicationSettings.PreDesign.IPDSettings pDSettings, bool cleanup = true)
        {
            ConnectionDataContract data = context?.DataWs;
            // Without a connection data object there is nowhere to write the weld, so the item
            // data is left as it is.
            if (data == null)
            {
                return;
            }

            // Only used to choose the default weld size further down.
            bool imperial = pDSettings.PreferredRounding == CI.ApplicationSettings.PreDesign.PreferredRounding.IMPERIAL;
            int myOperationID = GetOperationID(libData);


            var dataFrom = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.ModifiedEntity);
            IPlate plateFrom = null;
            // A Plate selection holds the plate's own identifier; every other part type holds a
            // composite id that ExtractBeamAndPlateOfBeamID splits into a beam operation id and a
            // plate index.
            if (dataFrom.PartType == RequiredPartType.Plate)
            {
                plateFrom = context.ConnectionModel.PartByOperationId(dataFrom.ActualId) as IPlate;
            }
            else
            {
                int beamOperationIdFrom = -1;
                int plateOfBeamIndexFrom = -1;
                LibCmdTools.ExtractBeamAndPlateOfBeamID(dataFrom.ActualId, out beamOperationIdFrom, out plateOfBeamIndexFrom);

                IConnectedBeam beamFrom = context.ConnectionModel.BeamByOperationId(beamOperationIdFrom);

                if (beamFrom != null)
                {
                    // A non-negative index picks that entry from GetPlatesOfBeam, and an index
                    // past the end leaves plateFrom null: index 2 gives the third plate when the
                    // beam has three, null when it has two.
                    if (plateOfBeamIndexFrom >= 0)
                    {
                        List<IPlate> plates = LibCmdTools.GetPlatesOfBeam(beamFrom);
                        if (plates.Count > plateOfBeamIndexFrom)
                        {
                            plateFrom = plates[plateOfBeamIndexFrom];
                        }
                    }
                    else
                    {
                        // A negative index, as InitializeOperation writes for a whole beam, falls
                        // back to the beam's first plate.
                        plateFrom = beamFrom?.Plates?.Values?.FirstOrDefault();
                    }
                }
            }

            // Same resolution for the cutting entity; any type other than Plate, WorkPlane
            // included, takes the composite-id branch.
            var dataTo = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.CuttingEntity);
            IPlate plateTo = null;
            if (dataTo.PartType == RequiredPartType.Plate)
            {
                plateTo = context.ConnectionModel.PartByOperationId(dataTo.ActualId) as IPlate;
            }
            else
            {
                int beamOperationIdTo = -1;
                int plateOfBeamIndexTo = -1;
                LibCmdTools.ExtractBeamAndPlateOfBeamID(dataTo.ActualId, out beamOperationIdTo, out plateOfBeamIndexTo);

                IConnectedBeam beamTo = context.ConnectionModel.BeamByOperationId(beamOperationIdTo);

                if (beamTo != null)
                {
                    if (plateOfBeamIndexTo >= 0)
                    {
                        List<IPlate> plates = LibCmdTools.GetPlatesOfBeam(beamTo);
                        if (plates.Count > plateOfBeamIndexTo)
                        {
                            plateTo = plates[plateOfBeamIndexTo];
                        }
                    }
                    else
                    {
                        plateTo = beamTo?.Plates?.Values?.FirstOrDefault();
                    }
                }
            }

            // Default size kept whenever no cleanup runs: 0.00635 under imperial rounding, 0.004
            // otherwise.
            double wSize = imperial ? 0.00635 : 0.004;

            // The computed size replaces the default and is also set on every weld returned, so
            // existing welds and the newly written one share one size.
            if (cleanup && StrategyHelper.HasValue(plateFrom))
            {
                var welds = context.ConnectionModel.GetWeldsForOperationAndMember(myOperationID, plateFrom, true).Item1;
                var myWeldInfo = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, welds);
                wSize = myWeldInfo.Item1;
                welds?.ForEach(w => w.Size = wSize);
            }

            // The weld type stays as stored; size and the two plates are rewritten, and either
            // plate may be null at this point.
            var weld = libData.ReadObject<WeldDataCmdProp>(WeldId);
            libData.WriteWeld(weld.WeldType, wSize, plateFrom, plateTo, data, WeldId);
        }


        /// <summary>
        /// Fills in a first-use configuration: a plate to cut, a beam to cut with, a perpendicular
        /// cut and the minus remaining side. It then writes a default-sized weld through
        /// CleanUpDefaultValues with cleanup off, which leaves existing weld sizes alone.
        /// </summary>
        public override void InitializeOperation(
          SyneLin.WsLib.LibItemData libData,
          ConnectionCmdData cmdData,
          IConnectionEditorContext context,
          CI.ApplicationSettings.PreDesign.IPDSettings pDSettings)
        {
            ConnectionDataContract data = context?.DataWs;
            if (data == null)
            {
                return;
            }

            InitializeOperationTools.GetRoundings(pDSettings);
            int myOperationID = GetOperationID(libData);
            // These two beams serve both as fallback source for the plate to cut and as candidates
            // for the cutting beam.
            var contiBeam = context.ConnectionModel.FirstContinuousBeam(myOperationID);
            var endedBeam = context.ConnectionModel.FirstEndedBeam(myOperationID, true);

            libData.WriteEnum((int)myID.RemainingPart, PlateSideCode.Minus);

            var allPlates = context.ConnectionModel.AllPlates.Values;
            // A plate with general plate parameters is preferred; failing that, any plate that
            // belongs to no assembly.
            IPlate plateToCut = allPlates.FirstOrDefault(p => p.Parameters is IGeneralPlateParam);

            if (plateToCut == null)
            {
                plateToCut = allPlates.FirstOrDefault(p => p.Assembly == null);
            }

            // The first beam that is neither a rod nor timber, or null when there is none.
            var beam = context.ConnectionModel.Beams.Values.FirstOrDefault(b => !b.IsRod() && !b.IsTimberSection());

            var typeFrom = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.ModifiedEntity);
            if (plateToCut != null)
            {
                typeFrom.PartType = RequiredPartType.Plate;
                // GetIdentifier combines operation id and sub id into one uint, cast to int for
                // ActualId; FromCM builds plate selections the same way.
                int oporId = (int)ConnectionModelTools.GetIdentifier((uint)plateToCut.OperationId, (uint)plateToCut.OperationSubId);
                typeFrom.ActualId = oporId;
            }
            else
            {
                typeFrom.PartType = RequiredPartType.Beam;
                // Reaching this branch requires a beam with plates: the first plate of the ended
                // beam, or else of the first non-rod, non-timber beam, is selected as plate index
                // 0 of its own beam.
                plateToCut = endedBeam?.Plates?.Values?.FirstOrDefault() ?? beam.Plates.Values.First();
                var beamOfPlate = plateToCut.Assembly as IConnectedBeam;
                typeFrom.ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(beamOfPlate.OperationId, 0);

                // contiPlates and endedPlates hold beams. The cutting beam prefers another
                // continuous beam, then the first continuous beam, then another ended beam, then
                // the first ended beam; with continuous beams A and B and A first, B is chosen.
                var contiPlates = context.ConnectionModel.GetContinuousBeams(myOperationID).Where(b => b != contiBeam);
                var endedPlates = context.ConnectionModel.GetEndedBeams(myOperationID).Where(b => b != endedBeam);

                beam = contiPlates.FirstOrDefault() ?? contiBeam ?? endedPlates.FirstOrDefault() ?? endedBeam;
            }

            libData.WriteObject((int)myID.ModifiedEntity, typeFrom);

            var typeCut = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.CuttingEntity);
            // Plate index -1 makes the selection the whole beam, which ToCM turns into a beam
            // path; when no beam exists the stored cutting selection is written back unchanged.
            if (beam.Exist())
            {
                int beamOpCut = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(beam.OperationId, -1);
                typeCut = new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam, ActualId = beamOpCut };
            }

            libData.WriteObject((int)myID.CuttingEntity, typeCut);

            libData.WriteEnum((int)myID.CutMethod, CutMethod.Perpendicular);
            // Cleanup off: the weld gets the default size and welds already in the model keep
            // theirs.
            CleanUpDefaultValues(libData, context, pDSettings, false);
        }


        /// <summary>
        /// Sets filters for both selections, adjusts weld and cut-method visibility, then lets the
        /// shared weld validator decide. A non-null message from it becomes ret.Message and fails
        /// validation; otherwise ret.ResData receives the data and the result is true.
        /// </summary>
        public override bool MyValidate(bool initialize, SyneLin.WsLib.LibItemData data, IConnectionEditorContext context, SyneLin.WsLib.ValidateResult ret)
        {
            int currentOperationId = GetOperationID(data);
            var typeFrom = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.ModifiedEntity);
            var typeCutting = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.CuttingEntity);
            var beams = context.ConnectionModel.Beams.Values
                .Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

            switch (typeFrom.PartType)
            {
                // For a beam-based modified entity the filter is given the additional beams as an
                // extra list; for a plate, the candidate list is every plate that is not negative.
                case RequiredPartType.Beam:
                    List<SelectOpCmdProp> opers = context.ConnectionModel.Beams.Values.Where(x => x.BeamType == BeamType.AdditionalBeam).Select(x => new SelectOpCmdProp() { ActualId = x.OperationId }).ToList();

                    LibCmdTools.SetFilterForBeamAndPlateOfBeam(data, context, currentOperationId, ret, typeFrom, (int)myID.ModifiedEntity, false, true, false, false, opers);
                    break;
                case RequiredPartType.Plate:
                    List<IPlate> plts = context.ConnectionModel.Parts.Values.OfType<IPlate>().Where(x => !x.IsNegative()).ToList();
                    LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, typeFrom, (int)myID.ModifiedEntity, plts, false);
                    break;
            }

            // Set from the cutting entity: true when the chosen cutting beam or plate is negative;
            // a work plane leaves it false.
            bool modifiedPartNegative = false;
            switch (typeCutting.PartType)
            {
                case RequiredPartType.Beam:
                    LibCmdTools.SetFilterForBeamAndPlateOfBeam(data, context, currentOperationId, ret, typeCutting, (int)myID.CuttingEntity, false, false, false, false, null);
                    int beamOperationIdTo = -1;
                    int plateOfBeamIndexTo = -1;
                    LibCmdTools.ExtractBeamAndPlateOfBeamID(typeCutting.ActualId, out beamOperationIdTo, out plateOfBeamIndexTo);
                    modifiedPartNegative = context.ConnectionModel.BeamByOperationId(beamOperationIdTo).IsNegative();
                    break;
                case RequiredPartType.Plate:
                    LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, typeCutting, (int)myID.CuttingEntity, null, false);
                    modifiedPartNegative = (context.ConnectionModel.PartByOperationId(typeCutting.ActualId) as IPlate).IsNegative();
                    break;
                case RequiredPartType.WorkPlane:
                    LibCmdTools.SetFilterForWorkPlane(data, context, currentOperationId, ret, typeCutting, (int)myID.CuttingEntity);
                    break;

            }

            bool change = false;
            // A negative cutting part switches the weld type to NotSpecified.
            if (modifiedPartNegative)
            {
                weldData.SetWeldType(data, WeldDataCmdProp.WeldTypeCode.NotSpecified);
                change = true;
            }

            // A work plane hides the cut-method choice, keeping any visibility entry that is
            // already present.
            if (typeCutting.PartType == RequiredPartType.WorkPlane)
            {
                if (!ret.UnVisibility.ContainsKey((int)myID.CutMethod))
                    ret.UnVisibility[(int)myID.CutMethod] = true;

                change = true;
            }

            // Weld visibility is set only when one of the two cases above applied and the weld
            // item has no visibility entry yet.
            if (change && !ret.UnVisibility.ContainsKey(WeldId))
            {
                weldData.SetVisibility(true, data, ret.UnVisibility);
            }

            bool suppressVisibility = false;
            string msg = weldData.MyValidate(initialize, data, context, ret, ref suppressVisibility);
            if (msg != null)
            {
                ret.Message = msg;
                return false;
            }

            ret.ResData = data;
            return true;
        }

        /// <summary>
        /// Rebuilds the item data from a CutPlateData2 by recognising the form of each object path.
        /// For the modified entity, a part-uid path gives a plate selection and a plate-of-beam
        /// path gives a beam selection only if that beam exists; any other path leaves the stored
        /// selection unchanged.
        /// </summary>
        public override void FromCM(SyneLin.WsLib.LibItemData libData, CutPlateData2 cmdData, IConnectionEditorContext context)
        {
            var isPartUidPath = TemplatesTools.ParsePartOperationId(cmdData.ModifiedObjectPath, out uint beamOperationUidf, out uint beamOperationSubIdf);
            var isPlateOfBeam = TemplatesTools.ParsePlateOfBeam(cmdData.ModifiedObjectPath, out int beamOperationIdf, out int plateIndex);
            if (isPartUidPath)
            {
                SelectOpCmdWithFilterSwitchProp type = new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Plate };
                type.ActualId = (int)ConnectionModelTools.GetIdentifier(beamOperationUidf, beamOperationSubIdf);
                libData.WriteObject((int)myID.ModifiedEntity, type);
            }
            else if (isPlateOfBeam)
            {
                var beam = context.ConnectionModel.Beams?.Values.FirstOrDefault(b => b.OperationId == beamOperationIdf);
                if (beam.Exist())
                {
                    var plates = LibCmdTools.GetPlatesOfBeam(beam);
                    SelectOpCmdWithFilterSwitchProp type = new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam };
                    type.ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(beamOperationIdf, plateIndex);
                    libData.WriteObject((int)myID.ModifiedEntity, type);
                }
            }

            // The cutting path is tried as a work plane first, then a part uid, then a plate of
            // beam or a beam; a work-plane path whose ids cannot be parsed writes nothing.
            bool isWorkPlaneByOperation = TemplatesTools.IsWorkPlaneByOperationArg(cmdData.CuttingObjectPath);
            var isPartUid = TemplatesTools.ParsePartOperationId(cmdData.CuttingObjectPath, out uint beamOperationUid, out uint beamOperationSubId);
            var isPlateIndexPath = TemplatesTools.ParsePlateOfBeam(cmdData.CuttingObjectPath, out int beamOperationId, out int plateOfBeamIndex);
            var isBeamPath = TemplatesTools.IsBeamByOperationArg(cmdData.CuttingObjectPath);

            if (isWorkPlaneByOperation)
            {
                if (TemplatesTools.ParseWorkPlaneOperationId(cmdData.CuttingObjectPath, out uint workPlaneOperationUid, out uint workPlaneOperationSubId))
                {
                    var workPlaneOperationId = (int)ConnectionModelTools.GetIdentifier(workPlaneOperationUid, workPlaneOperationSubId);
                    SelectOpCmdWithFilterSwitchProp type = new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.WorkPlane, ActualId = workPlaneOperationId };
                    libData.WriteObject((int)myID.CuttingEntity, type);
                }
            }
            else if (isPartUid)
            {
                SelectOpCmdWithFilterSwitchProp type = new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Plate };
                type.ActualId = (int)ConnectionModelTools.GetIdentifier(beamOperationUid, beamOperationSubId);
                libData.WriteObject((int)myID.CuttingEntity, type);
            }
            else if (isPlateIndexPath || isBeamPath)
            {
                // Beam and plate-of-beam paths are resolved against the model by the shared helper
                // into a fresh selection.
                LibCmdTools.WriteBeamOrPlateOfBeamSelection(libData, context, cmdData.CuttingObjectPath, (int)myID.CuttingEntity, new SelectOpCmdWithFilterSwitchProp());
            }

            // Method, side, offset and weld are copied straight across without checks.
            libData.WriteEnum((int)myID.CutMethod, cmdData.CutMethod);
            libData.WriteEnum((int)myID.RemainingPart, cmdData.RemainingPart);
            libData.WriteDouble((int)myID.Offset, cmdData.Offset);
            weldData.FromCM(libData, cmdData.Weld, context);
        }

        /// <summary>
        /// Inverse of FromCM: writes object paths and values into cmdData. A path is assigned only
        /// when its selection resolves, so an unresolved selection leaves the previous path in
        /// cmdData.
        /// </summary>
        public override void ToCM(CutPlateData2 cmdData, SyneLin.WsLib.LibItemData libData, IConnectionEditorContext context)
        {
            var currentOperationId = GetOperationID(libData);
            var typeFrom = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.ModifiedEntity);
            var typeCutting = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.CuttingEntity);

            switch (typeFrom.PartType)
            {
                case RequiredPartType.Beam:
                    int beamOperationIdFrom = -1;
                    int plateOfBeamIndexFrom = -1;
                    LibCmdTools.ExtractBeamAndPlateOfBeamID(typeFrom.ActualId, out beamOperationIdFrom, out plateOfBeamIndexFrom);
                    var rBeam = context.ConnectionModel.BeamByOperationId(beamOperationIdFrom);
                    // Only an existing beam with an in-range, non-negative plate index yields a
                    // plate-of-beam path; a whole-beam modified selection writes no path.
                    if (rBeam.Exist() && plateOfBeamIndexFrom >= 0 && LibCmdTools.GetPlatesOfBeam(rBeam).Count > plateOfBeamIndexFrom && plateOfBeamIndexFrom > -1)
                    {
                        cmdData.ModifiedObjectPath = LibCmdTools.GetPlateOfBeamByInxPath(beamOperationIdFrom, plateOfBeamIndexFrom, context);
                    }
                    break;
                case RequiredPartType.Plate:
                    cmdData.ModifiedObjectPath = LibCmdTools.GetPlatePath(typeFrom.ActualId, context);
                    break;
            }

            switch (typeCutting.PartType)
            {
                case RequiredPartType.Beam:
                    int beamOperationIdTo = -1;
                    int plateOfBeamIndexTo = -1;
                    LibCmdTools.ExtractBeamAndPlateOfBeamID(typeCutting.ActualId, out beamOperationIdTo, out plateOfBeamIndexTo);
                    var rBeam = context.ConnectionModel.BeamByOperationId(beamOperationIdTo);
                    if (rBeam == null)
                    {
                        // Fallback when the decoded id matches no beam: ActualId itself is
                        // compared with the operation ids of this operation's beams, and a match
                        // is treated as a whole beam by setting the index to -1.
                        rBeam = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList()?.Find(beam => beam.OperationId == typeCutting.ActualId);
                        if (rBeam != null)
                            plateOfBeamIndexTo = -1;
                    }
                    if (rBeam != null)
                    {
                        // Index 0 or more gives a plate-of-beam path when in range and nothing
                        // otherwise; a negative index gives the beam's path.
                        if (plateOfBeamIndexTo >= 0)
                        {
                            if (LibCmdTools.GetPlatesOfBeam(rBeam).Count > plateOfBeamIndexTo && plateOfBeamIndexTo > -1)
                            {
                                cmdData.CuttingObjectPath = LibCmdTools.GetPlateOfBeamByInxPath(beamOperationIdTo, plateOfBeamIndexTo, context);
                            }
                        }
                        else
                            cmdData.CuttingObjectPath = LibCmdTools.GetBeamPathOrNull(rBeam.OperationId, context);
                    }
                    break;
                case RequiredPartType.Plate:
                    cmdData.CuttingObjectPath = LibCmdTools.GetPlatePath(typeCutting.ActualId, context);
                    break;
                case RequiredPartType.WorkPlane:
                    cmdData.CuttingObjectPath = LibCmdTools.GetWorkPlanePath(typeCutting.ActualId, context);
                    break;
            }

            // Scalar values and weld settings are copied from the item data without checks.
            cmdData.CutMethod = libData.ReadEnum<CutMethod>((int)myID.CutMethod);
            cmdData.RemainingPart = libData.ReadEnum<PlateSideCode>((int)myID.RemainingPart);
            cmdData.Offset = libData.ReadDouble((int)myID.Offset);

            weldData.ToCM(cmdData.Weld, libData, context);
        }
    }
}
