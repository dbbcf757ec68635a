/*
 * Defines the weld library command that joins an edge part to a surface part, and converts its
 * parameters to and from GeneralWeldData. CreateMyDefine declares the parameters, keyed by myID,
 * and then appends the weld parameters of one static WeldSubLibCmd that every instance shares.
 * InitializeOperation picks starting parts from the connection model, and then calls
 * CleanUpDefaultValues to write a default weld between them. MyValidate hides the legacy per-kind
 * selections and sets the selection filters. FromCM writes those legacy fields, and UpdateToV17
 * then folds them into the combined EdgeEntity and SurfaceEntity selections that ToCM and the
 * other methods read.
 */
using CI.ApplicationSettings.PreDesign;
using ConModeler.Properties;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.PDesign;
using SyneLin.WsLib;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CI.Common;
using System;
using Resources = ConModeler.Properties.Resources;
using CIConnectionPartType = SyneLin.Connections.Data.ConnectionPartType;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// COM visible command
  /// </summary>
  [Guid("48eaad94-b6f8-4102-a466-3c32db68b329")]
  public class GeneralWeldLibCmd : LibCommandItem<GeneralWeldData>
  {
    /// <summary>
    /// Include all parameters of the command
    /// </summary>
    private static WeldSubLibCmd weldSubLibCmd = new WeldSubLibCmd();

    /// <summary>
    /// Parameter ids; each member's int value is the key used in CreateMyDefine and in every
    /// ReadX/WriteX call on libData, counting from MainGroup = 0 to SurfaceEntity = 16, so
    /// inserting or reordering members changes the key of every member after it.
    /// </summary>
    public enum myID
    {
      MainGroup,
      /// <summary>
      /// EdgeItemType through EdgePlate are the legacy first-part selections; they stay declared so
      /// FromCM can write them and UpdateToV17 can read them, but MyValidate always hides them.
      /// </summary>
      EdgeItemType,
      EdgeBeam,
      EdgeBeamPlate,
      EdgePlate,
      /// <summary>
      /// EdgeInx holds a list of edge indexes (Integers), whereas SurfaceInx holds a single int.
      /// </summary>
      EdgeInx,
      SurfaceItemType,
      SurfaceBeam,
      SurfaceBeamPlate,
      SurfacePlate,
      SurfaceInx,
      WeldPlacement,
      WeldOrContact,
      FirstPlateGroup,
      SecondPlateGroup,
      /// <summary>
      /// EdgeEntity and SurfaceEntity are the combined selections; PartType says whether ActualId
      /// is a plate operation id or a beam/plate-of-beam composite id.
      /// </summary>
      EdgeEntity,
      SurfaceEntity
    }

    /// <summary>
    /// basic constructor
    /// </summary>
    /// <param name="contextProvider">The context provider.</param>
    public GeneralWeldLibCmd(IConnectionEditorContextProvider contextProvider) 
      : base(contextProvider)
    {
    }

    /// <inheritdoc/>
    public override void CreateMyDefine(LibItemDefine def)
    {
      // The top group is titled with the weld command name from the connection library resources,
      // not from this project's resources.
      def.AddGroupe((int)myID.MainGroup, SyneLin.Connections.Properties.Resources.CmdName_Weld);

      // Placement defaults to Surface; MyValidate hides SurfaceInx for Surface and forces a bevel
      // weld for Edge when the weld type is not a fillet.
      def.AddEnum(
        (int)myID.WeldPlacement,
        Resources.WeldPlacement,
        Resources.WeldPlacement_TT,
        GeneralWeldPlacement.Surface,
        LibCmdDefines.DefWeldPlacementList);

      // The Weld/Contact switch has no tooltip and defaults to Weld; Contact hides the weld
      // sub-parameters in MyValidate.
      def.AddEnum((int)myID.WeldOrContact, Resources.Type, string.Empty, WeldOrContact.Weld, LibCmdDefines.WeldOrContactDefine);

      def.AddGroupe((int)myID.FirstPlateGroup, Resources.Cmd_Weld_FirstPlate);
      // Legacy edge type, defaulting to Plate and offering the ItemTypeDefine choices.
      def.AddEnum(
        (int)myID.EdgeItemType,
        Resources.Cmd_Weld_EdgeItemType,
        Resources.Cmd_Weld_EdgeItemTypeTT,
        RequiredPartType.Plate,
        LibCmdDefines.ItemTypeDefine);

      // Three separate legacy pickers (beam, plate of beam, loose plate), of which only one is
      // meaningful for a given EdgeItemType.
      def.AddObject((int)myID.EdgeBeam, Resources.Cmd_Weld_EdgeBeam, Resources.Cmd_Weld_EdgeBeamTT, new SelectOpCmdProp());
      def.AddObject((int)myID.EdgeBeamPlate, Resources.Cmd_Weld_EdgePlate, Resources.Cmd_Weld_EdgePlateTT, new SelectOpCmdProp());
      def.AddObject((int)myID.EdgePlate, Resources.Cmd_Weld_EdgePlate, Resources.Cmd_Weld_EdgePlateTT, new SelectOpCmdProp());

      // Combined edge picker starting in Plate mode; it carries the ConnectionPartBeamPlateLst
      // descriptions, serialized in binary form as RequiredPartTypeDescritionArray, as extra data.
      def.AddObject( (int)myID.EdgeEntity, Resources.MemberOrPlate, Resources.Cmd_Weld_EdgeItemTypeTT, new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Plate }, true, default(SyneLin.Common.TypeUnit), SyneLin.Common.DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));

      // The edge index defaults to the single-entry list {1}; FromCM may replace it with several
      // indexes.
      def.AddObject((int)myID.EdgeInx, Resources.Cmd_Weld_EdgeInx, Resources.Cmd_Weld_EdgeInxTT, new Integers { 1 }, false);

      def.AddGroupe((int)myID.SecondPlateGroup, Resources.Cmd_Weld_SecondPlate);
      // The legacy surface type uses ItemTypePltBeamPltDefine, a different choice list from the
      // edge's ItemTypeDefine.
      def.AddEnum((int)myID.SurfaceItemType, Resources.Cmd_Weld_SurfaceItemType, Resources.Cmd_Weld_SurfacetemTypeTT, RequiredPartType.Plate, LibCmdDefines.ItemTypePltBeamPltDefine);
      def.AddObject((int)myID.SurfaceBeam, Resources.Cmd_Weld_SurfaceBeam, Resources.Cmd_Weld_SurfaceBeamTT, new SelectOpCmdProp());
      def.AddObject((int)myID.SurfaceBeamPlate, Resources.Cmd_Weld_SurfacePlate, Resources.Cmd_Weld_SurfacePlateTT, new SelectOpCmdProp());
      def.AddObject((int)myID.SurfacePlate, Resources.Cmd_Weld_SurfacePlate, Resources.Cmd_Weld_SurfacePlateTT, new SelectOpCmdProp());
      // Combined surface picker, built like EdgeEntity with the same part type descriptions and a
      // Plate starting mode.
      def.AddObject((int)myID.SurfaceEntity, Resources.Cmd_Weld_SurfacePlate, Resources.Cmd_Weld_EdgeItemTypeTT, new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Plate }, true, default(SyneLin.Common.TypeUnit), SyneLin.Common.DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));
      def.AddInt((int)myID.SurfaceInx, Resources.Cmd_Weld_EdgeInx, Resources.Cmd_Weld_EdgeInxTT, 1);

      // The weld sub-parameters come last and depend on the current editor context.
      weldSubLibCmd.AddMyDefine(def, myContextProvider.ActualContext);
    }

    /// <summary>
    /// Writes the weld parameter with a default size between an edge plate and a surface plate.
    /// With cleanup true, both plates and the size come from the model weld that has this operation
    /// id. With cleanup false, the plates come from the current EdgeEntity and SurfaceEntity and
    /// the size stays at the rounding default.
    /// </summary>
    public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
    {

      // DataWs stays null when no context is given, and it is passed as-is to WriteWeld.
      ConnectionDataContract DataWs = null;
      if (context != null)
      {
        DataWs = context.DataWs;
      }

      // Precise rounding picks the first of the two default size constants below.
      bool precise = pDSettings.PreferredRounding == PreferredRounding.Precise;

      int currentOperationId = GetOperationID(libData);

      double defaultValue = precise ? 0.00635 : 0.004;
      IPlate edgePlate = null;
      IPlate surfacePlate = null;

      if (cleanup)
      {
        // Only the first weld whose OperationId matches this command is used; if none exists the
        // plates stay null and nothing is written.
        IWeld weld = context.ConnectionModel.Welds.Values.FirstOrDefault(w => w.OperationId == currentOperationId);

        if (StrategyHelper.HasValue(weld))
        {
          // A zero size falls back to the same defaults; otherwise the existing size is rounded
          // with Mround2 to PrecisionRoundingWeld.
          defaultValue = weld.Size == 0 ? (precise ? 0.00635 : 0.004) : CI.Mathematics.Rounding.Mround2(weld.Size, pDSettings.PrecisionRoundingWeld);
          // ConnectedParts is read as [surface, edge]; a non-plate entry gives null through the
          // 'as' cast, which blocks the write at the end.
          if (weld.ConnectedParts.Length > 1)
          {
            edgePlate = weld.ConnectedParts[1] as IPlate;
            surfacePlate = weld.ConnectedParts[0] as IPlate;
          }
        }
      }
      else
      {
        // Get edge and surface parts
        SelectOpCmdWithFilterSwitchProp edgeEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.EdgeEntity);
        // Both pickers are read before either is resolved; temp2 receives the plate index, which
        // the lookups below do not use.
        SelectOpCmdWithFilterSwitchProp surfaceEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.SurfaceEntity);

        int temp1 = -1, temp2 = -1;
        if (edgeEntity.PartType == RequiredPartType.Plate)
        {
          // AllPlates or its Values may be null, and the null-conditional chain then yields null
          // without throwing.
          edgePlate = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == edgeEntity.ActualId);
        }
        else
        {
          // In beam mode ActualId is a composite id; only the beam operation id is taken from it.
          LibCmdTools.ExtractBeamAndPlateOfBeamID(edgeEntity.ActualId, out temp1, out temp2);

          IConnectedBeam beam = context.ConnectionModel.BeamByOperationId(temp1);
          if (beam != null)
          {
            // The first plate of the beam is used, whatever plate index the composite id names.
            edgePlate = beam.Plates.Values.FirstOrDefault();
          }
        }

        if (surfaceEntity.PartType == RequiredPartType.Plate)
        {
          // Same plate lookup as for the edge, by matching OperationId.
          surfacePlate = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == surfaceEntity.ActualId);
        }
        else
        {
          LibCmdTools.ExtractBeamAndPlateOfBeamID(surfaceEntity.ActualId, out temp1, out temp2);

          IConnectedBeam beam = context.ConnectionModel.BeamByOperationId(temp1);
          if (beam != null)
          {
            // As for the edge, the beam's first plate stands in for the surface.
            surfacePlate = beam.Plates.Values.FirstOrDefault();
          }
        }

      }

      // Both plates must resolve; otherwise the weld parameter keeps whatever it held before.
      if (StrategyHelper.HasValue(edgePlate) && StrategyHelper.HasValue(surfacePlate))
      {
        // The stored weld type is read back so that WriteWeld changes only the size and the two
        // parts.
        WeldDataCmdProp weldData =
          libData.ReadObject<WeldDataCmdProp>((int)WeldSubLibCmd.weldID.WeldID);

        libData.WriteWeld(weldData.WeldType, defaultValue, edgePlate, surfacePlate, DataWs, (int)WeldSubLibCmd.weldID.WeldID);
      }
    }

    /// <inheritdoc/>
    public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
    {
      // Beams take part only when CheckBeamOperationId accepts them for this operation id.
      int currentOperationId = GetOperationID(libData);

      // Get all beams from the connection
      List<IConnectedBeam> beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

      // Get the first beam
      IConnectedBeam? firstBeam = beams?.FirstOrDefault(b => !b.IsTube() && !b.IsTimberSection());
      // Get the second beam
      IConnectedBeam? secondBeam = beams?.FirstOrDefault(b => b != firstBeam && !b.IsTube() && !b.IsTimberSection());
      // Get all plates from the beams
      List<IPlate> allBeamPlates = beams?.SelectMany(b => b.Plates.Values).ToList();
      // Get plates from context that aren't on beams
      List<IPlate> contextPlates = context?.ConnectionModel.AllPlates?.Values?.Where(plt => !allBeamPlates.Contains(plt)).ToList();

      // Set the selection of member/plate for the first weld
      SelectOpCmdWithFilterSwitchProp edgeEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.EdgeEntity);
      // Plates that belong to no beam take priority; for example, one loose plate with operation
      // id 5 gives EdgeEntity = Plate/5.
      if (contextPlates.Count > 0)
      {
        // We will try to use plates from context first
        var plate = contextPlates[0];
        edgeEntity.PartType = RequiredPartType.Plate;
        // The first loose plate in the dictionary's enumeration order is chosen.
        edgeEntity.ActualId = plate.OperationId;
      }
      else if (beams.Count > 0)
      {
        // If there are no plates in context, use beams
        edgeEntity.PartType = RequiredPartType.Beam;
        // firstBeam skips tubes and timber sections; if every beam is one of those, the id falls
        // back to 0.
        edgeEntity.ActualId = firstBeam?.OperationId ?? 0;
      }

      // The modified picker object is written back so that the change is kept in libData.
      libData.WriteObject((int)myID.EdgeEntity, edgeEntity);

      // Set the selection of member/plate for the second weld
      var surfaceEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.SurfaceEntity);
      // The surface is chosen only when beams exist; otherwise SurfaceEntity is written back
      // unchanged.
      if (beams.Count > 0)
      {
        // Use second beam if the first option is selected, otherwise use the first beam
        IConnectedBeam beamToSet = edgeEntity.ActualId == firstBeam?.OperationId ? secondBeam : firstBeam;

        // beamToSet is null when there is no second eligible beam, or when there is no eligible
        // beam at all.
        if (beamToSet != null)
        {
          // If there's a beam, use its first plate which isn't a cleat
          var plate = beamToSet?.Plates?.Values?.FirstOrDefault(p => p.PartType != CIConnectionPartType.Cleat);
          // The composite id pairs the beam's operation id with the position of its first
          // non-cleat plate; if every plate is a cleat, plate is null and IndexOf returns -1 (as
          // long as the list holds no null entry), which marks the beam itself.
          int index = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(beamToSet.OperationId, beamToSet.Plates.Values.ToList().IndexOf(plate));
          surfaceEntity.PartType = RequiredPartType.Beam;
          surfaceEntity.ActualId = index;
        }
        else
        {
          // Without a distinct beam, the surface copies the edge's id in Beam mode.
          surfaceEntity.ActualId = edgeEntity.ActualId;
          surfaceEntity.PartType = RequiredPartType.Beam;
        }
      }

      libData.WriteObject((int)myID.SurfaceEntity, surfaceEntity);

      // cleanup is false so that the default weld follows the selections just written rather than
      // an existing model weld.
      CleanUpDefaultValues(libData, context, pDSettings, false);
    }

    /// <inheritdoc/>
    public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
    {
      // allSet is filled by the sub command and is not read again here.
      bool allSet = false;
      // The weld sub-parameters are validated first; the visibility entries set below are applied
      // after its own.
      weldSubLibCmd.MyValidate(initialize, data, context, ret, ref allSet, true);

      int currentOperationId = GetOperationID(data);
      GeneralWeldPlacement placement = data.ReadEnum<GeneralWeldPlacement>((int)myID.WeldPlacement);

      if (placement == GeneralWeldPlacement.Surface)
      {
        // With surface placement the surface index is not used, so it is hidden.
        ret.UnVisibility.Add((int)myID.SurfaceInx, true);
      }

      // With edge placement, any weld type other than Fillet is reset to Bevel with size 0, and
      // this changed data is what ret.ResData returns.
      if (placement == GeneralWeldPlacement.Edge && weldSubLibCmd.GetWeldType(data) != WeldDataCmdProp.WeldTypeCode.Fillet)
      {
        WeldDataCmdProp weldData =
          data.ReadObject<WeldDataCmdProp>((int)WeldSubLibCmd.weldID.WeldID);

        weldData.WeldType = WeldDataCmdProp.WeldTypeCode.Bevel;
        weldData.Size = 0;

        data.WriteObject((int)WeldSubLibCmd.weldID.WeldID, weldData);
      }

      // Hide legacy first plate selection
      ret.UnVisibility[(int)myID.EdgeItemType] = true;
      // The legacy edge pickers are always hidden, so the user edits only EdgeEntity.
      ret.UnVisibility[(int)myID.EdgeBeam] = true;
      ret.UnVisibility[(int)myID.EdgeBeamPlate] = true;
      ret.UnVisibility[(int)myID.EdgePlate] = true;

      SelectOpCmdWithFilterSwitchProp edgeEntity = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.EdgeEntity);
      // Beams of BeamType.Beam are passed below as excludeFromFilter for the beam-mode filters.
      List<SelectOpCmdProp> beamsFilter = context.ConnectionModel.Beams.Values.Where(x => x.BeamType == BeamType.Beam).Select(x => new SelectOpCmdProp() { ActualId = x.OperationId }).ToList();
      // Plates whose IsNegative check is true are left out of the plate-mode candidates.
      List<IPlate>? plates = context?.ConnectionModel.Parts.Values.OfType<IPlate>().Where(x => !x.IsNegative()).ToList();
      // The picker's current mode decides which filter applies: plate operation ids, or
      // beam/plate-of-beam composite ids.
      if (edgeEntity.PartType == RequiredPartType.Plate)
      {
        LibCmdTools.SetFilterForPlate<SelectOpCmdWithFilterSwitchProp>(
          data,
          context,
          currentOperationId,
          ret,
          edgeEntity,
          (int)myID.EdgeEntity,
          plates);
      }
      else
      {
        LibCmdTools.SetFilterForBeamAndPlateOfBeam<SelectOpCmdWithFilterSwitchProp>(
          data,
          context,
          currentOperationId,
          ret,
          edgeEntity,
          (int)myID.EdgeEntity,
          excludeFromFilter: beamsFilter);

        // In Beam mode a negative plate index in the composite id means the beam itself was
        // picked, so the edge index list is hidden.
        if (edgeEntity.PartType == RequiredPartType.Beam)
        {
          LibCmdTools.ExtractBeamAndPlateOfBeamID(edgeEntity.ActualId, out int operationId, out int indexInBeamPlates);
          if (indexInBeamPlates < 0)
          {
            ret.UnVisibility[(int)myID.EdgeInx] = true;
          }
        }
      }

      // Hide legacy second plate selection
      ret.UnVisibility[(int)myID.SurfaceItemType] = true;
      // The legacy surface pickers are hidden in the same way as the edge ones.
      ret.UnVisibility[(int)myID.SurfaceBeam] = true;
      ret.UnVisibility[(int)myID.SurfaceBeamPlate] = true;
      ret.UnVisibility[(int)myID.SurfacePlate] = true;

      var surfaceEntity = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.SurfaceEntity);
      // The surface filter mirrors the edge filter, but its beam branch passes four extra flags
      // and never hides an index field.
      if (surfaceEntity.PartType == RequiredPartType.Plate)
      {
        LibCmdTools.SetFilterForPlate<SelectOpCmdWithFilterSwitchProp>(
          data,
          context,
          currentOperationId, 
          ret,
          surfaceEntity,
          (int)myID.SurfaceEntity,
          plates);
      }
      else
      {
        LibCmdTools.SetFilterForBeamAndPlateOfBeam<SelectOpCmdWithFilterSwitchProp>(
          data,
          context,
          currentOperationId,
          ret,
          surfaceEntity,
          (int)myID.SurfaceEntity,
          false,
          true,
          true,
          false,
          excludeFromFilter: beamsFilter);
      }

      WeldOrContact type = data.ReadEnum<WeldOrContact>((int)myID.WeldOrContact);

      // Contact hides all weld sub-parameters through SetVisibility(true, ...).
      if (type == WeldOrContact.Contact)
      {
        weldSubLibCmd.SetVisibility(true, data, ret.UnVisibility);
      }
      else if (type == WeldOrContact.Weld)
      {
        // WeldTypeCode is tested as a flag set; any type that contains Bevel hides the
        // second-plate, beta, second-angle, gap and root fields.
        if (weldSubLibCmd.GetWeldType(data).HasFlag(WeldDataCmdProp.WeldTypeCode.Bevel))
        {
          ret.UnVisibility[(int)WeldSubLibCmd.weldID.WeldPlate2] = true;
          ret.UnVisibility[(int)WeldSubLibCmd.weldID.Beta] = true;
          ret.UnVisibility[(int)WeldSubLibCmd.weldID.Alfa2] = true;
          ret.UnVisibility[(int)WeldSubLibCmd.weldID.Gap] = true;
          ret.UnVisibility[(int)WeldSubLibCmd.weldID.Root] = true;
        }
      }

      // The possibly modified data is handed back through ret.
      ret.ResData = data;

      // Validation problems are reported through ret, since this method always returns true.
      return true;
    }

    /// <inheritdoc/>
    public override void VersionUpdate(LibItemData libData, int globalVersion)
    {
      // The weld sub-parameters are upgraded first, on every version.
      weldSubLibCmd.VersionUpdate(libData, globalVersion);

      // Data saved before global version 17 has only the legacy pickers, so the combined pickers
      // are built from them.
      if (globalVersion < 17)
      {
        UpdateToV17(libData);
      }
    }

    /// <inheritdoc/>
    public override void FromCM(LibItemData libData, GeneralWeldData cmdData, IConnectionEditorContext context)
    {
      // A single WeldedEdgeInx of 0 or more replaces the whole index list; for example, 2 gives
      // {2}, while -1 keeps the incoming list.
      if (cmdData.WeldedEdgeInx > -1)
      {
        cmdData.WeldedEdgeIndexes.Clear();
        cmdData.WeldedEdgeIndexes.Add(cmdData.WeldedEdgeInx);
      }

      libData.WriteObject((int)myID.EdgeInx, cmdData.WeldedEdgeIndexes);
      libData.WriteInt((int)myID.SurfaceInx, cmdData.SurfaceEdgeInx);
      // The index list, surface index and placement are copied before the parts, since they do not
      // depend on the part kind.
      libData.WriteEnum((int)myID.WeldPlacement, cmdData.WeldPlacement);

      // Set edge part
      if (string.IsNullOrEmpty(cmdData.WeldedMemberEdgePath)) // Plate edge
      {
        // Write ids for selection of part for first weld, first plate on the list
        uint edgeIdTemplate;
        uint edgeIdLocal;
        // A plate path splits into a template id and a local id, which GetIdentifier combines into
        // the operation id that is stored as an int.
        TemplatesTools.ParsePartOperationId(cmdData.WeldedPlateEdgePath, out edgeIdTemplate, out edgeIdLocal);
        uint operationId = ConnectionModelTools.GetIdentifier(edgeIdTemplate, edgeIdLocal);
        libData.WriteObject((int)myID.EdgePlate, new SelectOpCmdProp() { ActualId = (int)operationId });
        libData.WriteEnum((int)myID.EdgeItemType, RequiredPartType.Plate);
        // The legacy EdgePlate and the combined EdgeEntity are both written here; UpdateToV17 at
        // the end writes the same combined value again.
        libData.WriteObject((int)myID.EdgeEntity, new SelectOpCmdWithFilterSwitchProp() { ActualId = (int)operationId, PartType = RequiredPartType.Plate });
      }
      else // Member edge
      {
        if (string.IsNullOrEmpty(cmdData.WeldedPlateEdgePath))
        {
          // A member path with no plate path means the whole beam; its plate slot of -1 marks
          // that.
          int memberID = TemplatesTools.ParseBeamOperationId(cmdData.WeldedMemberEdgePath);

          // Write id for selection of part for first weld, beam on the list
          libData.WriteObject((int)myID.EdgeBeam, new SelectOpCmdProp() { ActualId = memberID });
          libData.WriteObject((int)myID.EdgeBeamPlate, new SelectOpCmdProp() { ActualId = -1 });
          libData.WriteEnum((int)myID.EdgeItemType, RequiredPartType.Beam);
        }
        else
        {
          // Member and its plate
          int memberID;
          int attachPlate;
          // For a plate on a beam, the beam id and the plate's attach id are parsed from the plate
          // path.
          TemplatesTools.ParsePlateOfBeam(cmdData.WeldedPlateEdgePath, out memberID, out attachPlate);
          {
            // For getting index of plate
            var platesOfBeam = LibCmdTools.GetPlatesOfBeam(context.ConnectionModel.BeamByOperationId(memberID));
            // If the beam has no plates in the connection, nothing is written and the legacy edge
            // fields keep their earlier values.
            if (platesOfBeam.Any()) // Edge member is in the connection
            {
              IPlate plate = context.ConnectionModel.BeamByOperationId(memberID).GetPlate(attachPlate);
              // The stored value is the plate's position in GetPlatesOfBeam's list, not its attach
              // id, because the composite id works with positions.
              int index = platesOfBeam.IndexOf(plate);

              // Write id for selection of part for first weld, plate on the list
              libData.WriteObject((int)myID.EdgeBeam, new SelectOpCmdProp() { ActualId = memberID });
              libData.WriteObject((int)myID.EdgeBeamPlate, new SelectOpCmdProp() { ActualId = index });
              libData.WriteEnum((int)myID.EdgeItemType, RequiredPartType.PlateOfBeam);
            }
          }
        }
      }

      // Set surface part
      if (string.IsNullOrEmpty(cmdData.WeldedMemberSurfacePath))  // Plate surface
      {
        // Write ids for selection of part for second weld, first plate on the list
        uint surfaceIdTemplate;
        uint surfaceIdLocal;
        TemplatesTools.ParsePartOperationId(cmdData.WeldedPlateSurfacePath, out surfaceIdTemplate, out surfaceIdLocal);

        uint operationId = ConnectionModelTools.GetIdentifier(surfaceIdTemplate, surfaceIdLocal);
        libData.WriteObject((int)myID.SurfacePlate, new SelectOpCmdProp() { ActualId = (int)operationId });
        libData.WriteEnum((int)myID.SurfaceItemType, RequiredPartType.Plate);
        libData.WriteObject((int)myID.SurfaceEntity, new SelectOpCmdWithFilterSwitchProp() { ActualId = (int)operationId, PartType = RequiredPartType.Plate });
      }
      else // Member surface
      {
        // These defaults give beam 0 with plate index -1 when neither surface path can be parsed.
        int memberID = 0;
        int attachPlate;
        int indexOfPlate = -1;

        if (!string.IsNullOrEmpty(cmdData.WeldedPlateSurfacePath))
        {
          // Obtain member and plate ids
          TemplatesTools.ParsePlateOfBeam(cmdData.WeldedPlateSurfacePath, out memberID, out attachPlate);

          // Gell plates of the beam and obtain index of plate
          var platesOfBeam = LibCmdTools.GetPlatesOfBeam(context.ConnectionModel.BeamByOperationId(memberID));

          if (platesOfBeam.Any()) // Surface member is in the connection
          {
            IPlate plate = context.ConnectionModel.BeamByOperationId(memberID).GetPlate(attachPlate);
            // As for the edge, the attach id is turned into the position within the beam's plate
            // list.
            indexOfPlate = platesOfBeam.IndexOf(plate);
          }
        }
        else if (!string.IsNullOrEmpty(cmdData.WeldedMemberSurfacePath))
        {
          memberID = TemplatesTools.ParseBeamOperationId(cmdData.WeldedMemberSurfacePath);
        }

        // Write ids for selection of part for second weld, beam on the list
        libData.WriteObject((int)myID.SurfaceBeam, new SelectOpCmdProp() { ActualId = memberID});
        libData.WriteObject((int)myID.SurfaceBeamPlate, new SelectOpCmdProp() { ActualId = indexOfPlate });
        // The type is PlateOfBeam even for a bare member; UpdateToV17 then builds a composite id
        // whose plate index of -1 denotes the beam itself.
        libData.WriteEnum((int)myID.SurfaceItemType, RequiredPartType.PlateOfBeam);
      }

      // Set the weld depeding on weld or contact from C.M.
      if (cmdData.Weld != null)
      {
        // The weld sub-parameters are filled only when the model data carries a weld.
        weldSubLibCmd.FromCM(libData, cmdData.Weld, context);
      }

      // The model encodes a contact as a weld of type Contact; here it becomes the Contact switch,
      // and the incoming weld type is reset to Fillet.
      if (cmdData.Weld != null && cmdData.Weld.WeldType == WeldTypeCode.Contact)
      {
        cmdData.Weld.WeldType = WeldTypeCode.Fillet;
        libData.WriteEnum<WeldOrContact>((int)myID.WeldOrContact, WeldOrContact.Contact);
      }
      else
      {
        // A missing weld also selects Weld.
        libData.WriteEnum<WeldOrContact>((int)myID.WeldOrContact, WeldOrContact.Weld);
      }

      // The combined pickers are rebuilt from the legacy fields written above, which keeps FromCM
      // output in the post-17 shape.
      UpdateToV17(libData);
    }

    /// <inheritdoc/>
    public override void ToCM(GeneralWeldData cmdData, LibItemData libData, IConnectionEditorContext context)
    {
      // Get weld information from objects.
      cmdData.WeldedEdgeInx = -1;
      // WeldedEdgeInx is set to -1 so that only the index list carries the edges back.
      cmdData.WeldedEdgeIndexes = libData.ReadObject<Integers>((int)myID.EdgeInx);
      cmdData.SurfaceEdgeInx = libData.ReadInt((int)myID.SurfaceInx);
      cmdData.WeldPlacement = libData.ReadEnum<GeneralWeldPlacement>((int)myID.WeldPlacement);

      SelectOpCmdWithFilterSwitchProp edgeEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.EdgeEntity);

      // Get edge entity
      if (edgeEntity.PartType == RequiredPartType.Plate)
      {
        // In plate mode only the plate path is set; the member path is left as it was.
        cmdData.WeldedPlateEdgePath = LibCmdTools.GetPlatePath(edgeEntity.ActualId, context);
      }
      else
      {
        int beamid = -1, plateID = -1;
        // Beam mode splits the composite id into the beam operation id and the plate position.
        LibCmdTools.ExtractBeamAndPlateOfBeamID(edgeEntity.ActualId, out beamid, out plateID);

        IConnectedBeam beam = context.ConnectionModel.BeamByOperationId(beamid);
        // If the beam is not found, neither edge path is changed.
        if (beam != null)
        {
          cmdData.WeldedMemberEdgePath = LibCmdTools.GetBeamPathOrNull(beam.OperationId, context);
          if (plateID >= 0)
          {
            List<IPlate>? edgeBeamPlates = LibCmdTools.GetPlatesOfBeam(beam);
            // The position is bounds-checked against the beam's plate list; if it is out of range,
            // the plate path is left unchanged.
            if (edgeBeamPlates.Count > plateID && plateID > -1)
            {
              IPlate plate = edgeBeamPlates[plateID];
              // The path is built from the plate's Id, not from its position in the list.
              cmdData.WeldedPlateEdgePath = LibCmdTools.GetPlateOfBeamPath(beamid, plate.Id, context);
            }
          }
          else
          {
            // A negative position means the member itself, so the plate path is cleared.
            cmdData.WeldedPlateEdgePath = null;
          }
        }
      }

      // Get surface entity
      SelectOpCmdWithFilterSwitchProp surfaceEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.SurfaceEntity);
      if (surfaceEntity.PartType == RequiredPartType.Plate)
      {
        // The surface conversion mirrors the edge conversion above.
        cmdData.WeldedPlateSurfacePath = LibCmdTools.GetPlatePath(surfaceEntity.ActualId, context);
      }
      else
      {
        int beamid = -1, plateID = -1;
        LibCmdTools.ExtractBeamAndPlateOfBeamID(surfaceEntity.ActualId, out beamid, out plateID);

        IConnectedBeam beam = context.ConnectionModel.BeamByOperationId(beamid);
        if (beam != null)
        {
          cmdData.WeldedMemberSurfacePath = LibCmdTools.GetBeamPathOrNull(beam.OperationId, context);
          if (plateID >= 0)
          {
            List<IPlate>? surfaceBeamPlates = LibCmdTools.GetPlatesOfBeam(beam);
            if (surfaceBeamPlates.Count > plateID && plateID > -1)
            {
              IPlate plate = surfaceBeamPlates[plateID];
              cmdData.WeldedPlateSurfacePath = LibCmdTools.GetPlateOfBeamPath(beamid, plate.Id, context);
            }
          }
          else
          {
            // As for the edge, a negative position clears the plate path so that only the member
            // path remains.
            cmdData.WeldedPlateSurfacePath = null;
          }
        }
      }

      // Get the weld depeding on weld or contact
      cmdData.Weld = new WeldData();

      // A new WeldData is filled by the sub command, so no earlier weld values carry over.
      weldSubLibCmd.ToCM(cmdData.Weld, libData, context);

      WeldOrContact weldType = libData.ReadEnum<WeldOrContact>((int)myID.WeldOrContact);

      // Contact is sent as a weld whose only meaningful value is the Contact type.
      if (weldType == WeldOrContact.Contact)
      {
        // In CM it's passed as weld-but with a single dummy value set to convey the meaning
        cmdData.Weld.WeldType = WeldTypeCode.Contact;
      }
      else if (weldType == WeldOrContact.Weld)
      {
        if (cmdData.Weld.WeldType.HasFlag(WeldTypeCode.Bevel))
        {
          // Any bevel-flagged type is reduced to plain Bevel with zero begin and end offsets.
          cmdData.Weld.WeldType = WeldTypeCode.Bevel;
          cmdData.Weld.BeginOffset = cmdData.Weld.EndOffset = 0;
        }
      }
    }

    /// <summary>
    /// Updates or creates the work data in the V17 version
    /// </summary>
    /// <param name="libData"></param>
    public static void UpdateToV17(LibItemData libData)
    {
      // (1st|2nd)EdgeItemType, (1st|2nd)EdgeBeam, (1st|2nd)EdgeBeamPlate, (1st|2nd)EdgePlate, (1st|2nd)EdgeInx
      SelectOpCmdProp edgePlate = libData.ReadObject<SelectOpCmdProp>((int)myID.EdgePlate);
      // All four legacy edge values are read, whichever type is active.
      SelectOpCmdProp edgeBeam = libData.ReadObject<SelectOpCmdProp>((int)myID.EdgeBeam);
      SelectOpCmdProp edgeBeamPlate = libData.ReadObject<SelectOpCmdProp>((int)myID.EdgeBeamPlate);
      RequiredPartType edgeType = libData.ReadEnum<RequiredPartType>((int)myID.EdgeItemType);

      // The composite id is built before the type check, and only the beam branch uses it.
      int edgeIndex = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(edgeBeam.ActualId, edgeBeamPlate.ActualId);

      SelectOpCmdWithFilterSwitchProp edgeEntity = new SelectOpCmdWithFilterSwitchProp();
      // Both Beam and PlateOfBeam become Beam mode with the composite id; a plate position of -1
      // stands for the beam itself.
      if (edgeType == RequiredPartType.PlateOfBeam || edgeType == RequiredPartType.Beam)
      {
        edgeEntity.PartType = RequiredPartType.Beam;
        edgeEntity.ActualId = edgeIndex;
      }
      else
      {
        // Every other type keeps its type and takes its id from the matching legacy picker.
        edgeEntity.PartType = edgeType;
        edgeEntity.ActualId = edgeType == RequiredPartType.Beam ? edgeBeam.ActualId : edgePlate.ActualId;
      }

      libData.WriteObject((int)myID.EdgeEntity, edgeEntity);

      // (1st|2nd)SurfaceItemType, (1st|2nd)SurfaceBeam, (1st|2nd)SurfaceBeamPlate, (1st|2nd)SurfacePlate, (1st|2nd)SurfaceInx
      SelectOpCmdProp surfacePlate = libData.ReadObject<SelectOpCmdProp>((int)myID.SurfacePlate);
      SelectOpCmdProp surfaceBeam = libData.ReadObject<SelectOpCmdProp>((int)myID.SurfaceBeam);
      SelectOpCmdProp surfaceBeamPlate = libData.ReadObject<SelectOpCmdProp>((int)myID.SurfaceBeamPlate);
      RequiredPartType surfaceType = libData.ReadEnum<RequiredPartType>((int)myID.SurfaceItemType);

      int surfaceIndex = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(surfaceBeam.ActualId, surfaceBeamPlate.ActualId);

      SelectOpCmdWithFilterSwitchProp surfaceEntity = new SelectOpCmdWithFilterSwitchProp();
      // Unlike the edge, only PlateOfBeam becomes a composite id here; a Beam type keeps the plain
      // beam id from SurfaceBeam.
      if (surfaceType == RequiredPartType.PlateOfBeam)
      {
        surfaceEntity.PartType = RequiredPartType.Beam;
        surfaceEntity.ActualId = surfaceIndex;
      }
      else
      {
        surfaceEntity.PartType = surfaceType;
        surfaceEntity.ActualId = surfaceType == RequiredPartType.Beam ? surfaceBeam.ActualId : surfacePlate.ActualId;
      }

      // The combined surface picker replaces any earlier value, as the edge picker did above.
      libData.WriteObject((int)myID.SurfaceEntity, surfaceEntity);
    }
  }
}
