namespace ConModeler.ConnectionPlugIn
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    using CI.Geometry3D;
    using CI.StructModel.Libraries.CrossSection;

    using ConModeler.ConnectionPlugIn.DataContract;
    using ConModeler.ConnectionPlugIn.LibCommand;
    using ConModeler.Properties;
    using Resources = ConModeler.Properties.Resources;

    using SyneLin.Connections;
    using SyneLin.Connections.Commands;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Model;
    using SyneLin.WsLib;
    using SyneLin.WsLibCssService;

    using PrideZa.Diagnostics;

    /// <summary>
    /// Methods should be extracted from plugin part of PrideZa. 
    /// If tool is not part of connection it should ganarally placed into <c>CI.Geometry3D.StructModel</c> project, 
    /// else it should be place in other CI library if is possible.    
    /// </summary>
    public static class LibCmdTools
    {
        /// <summary>
        /// Used only by ExtractBeamAndPlateOfBeamID_OLD; nothing in this class encodes with this
        /// layout.
        /// </summary>
        public const int BeamIdPosition_old = 0x4000;

        public const int BeamIdPositionMask_old = 0x7FF800;

        /// <summary>
        /// Composite beam/plate ids keep the plate index in the low 8 bits, the beam's low
        /// operation id from bit 8 (mask 0x7FFF00), the beam's sub id in bits 23-25 (mask
        /// 0x03800000), and the beam's 0x70000000 bits unchanged.
        /// </summary>
        public const int BeamIdPosition = 0x0100;

        public const int BeamIdPositionMask = 0x7FFF00;

        public const int BeamSubIDPosition = 0x00800000;

        public const int BeamSubIDPositionMask = 0x03800000;

        /// <summary>
        /// Weight of the sub id inside a beam operation id (bits 16-23). CreateCompositeID moves it
        /// to BeamSubIDPosition and decoding moves it back.
        /// </summary>
        public const int AddedBeamOperationSubId = 0x010000;   

        /// <summary>
        /// Highest plate index that has its own code in a composite id. 255 is kept for the beam
        /// itself.
        /// </summary>
        public const int MaxPlateIndex = 254;

        /// <summary>
        /// Sets plate parameter prop
        /// </summary>
        /// <typeparam name="T">Class of selection prop (Node, Beam, Plate) </typeparam>
        /// <param name="data">Command data interface</param>
        /// <param name="context">Command connection editor context</param>
        /// <param name="operationId"> OperationId of plate if 0 does nothing</param>
        /// <param name="ret">Validation result container</param>
        /// <param name="plate">Property</param>
        /// <param name="propId">Property ID</param>
        /// <param name="filteredPlates">Colection of filtered plates if null all plates are used</param>
        /// <param name="includeNone">IncludeNone prop to filter</param>
        /// <returns>Actual Plate ID</returns>
        public static int SetFilterForPlate<T>(LibItemData data, IConnectionEditorContext context, int operationId, ValidateResult ret, T plate, int propId, IEnumerable<IPlate> filteredPlates = null, bool includeNone = false) where T : SelectOpCmdProp, new()
        {
            var PartsSourceForFilter = filteredPlates ?? context.ConnectionModel.Parts.Values.OfType<IPlate>();
            FilterSelectOpCmdProp filter = FilterSelectOpCmdProp.Default;
            // Values below 1 become int.MaxValue, so the strict < test below passes every plate.
            if (operationId < 1)
            {
                // filter all items
                operationId = int.MaxValue;
            }

            if (includeNone)
            {
                // Inserted first, so FixActualId falls back to "not specified" (id 0) rather than
                // to a real plate.
                filter.List.Add(
                    new FilterSelectOpCmdProp.Rec
                    {
                        Id = 0,
                        Name = Resources.NotSpecifiedCaption,
                        EntityType = EntityType.Plate
                    });
            }

            filter.List.AddRange(
                PartsSourceForFilter.
                Where((IPlate pp) => pp.OperationId < operationId).Select((IPlate p) => new FilterSelectOpCmdProp.Rec
                {
                    Id = (int)ConnectionModelTools.GetIdentifier((uint)p.OperationId, (uint)p.OperationSubId),
                    Name = p.Name,
                    EntityType = EntityType.Plate
                }));

            FixActualId<T>(plate, filter);
            ret.SetFiltering<FilterSelectOpCmdProp>(propId, filter);
            data.WriteObject<T>(propId, plate);
            return plate.ActualId;
        }

        /// <summary>
        /// Sets beam parameter prop
        /// </summary>
        /// <typeparam name="T">Class of selection prop (Node, Beam, Plate) </typeparam>
        /// <param name="data">Command data interface</param>
        /// <param name="context">Command connection editor context</param>
        /// <param name="operationId">Operation id of the command if 0 does nothing</param>
        /// <param name="ret">Validation result container</param>
        /// <param name="obj">Selection data property</param>
        /// <param name="propId">Selection data property id</param>
        /// <param name="includeNone">Parameter for inclusion "Not Specified"</param>
        /// <param name="excludeFromFilter">Beam to leave out of the filter</param>
        /// <returns>The filter</returns>
        public static FilterSelectOpCmdProp SetFilterForBeam<T>(LibItemData data, IConnectionEditorContext context, int operationId, ValidateResult ret, T obj, int propId, bool includeNone = false, SelectOpCmdProp excludeFromFilter = null) where T : SelectOpCmdProp, new()
        {
            FilterSelectOpCmdProp filter = FilterSelectOpCmdProp.Default;
            if (includeNone)
            {
                filter.List.Add(new FilterSelectOpCmdProp.Rec() { Id = 0, Name = Resources.NotSpecifiedCaption, EntityType = EntityType.ConnectedBeam });
            }
            else if (obj.ActualId == 0)
            {
                // First throws when DataWs.Beams is empty. If this id is not among the listed
                // records, FixActualId then replaces it with the first record.
                obj.ActualId = context.DataWs.Beams.First().Value.Id;
            }

            // Subparts should not be selectable through this method, even if including these is enabled
            if (excludeFromFilter == null)
            {
                filter.List.AddRange(context.ConnectionModel.Beams.Values.
                    Where((IConnectedBeam b) => CheckBeamOperationId(operationId, b.OperationId)).
                    Select((IConnectedBeam b) => new FilterSelectOpCmdProp.Rec { Id = b.OperationId, Name = b.Name, EntityType = EntityType.ConnectedBeam }));
            }
            else
            {
                filter.List.AddRange(context.ConnectionModel.Beams.Values.
                    Where((IConnectedBeam b) => b.OperationId != excludeFromFilter.ActualId && CheckBeamOperationId(operationId, b.OperationId)).
                    Select((IConnectedBeam b) => new FilterSelectOpCmdProp.Rec { Id = b.OperationId, Name = b.Name, EntityType = EntityType.ConnectedBeam }));
            }

            FixActualId<T>(obj, filter);
            ret.SetFiltering<FilterSelectOpCmdProp>(propId, filter);
            data.WriteObject<T>(propId, obj);
            return filter;
        }

        /// <summary>
        /// Sets beam parameter prop
        /// </summary>
        /// <typeparam name="T">Class of selection prop (Node, Beam, Plate) </typeparam>
        /// <param name="data">Command data interface</param>
        /// <param name="context">Command connection editor context</param>
        /// <param name="operationId">Operation id of the command if 0 does nothing</param>
        /// <param name="ret">Validation result container</param>
        /// <param name="obj">Selection data property</param>
        /// <param name="propId">Selection data property id</param>
        /// <param name="includeNone">Parameter for inclusion "Not Specified"</param>
        /// <returns>The filter</returns>
        public static FilterSelectOpCmdProp SetFilterForBeamAndPlateOfBeam<T>(LibItemData data, IConnectionEditorContext context, int operationId, ValidateResult ret, T obj, int propId, bool includeNone = false, bool excludeBeams = false, bool includeNoPlateBeams = false, bool includeCircle = false, IEnumerable<SelectOpCmdProp> excludeFromFilter = null) where T : SelectOpCmdProp, new()
        {
            FilterSelectOpCmdProp filter = FilterSelectOpCmdProp.Default;
            if (includeNone)
            {
                // "Not specified" is -1 here, not 0 as in the beam-only filters. Readers of this
                // prop must treat -1 as none.
                filter.List.Add(new FilterSelectOpCmdProp.Rec() { Id = -1, Name = Resources.NotSpecifiedCaption, EntityType = EntityType.Plate });
            }
            else if (obj.ActualId == 0)
            {
                obj.ActualId = context.DataWs.Beams.First().Value.Id;
            }

            // Subparts should not be selectable through this method, even if including these is enabled
            IEnumerable<IConnectedBeam> beams;
            if (excludeFromFilter == null)
            {
                beams = context.ConnectionModel.Beams.Values.
                    Where(b => CheckBeamOperationId(operationId, b.OperationId));
            }
            else
            {
                beams = context.ConnectionModel.Beams.Values.
                    Where(b => !excludeFromFilter.Any(i => i.ActualId == b.OperationId) && CheckBeamOperationId(operationId, b.OperationId));
            }

            foreach (IConnectedBeam beam in beams)
            {
                var memberIsNonPrismatic = beam.CrossSection.CrossSectionType == CrossSectionType.CSCircleCorrodedByRatio ||
                                           beam.CrossSection.CrossSectionType == CrossSectionType.CSCircle;
                // For circular cross-sections with includeCircle set, every plate is offered.
                // Otherwise the RetainedPerpendicular plates are dropped. Write methods must build
                // the same list, or the composite index points at a different plate.
                List<IPlate> plates = (includeCircle && memberIsNonPrismatic) ? beam.Plates.Values.ToList() : GetPlatesOfBeam(beam);
                List<IPlate> allPlates = beam.Plates.Values.ToList();
                if (!excludeBeams)
                {
                    // The beam itself is listed under plate code 255, so decoding this record
                    // yields plate index -1.
                    filter.List.Add(new FilterSelectOpCmdProp.Rec() { Id = CreateCompositeID_BeamAndPlateOfBeam(beam.OperationId, 255), Name = beam.Name, EntityType = EntityType.ConnectedBeam });
                }
                else if (!plates.Any() && includeNoPlateBeams)
                {
                    // Listed under its plain OperationId, not a composite id, unlike the beam
                    // record above.
                    filter.List.Add(new FilterSelectOpCmdProp.Rec() { Id = beam.OperationId, Name = beam.Name, EntityType = EntityType.ConnectedBeam });
                }

                // The composite index i is the position in the filtered plates list, while
                // BeamPlateIndex is the position among all plates. Example: all plates [A
                // retained-perpendicular, B] filter to [B], so B gets composite index 0 and
                // BeamPlateIndex 1. An i above 254 encodes as 255, the same code as the beam
                // record.
                for (int i = 0, iLen = plates.Count; i < iLen; ++i)
                {
                    IPlate p = plates[i];
                    int indexInAllPlate = allPlates.IndexOf(p);
                    filter.List.Add(new FilterSelectOpCmdProp.Rec() { Id = CreateCompositeID_BeamAndPlateOfBeam(beam.OperationId, i), Name = beam.Name + " | " + ConnectedBeamTools.GetPartTypeNameWithSequence(p), EntityType = EntityType.Plate, BeamPlateIndex = indexInAllPlate });
                }
            }

            FixActualId<T>(obj, filter);
            ret.SetFiltering<FilterSelectOpCmdProp>(propId, filter);
            data.WriteObject<T>(propId, obj);
            return filter;
        }

        /// <summary>
        /// Sets beam plate parameter prop
        /// </summary>
        /// <typeparam name="T">Class of selection prop (Node, Beam, Plate) </typeparam>
        /// <param name="data">Command data interface</param>
        /// <param name="context">Command connection editor context</param>
        /// <param name="operationId">Operation id of the command if 0 does nothing</param>
        /// <param name="ret">Validation result container</param>
        /// <param name="obj">Selection data property</param>
        /// <param name="propId">Selection data property id</param>
        /// <param name="includeNone">Parameter for inclusion "Not Specified"</param>
        /// <returns>The filter</returns>
        public static FilterSelectOpCmdProp SetFilterForPlateOfBeam<T>(LibItemData data, IConnectionEditorContext context, int operationId, ValidateResult ret, T obj, int propId, bool includeNone = false, bool includeCircle = true) where T : SelectOpCmdProp, new()
        {
            FilterSelectOpCmdProp filter = FilterSelectOpCmdProp.Default;
            if (includeNone)
            {
                filter.List.Add(new FilterSelectOpCmdProp.Rec() { Id = -1, Name = Resources.NotSpecifiedCaption, EntityType = EntityType.Plate });
            }

            // The result is dereferenced without a check, so operationId must name an existing
            // beam.
            IConnectedBeam beam = context.ConnectionModel.BeamByOperationId(operationId);

            // includeCircle defaults to true here, unlike SetFilterForBeamAndPlateOfBeam, so
            // circular members list all plates unless the caller opts out.
            List<IPlate> plates = (includeCircle && (beam.CrossSection.CrossSectionType == CrossSectionType.CSCircleCorrodedByRatio || beam.CrossSection.CrossSectionType == CrossSectionType.CSCircle)) ? beam.Plates.Values.ToList() : GetPlatesOfBeam(beam);
            List<IPlate> allPlates = beam.Plates.Values.ToList();

            for (int i = 0, iLen = plates.Count; i < iLen; ++i)
            {
                IPlate p = plates[i];
                int indexInAllPlate = allPlates.IndexOf(p);
                filter.List.Add(new FilterSelectOpCmdProp.Rec() { Id = CreateCompositeID_BeamAndPlateOfBeam(beam.OperationId, i), Name = beam.Name + " | " + ConnectedBeamTools.GetPartTypeNameWithSequence(p), EntityType = EntityType.Plate, BeamPlateIndex = indexInAllPlate });
            }

            // This replaces FixActualId. When the list is empty, ActualId is left as it was
            // instead of being reset to 0.
            if (filter.List.Any() && !filter.List.Where((FilterSelectOpCmdProp.Rec v) => v.Id == obj.ActualId).Any())
            {
                obj.ActualId = filter.List[0].Id;
            }

            ret.SetFiltering<FilterSelectOpCmdProp>(propId, filter);
            data.WriteObject<T>(propId, obj);
            return filter;
        }

        /// <summary>
        /// Sets beam plate parameter prop but only for plates that are parallel to a reference plane
        /// </summary>
        /// <typeparam name="T">Class of selection prop (Node, Beam, Plate) </typeparam>
        /// <param name="data">Command data interface</param>
        /// <param name="context">Command connection editor context</param>
        /// <param name="operationId">Operation id of the command if 0 does nothing</param>
        /// <param name="ret">Validation result container</param>
        /// <param name="obj">Selection data property</param>
        /// <param name="propId">Selection data property id</param>
        /// <param name="referencePlane">Reference plane</param>
        /// <param name="parallelCheckPrecision">Precision of the parallelism check</param>
        /// <returns>The filter</returns>
        public static FilterSelectOpCmdProp SetFilterForParallelPlateOfBeam<T>(LibItemData data, IConnectionEditorContext context, int operationId, ValidateResult ret, T obj, int propId, Plane3D referencePlane, double parallelCheckPrecision) where T : SelectOpCmdProp, new()
        {
            FilterSelectOpCmdProp filter = FilterSelectOpCmdProp.Default;

            if (obj.ActualId == 0)
            {
                obj.ActualId = context.DataWs.Beams.First().Value.Id;
            }

            // Master beams are never offered.
            foreach (IConnectedBeam beam in context.ConnectionModel.Beams.Values.Where(b => CheckBeamOperationId(operationId, b.OperationId) && b.BeamType != BeamType.Master))
            {
                List<IPlate> plates = GetPlatesOfBeam(beam);
                List<IPlate> allPlates = beam.Plates.Values.ToList();
                List<IPlate> parallelPlates;
                if (ConnectedBeamTools.GetParallelPlates(beam, referencePlane.NormalVector, out parallelPlates, parallelCheckPrecision))
                {
                    // The composite index i is the position among the parallel plates only.
                    // WriteBeamOrParallelPlate and WriteBeamOrParallelPlateSelection compute the
                    // same position, so both sides must use the same reference normal and
                    // tolerance.
                    for (int i = 0, iLen = parallelPlates.Count; i < iLen; ++i)
                    {
                        IPlate p = parallelPlates[i];
                        int indexInAllPlate = allPlates.IndexOf(p);
                        filter.List.Add(new FilterSelectOpCmdProp.Rec() { Id = CreateCompositeID_BeamAndPlateOfBeam(beam.OperationId, i), Name = beam.Name + " | " + ConnectedBeamTools.GetPartTypeNameWithSequence(p), EntityType = EntityType.Plate, BeamPlateIndex = indexInAllPlate });
                    }
                }
                
            }

            FixActualId<T>(obj, filter);
            ret.SetFiltering<FilterSelectOpCmdProp>(propId, filter);
            data.WriteObject<T>(propId, obj);
            return filter;
        }

        public static void ExtractBeamAndPlateOfBeamID(int id, out int beamID, out int plateIndex)
        {
            int last5bitMask = unchecked(0x70000000);
            int rightBitsFromId = id - (id & last5bitMask);
            int beamIDpartBits = rightBitsFromId & BeamIdPositionMask;
            int subBeamIDpartBits = rightBitsFromId & BeamSubIDPositionMask;
            // With the flag bits removed, an id with nothing in the beam field (below 0x100) is
            // returned unchanged as a beam id.
            if (beamIDpartBits == 0)
            {
                // Guess that operationId of logical aggregation => only beam is selected.
                beamID = id;
                plateIndex = -1;
                return;
            }

            int indexValue = (rightBitsFromId - beamIDpartBits - subBeamIDpartBits);
            // The composite's flag bits are kept. Example: 0x10800302 decodes to beam 0x10010003
            // with plate index 2.
            beamID = (beamIDpartBits / BeamIdPosition) + ((subBeamIDpartBits / BeamSubIDPosition) * AddedBeamOperationSubId) | (id & last5bitMask);
            // 255, the beam-only marker, comes back as -1.
            plateIndex = (indexValue > MaxPlateIndex) ? -1 : indexValue;
        }

        /// <summary>
        /// Same decoding as above, but it reads the _old beam field and returns the plate index
        /// unclamped, so no value is turned into -1.
        /// </summary>
        public static void ExtractBeamAndPlateOfBeamID_OLD(int id, out int beamID, out int plateIndex)
        {
            int last5bitMask = unchecked(0x70000000);
            int rightBitsFromId = id - (id & last5bitMask);
            int beamIDpartBits = rightBitsFromId & BeamIdPositionMask_old;
            int subBeamIDpartBits = rightBitsFromId & BeamSubIDPositionMask;
            if (beamIDpartBits == 0)
            {
                // Guess that operationId of logical aggregation => only beam is selected.
                beamID = id;
                plateIndex = -1;
                return;
            }

            var indexValue = (rightBitsFromId - beamIDpartBits - subBeamIDpartBits);
            beamID = (beamIDpartBits / BeamIdPosition_old) + ((subBeamIDpartBits / BeamSubIDPosition) * AddedBeamOperationSubId) | (id & last5bitMask);
            plateIndex = indexValue;            
        }

        public static int CreateCompositeID_BeamAndPlateOfBeam(int beamOperationID, int plateIndex)
        {
            int last5bitMask = unchecked(0x70000000);
            // Indexes outside 0..254, including -1, become 255. 255 is the marker for the beam
            // itself and decodes back to -1.
            int index = ((plateIndex > MaxPlateIndex) || plateIndex < 0) ? 255 : plateIndex;
            int rightBits = beamOperationID & ushort.MaxValue;
            int subBeamOperationIDPart = (beamOperationID & 0x00FF0000) / AddedBeamOperationSubId;
            int last5Bits = beamOperationID & last5bitMask;
            // Worked example: beam 0x10010003 with plate 2 gives 3*0x100 + 2 + 0x10000000 +
            // 1*0x800000 = 0x10800302. Only low parts up to 0x7FFF and sub ids 0..7 fit their
            // fields; larger values spill into the neighbouring field.
            return (rightBits * BeamIdPosition) + index + last5Bits + (subBeamOperationIDPart * BeamSubIDPosition);
        }

        public static FilterSelectOpCmdProp SetFilterForBeam<T>(LibItemData data, IConnectionEditorContext context, int operationId, ValidateResult ret, T obj, int propId, bool includeNone, IEnumerable<SelectOpCmdProp> excludeFromFilter) where T : SelectOpCmdProp, new()
        {
            FilterSelectOpCmdProp filter = FilterSelectOpCmdProp.Default;
            if (includeNone)
            {
                filter.List.Add(new FilterSelectOpCmdProp.Rec() { Id = 0, Name = Resources.NotSpecifiedCaption, EntityType = EntityType.ConnectedBeam });
            }
            else if (obj.ActualId == 0)
            {
                obj.ActualId = context.DataWs.Beams.First().Value.Id;
            }

            // excludeFromFilter must not be null; Select throws on null. The projection is lazy
            // and is re-run for every beam tested.
            var excludeFromFilterIds = excludeFromFilter.Select(eff => eff.ActualId);

            filter.List.AddRange(context.ConnectionModel.Beams.Values.
                Where((IConnectedBeam b) => !excludeFromFilterIds.Contains(b.OperationId) && CheckBeamOperationId(operationId, b.OperationId)).
                Select((IConnectedBeam b) => new FilterSelectOpCmdProp.Rec { Id = b.OperationId, Name = b.Name, EntityType = EntityType.ConnectedBeam }));

            FixActualId<T>(obj, filter);
            ret.SetFiltering<FilterSelectOpCmdProp>(propId, filter);
            data.WriteObject<T>(propId, obj);
            return filter;
        }

        /// <summary>
        /// Sets work plane parameter prop
        /// </summary>
        /// <typeparam name="T">Class of selection prop (Node, Beam, Plate, WorkPlane)</typeparam>
        /// <param name="data">Command data interface</param>
        /// <param name="context">Command connection editor context</param>
        /// <param name="operationId">Operation id of the command if 0 does nothing</param>
        /// <param name="ret">Validation result container</param>
        /// <param name="plane">Selection data property</param>
        /// <param name="propId">Selection data property id</param>
        /// <returns>Actual Plane ID</returns>
        public static int SetFilterForWorkPlane<T>(LibItemData data, IConnectionEditorContext context, int operationId, ValidateResult ret, T plane, int propId) where T : SelectOpCmdProp, new()
        {
            var availableParts = context.ConnectionModel.WorkPlanes.Values;
            // The parts are passed as IConnectionPart, whatever T is. Only T decides the type of
            // the written prop.
            return SetFilterForConnectionPart<IConnectionPart, T>(data, availableParts, operationId, ret, plane, propId, EntityType.WorkPlane);
        }

        /// <summary>
        /// Sets concrete block parameter prop
        /// </summary>
        /// <param name="data">Command data interface</param>
        /// <param name="context">Command connection editor context</param>
        /// <param name="operationId">Operation id of the command if 0 does nothing</param>
        /// <param name="ret">Validation result container</param>
        /// <param name="block">Selection data property</param>
        /// <param name="propId">Selection data property id</param>
        /// <returns>Actual block ID</returns>
        public static int SetFilterForConcreteBlock(LibItemData data, IConnectionEditorContext context, int operationId, ValidateResult ret, SelectOpCmdProp block, int propId)
        {
            var availableParts = context.ConnectionModel.ConcreteBlocks.Values;
            return SetFilterForConnectionPart<IConcreteBlock, SelectOpCmdProp>(data, availableParts, operationId, ret, block, propId, EntityType.ConcreteBlock);
        }

        /// <summary>
        /// Gets object path by operation id.
        /// </summary>
        /// <param name="context">The context</param>
        /// <param name="beamOperationId">The beam operation id</param>
        /// <param name="plateOperationId">The plate operation id</param>
        /// <param name="partType">The type of part writing</param>
        /// <returns>Path</returns>
        /// <exception cref="ArgumentOutOfRangeException">type of part</exception>
        public static string GetObjectPath(IConnectionEditorContext context, int beamOperationId, int plateOperationId, RequiredPartType partType)
        {
            string path = null;
            switch (partType)
            {
                case RequiredPartType.Beam:
                    path = GetBeamPath(beamOperationId, context);
                    break;
                case RequiredPartType.Plate:
                    path = GetPlatePath(plateOperationId, context);
                    break;
                case RequiredPartType.None:
                    path = null;
                    break;
                default:
                    // Only Beam, Plate and None are handled; None yields a null path.
                    throw new ArgumentOutOfRangeException(nameof(partType));
            }

            return path;
        }

        /// <summary>
        /// Writes path value into connection data object
        /// </summary>
        /// <param name="libData">Connection libItem data</param>
        /// <param name="context">Connection editor context</param>
        /// <param name="path">Path</param>
        /// <param name="beamPropId">The beam property</param>
        /// <param name="platePropId">The plate property</param>
        /// <param name="objTypeId">The objtype param_id</param>
        public static void WriteBeamOrPlateOperationId(LibItemData libData, IConnectionEditorContext context, string path, int beamPropId, int platePropId, int objTypeId)
        {
            // Only the type is reset; the beam and plate props keep their previous ids.
            if (string.IsNullOrEmpty(path))
            {
                libData.WriteEnum<RequiredPartType>(objTypeId, RequiredPartType.None);
                return;
            }

            RequiredPartType partType;
            int propId;
            int actualOId;
            // Any path that is not a beam path is parsed as a part path, and its packed id matches
            // the ids in SetFilterForPlate records.
            if (TemplatesTools.IsBeamByOperationArg(path))
            {
                partType = RequiredPartType.Beam;
                propId = beamPropId;
                actualOId = TemplatesTools.ParseBeamOperationId(path);
            }
            else
            {
                partType = RequiredPartType.Plate;
                propId = platePropId;
                TemplatesTools.ParsePartOperationId(path, out uint actualOIdHi, out uint actualOIdLow);
                actualOId = (int)ConnectionModelTools.GetIdentifier(actualOIdHi, actualOIdLow);
            }

            libData.WriteObject<SelectOpCmdProp>(propId, new SelectOpCmdProp { ActualId = actualOId });
            libData.WriteEnum<RequiredPartType>(objTypeId, partType);
        }

        /// <summary>
        /// Writes path value into connection data object and returns the selected part
        /// </summary>
        /// <param name="libData">Connection libItem data</param>
        /// <param name="context">Connection editor context</param>
        /// <param name="path">Path</param>
        /// <param name="beamPropId">The beam property</param>
        /// <param name="beamPlatePropId">The plate of beam property</param>
        /// <param name="platePropId">The plate property</param>
        /// <param name="objTypeId">The objtype param_id</param>
        /// <returns>The added connection part</returns>
        public static IConnectionPart WriteBeamOrPlateOperationId(LibItemData libData, IConnectionEditorContext context, string path, int beamPropId, int beamPlatePropId, int platePropId, int objTypeId)
        {
            if (string.IsNullOrEmpty(path))
            {
                libData.WriteEnum<RequiredPartType>(objTypeId, RequiredPartType.None);
                return null;
            }

            // Plate-of-beam paths are tested before plain part paths. They are stored as type
            // Beam, with the plate's position in GetPlatesOfBeam in beamPlatePropId. That position
            // is -1 when the plate is retained-perpendicular or missing.
            if (TemplatesTools.ParsePlateOfBeam(path, out int beamActualOId, out int idxPlate))
            {
                libData.WriteEnum<RequiredPartType>(objTypeId, RequiredPartType.Beam);
                libData.WriteObject<SelectOpCmdProp>(beamPropId, new SelectOpCmdProp { ActualId = beamActualOId });

                IConnectedBeam beam = context.ConnectionModel.BeamByOperationId(beamActualOId);
                IPlate plate = beam.GetPlate(idxPlate);
                int plateIndex = GetPlatesOfBeam(beam).IndexOf(plate);
                libData.WriteObject<SelectOpCmdProp>(beamPlatePropId, new SelectOpCmdProp { ActualId = plateIndex });
                return plate;
            } else if (TemplatesTools.ParsePartOperationId(path, out uint actualOIdHi, out uint actualOIdLow))
            {
                int actualOId = (int)ConnectionModelTools.GetIdentifier(actualOIdHi, actualOIdLow);
                libData.WriteEnum<RequiredPartType>(objTypeId, RequiredPartType.Plate);
                libData.WriteObject<SelectOpCmdProp>(platePropId, new SelectOpCmdProp { ActualId = actualOId });
                // Only this branch tolerates a null context. The branch above dereferences it.
                return context?.ConnectionModel.PartByOperationId(actualOIdHi, actualOIdLow);
            }

            // A path matching neither form writes nothing, not even the part type.
            return null;
        }

        /// <summary>
        /// Writes path value into connection data object and returns the selected part
        /// </summary>
        /// <param name="libData">Connection libItem data</param>
        /// <param name="context">Connection editor context</param>
        /// <param name="path">Path</param>
        /// <param name="beamPropId">The beam property</param>
        /// <param name="beamPlatePropId">The plate of beam property</param>
        /// <param name="platePropId">The plate property</param>
        /// <param name="objTypeId">The objtype param_id</param>
        /// <param name="mainPlate">The reference plate</param>
        /// <param name="tolerance">Parallelism tolerance</param>
        /// <returns>The added connection part</returns>
        public static IConnectionPart WriteBeamOrParallelPlate(LibItemData libData, IConnectionEditorContext context, string path, int beamPropId, int beamPlatePropId, int platePropId, int objTypeId, IPlate mainPlate, double tolerance = 1e-9)
        {
            if (string.IsNullOrEmpty(path))
            {
                libData.WriteEnum<RequiredPartType>(objTypeId, RequiredPartType.None);
                return null;
            }

            try
            {
                if (TemplatesTools.ParsePlateOfBeam(path, out int beamActualOId, out int idxPlate))
                {
                    // Type and beam prop are written before the beam lookup. If the lookup throws,
                    // the catch resets the type to None, but the beam prop keeps the new id.
                    libData.WriteEnum<RequiredPartType>(objTypeId, RequiredPartType.Beam);
                    libData.WriteObject<SelectOpCmdProp>(beamPropId, new SelectOpCmdProp { ActualId = beamActualOId });

                    IConnectedBeam beam = context.ConnectionModel.BeamByOperationId(beamActualOId);
                    IPlate plate = beam.GetPlate(idxPlate);
                    int plateIndex = -1;

                    // Position among the parallel plates, matching the indexing of
                    // SetFilterForParallelPlateOfBeam. It stays -1 when no parallel plates are
                    // found or the plate is not among them.
                    if (ConnectedBeamTools.GetParallelPlates(beam, mainPlate.CenterPlane.NormalVector, out var parallelPlates, tolerance))
                    {
                        plateIndex = parallelPlates.IndexOf(plate);      
                    }

                    libData.WriteObject<SelectOpCmdProp>(beamPlatePropId, new SelectOpCmdProp { ActualId = plateIndex });
                    return plate;
                }
                else if (TemplatesTools.ParsePartOperationId(path, out uint actualOIdHi, out uint actualOIdLow))
                {
                    int actualOId = (int)ConnectionModelTools.GetIdentifier(actualOIdHi, actualOIdLow);
                    libData.WriteEnum<RequiredPartType>(objTypeId, RequiredPartType.Plate);
                    libData.WriteObject<SelectOpCmdProp>(platePropId, new SelectOpCmdProp { ActualId = actualOId });
                    return context?.ConnectionModel.PartByOperationId(actualOIdHi, actualOIdLow);
                }
            } catch (Exception e)
            {
                ideaLogger.LogDebug($"WriteBeamOrParallelPlate failed path = '{path}'", e);
                libData.WriteEnum<RequiredPartType>(objTypeId, RequiredPartType.None);
            }

            return null;
        }

        /// <summary>
        /// Writes path value into connection data object
        /// </summary>
        /// <param name="libData">Connection libItem data</param>
        /// <param name="context">Connection editor context</param>
        /// <param name="path">Path</param>
        /// <param name="selectedEntityId">The property id where to write the path</param>
        /// <param name="prop">The property where to write the path and the type of part</param>
        public static void WriteBeamOrPlateSelection(LibItemData libData, IConnectionEditorContext context, string path, int selectedEntityId, SelectOpCmdWithFilterSwitchProp prop)
        {
            if (string.IsNullOrEmpty(path))
            {
                libData.WriteObject<SelectOpCmdWithFilterSwitchProp>(selectedEntityId, prop);
                return;
            }

            if (TemplatesTools.IsBeamByOperationArg(path))
            {
                prop.PartType = RequiredPartType.Beam;
                prop.ActualId = TemplatesTools.ParseBeamOperationId(path);
            }
            else
            {
                TemplatesTools.ParsePartOperationId(path, out uint actualOIdHi, out uint actualOIdLow);
                prop.ActualId = (int)ConnectionModelTools.GetIdentifier(actualOIdHi, actualOIdLow);
                prop.PartType = RequiredPartType.Plate;
            }

            libData.WriteObject<SelectOpCmdWithFilterSwitchProp>(selectedEntityId, prop);
        }

        /// <summary>
        /// Writes path value into connection data object (This method allows entering beam as well as its sub-part) 
        /// </summary>
        /// <param name="libData">Connection libItem data</param>
        /// <param name="context">Connection editor context</param>
        /// <param name="path">Path</param>
        /// <param name="selectedEntityId">The property id where to write the path</param>
        /// <param name="prop">The property where to write the path and the type of part</param>
        public static void WriteBeamOrPlateOfBeamSelection(LibItemData libData, IConnectionEditorContext context, string path, int selectedEntityId, SelectOpCmdWithFilterSwitchProp prop)
        {
            if (string.IsNullOrEmpty(path))
            {
                libData.WriteObject<SelectOpCmdWithFilterSwitchProp>(selectedEntityId, prop);
                return;
            }
            if (TemplatesTools.ParsePlateOfBeam(path, out int actualOId, out int idxPlate))
            {
                IConnectedBeam connectedBeam = context.ConnectionModel.BeamByOperationId(actualOId);
                bool isBeamNonPrismatic = connectedBeam.CrossSection.CrossSectionType == CrossSectionType.CSCircleCorrodedByRatio ||
                                          connectedBeam.CrossSection.CrossSectionType == CrossSectionType.CSCircle;
                // Circular members use all plates, matching SetFilterForBeamAndPlateOfBeam only
                // when that was called with includeCircle. A plate not in the list gives -1, which
                // encodes as the beam-only code 255.
                List<IPlate> plates = (isBeamNonPrismatic) ? connectedBeam.Plates.Values.ToList() : GetPlatesOfBeam(connectedBeam);
                IPlate plate = connectedBeam.GetIndexPlate(idxPlate);
                int index = plates.IndexOf(plate);

                prop.PartType = RequiredPartType.Beam;
                prop.ActualId = CreateCompositeID_BeamAndPlateOfBeam(actualOId, index);
            } else if (TemplatesTools.IsBeamByOperationArg(path))
            { 
                prop.PartType = RequiredPartType.Beam;
                // Beam-only paths are stored as a composite id with code 255, so every Beam-type
                // ActualId written here is composite.
                prop.ActualId = CreateCompositeID_BeamAndPlateOfBeam(TemplatesTools.ParseBeamOperationId(path), -1); 
            }
            else
            {
                TemplatesTools.ParsePartOperationId(path, out uint actualOIdHi, out uint actualOIdLow);
                prop.ActualId = (int)ConnectionModelTools.GetIdentifier(actualOIdHi, actualOIdLow);
                prop.PartType = RequiredPartType.Plate;
            }

            libData.WriteObject<SelectOpCmdWithFilterSwitchProp>(selectedEntityId, prop);
        }

        public static IConnectionPart WritePlateOrBeamPlateSelection(LibItemData libData, IConnectionEditorContext context, string path, int selectedEntityId, SelectOpCmdWithFilterSwitchProp prop)
        {
            if (string.IsNullOrEmpty(path))
            {
                prop.PartType = RequiredPartType.None;
                libData.WriteObject<SelectOpCmdWithFilterSwitchProp>(selectedEntityId, prop);
                return null;
            }

            try
            {
                if (TemplatesTools.ParsePlateOfBeam(path, out int beamActualOId, out int idxPlate))
                {
                    // The prop is written once before the beam lookup and again after ActualId is
                    // set.
                    libData.WriteObject<SelectOpCmdWithFilterSwitchProp>(selectedEntityId, prop);

                    IConnectedBeam beam = context.ConnectionModel.BeamByOperationId(beamActualOId);
                    bool isBeamNonPrismatic = beam.CrossSection.CrossSectionType == CrossSectionType.CSCircleCorrodedByRatio ||
                                              beam.CrossSection.CrossSectionType == CrossSectionType.CSCircle;
                    List<IPlate> plates = isBeamNonPrismatic ? beam.Plates.Values.ToList() : GetPlatesOfBeam(beam);
                    var plate = beam.GetPlate(idxPlate);
                    int index = plates.IndexOf(plate);
                    prop.PartType = RequiredPartType.Beam;
                    prop.ActualId = CreateCompositeID_BeamAndPlateOfBeam(beamActualOId, index);
                    libData.WriteObject<SelectOpCmdWithFilterSwitchProp>(selectedEntityId, prop);
                    return plate;
                }
                else if (TemplatesTools.ParsePartOperationId(path, out uint actualOIdHi, out uint actualOIdLow))
                {
                    int actualOId = (int)ConnectionModelTools.GetIdentifier(actualOIdHi, actualOIdLow);
                    prop.PartType = RequiredPartType.Plate;
                    prop.ActualId = actualOId;
                    libData.WriteObject<SelectOpCmdWithFilterSwitchProp>(selectedEntityId, prop);
                    return context?.ConnectionModel.PartByOperationId(actualOIdHi, actualOIdLow);
                }

                return null;
            }
            catch (Exception e)
            {
                // A failed parse or lookup clears the part type but leaves ActualId as it was.
                ideaLogger.LogDebug($"WritePlateOrBeamPlateSelection failed path = '{path}'", e);
                prop.PartType = RequiredPartType.None;
                libData.WriteObject<SelectOpCmdWithFilterSwitchProp>(selectedEntityId, prop);
                return null;
            }
        }

        public static IConnectionPart WritePlateOfBeamSelection(LibItemData libData, IConnectionEditorContext context, string path, int selectedEntityId, SelectOpCmdWithFilterSwitchProp prop)
        {
            if (string.IsNullOrEmpty(path))
            {
                prop.PartType = RequiredPartType.None;
                libData.WriteObject<SelectOpCmdWithFilterSwitchProp>(selectedEntityId, prop);
                return null;
            }

            // Only plate-of-beam paths are accepted. Any other non-empty path returns null and
            // writes nothing.
            if (TemplatesTools.ParsePlateOfBeam(path, out int beamActualOId, out int idxPlate))
            {
                libData.WriteObject<SelectOpCmdWithFilterSwitchProp>(selectedEntityId, prop);

                IConnectedBeam beam = context.ConnectionModel.BeamByOperationId(beamActualOId);
                var plate = beam.GetPlate(idxPlate);
                // Indexing uses GetPlatesOfBeam regardless of cross-section, matching
                // SetFilterForPlateOfBeam only when includeCircle is false or the member is not
                // circular.
                int index = GetPlatesOfBeam(beam).IndexOf(plate);
                prop.PartType = RequiredPartType.Beam;
                prop.ActualId = CreateCompositeID_BeamAndPlateOfBeam(beamActualOId, index);
                libData.WriteObject<SelectOpCmdWithFilterSwitchProp>(selectedEntityId, prop);
                return plate;
            }

            return null;
        }

        /// <summary>
        /// Writes path value into connection data object and returns the selected part
        /// </summary>
        /// <param name="libData">Connection libItem data</param>
        /// <param name="context">Connection editor context</param>
        /// <param name="path">Path</param>
        /// <param name="selectedEntityId">The property id where to write the path</param>
        /// <param name="prop">The property where to write the path and the type of part</param>
        /// <param name="mainPlate">The reference plate</param>
        /// <param name="tolerance">Parallelism tolerance</param>
        /// <returns>The added connection part</returns>
        public static IConnectionPart WriteBeamOrParallelPlateSelection(LibItemData libData, IConnectionEditorContext context, string path, int selectedEntityId, SelectOpCmdWithFilterSwitchProp prop, IPlate mainPlate, double tolerance = 1e-9)
        {
            if (string.IsNullOrEmpty(path))
            {
                prop.PartType = RequiredPartType.None;
                libData.WriteObject<SelectOpCmdWithFilterSwitchProp>(selectedEntityId, prop);
                return null;
            }

            if (TemplatesTools.ParsePlateOfBeam(path, out int beamActualOId, out int idxPlate))
            {
                IConnectedBeam beam = context.ConnectionModel.BeamByOperationId(beamActualOId);
                IPlate plate = beam.GetPlate(idxPlate);
                int plateIndex = -1;
                // Position among parallel plates. When the plate is not parallel, -1 is encoded as
                // the beam-only code 255.
                if (ConnectedBeamTools.GetParallelPlates(beam, mainPlate.CenterPlane.NormalVector, out var parallelPlates, tolerance))
                {
                     plateIndex = parallelPlates.IndexOf(plate);
                }

                prop.PartType = RequiredPartType.Beam;
                prop.ActualId = CreateCompositeID_BeamAndPlateOfBeam(beamActualOId, plateIndex);
                libData.WriteObject<SelectOpCmdWithFilterSwitchProp>(selectedEntityId, prop);
                return plate;
            } else if (TemplatesTools.ParsePartOperationId(path, out uint actualOIdHi, out uint actualOIdLow))
            {
                int actualOId = (int)ConnectionModelTools.GetIdentifier(actualOIdHi, actualOIdLow);
                prop.PartType = RequiredPartType.Plate;
                prop.ActualId = actualOId;
                libData.WriteObject<SelectOpCmdWithFilterSwitchProp>(selectedEntityId, prop);
                return context?.ConnectionModel.PartByOperationId(actualOIdHi, actualOIdLow);
            }

            return null;
        }

        /// <summary>
        /// Gets string path presentation for IConnectionPart IEnumerable.
        /// </summary>
        /// <param name="ids">Array of IDs</param>
        /// <returns>String path presentation</returns>
        public static string GetBeamsPath(IEnumerable<int> ids, IConnectionEditorContext context)
        {          
            StringBuilder sb = new StringBuilder();
            int correctIdsCount = 0;

            // Duplicates are removed and ids below 1 are skipped. Example: [3, 0, 3, 7] gives
            // "BeamByOperationId(3),BeamByOperationId(7)". When no id is valid, the result is
            // null, not an empty string.
            foreach (int id in ids.Distinct())
            {
                if (id < 1)
                {
                    continue;
                }

                if (correctIdsCount > 0)
                {
                    sb.Append(",");
                }

                sb.AppendFormat("BeamByOperationId({0})", id);
                correctIdsCount++;
            }

            if (correctIdsCount < 1)
            {
                return null;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Gets string path presentation for Beam by id before validation
        /// </summary>
        /// <param name="id">Beam id</param>
        /// <param name="context">The context</param>
        /// <returns>String path presentation</returns>
        public static string GetBeamPath(int id, IConnectionEditorContext context)
        {
            // Id 0 falls back to the first beam in DataWs. The result is null only when DataWs has
            // no beams.
            if (id == 0)
            {
                if (!context.DataWs.Beams.Any())
                {
                    return null;
                }
                else
                {
                    id = context.DataWs.Beams.First().Value.Id;
                }
            }

            return string.Format("BeamByOperationId({0})", id);
        }

        /// <summary>
        /// Gets string path presentation for Beam by id before validation
        /// </summary>
        /// <param name="id">Beam id</param>
        /// <param name="context">The context</param>
        /// <returns>String path presentation</returns>
        public static string GetBeamPathOrNull(int id, IConnectionEditorContext context)
        {
            if (id == 0)
            {
                return null;
            }
            else
            {
                return string.Format("BeamByOperationId({0})", id);
            }
        }

        /// <summary>
        /// Gets string path presentation for Plate by operationid value
        /// </summary>
        /// <param name="operationId">Plate id</param>
        /// <returns>String path presentation</returns>
        public static string GetPlatePath(int operationId, IConnectionEditorContext context)
        {
            // Id 0 falls back to the first operation command's id. First throws when there are
            // none.
            if (operationId == 0)
            {
                operationId = context.DataWs.OpCommands.First().Value.Id;
            }

            return string.Format("PartByOperationId({0})", operationId);
        }

        /// <summary>
        /// Gets string path presentation for Plate by operationid value
        /// </summary>
        /// <param name="operationId">Plate id</param>
        /// <returns>String path presentation</returns>
        public static string GetPlatePathOrNull(int operationId)
        {
            if (operationId == 0)
            {
                return null;
            }

            return string.Format("PartByOperationId({0})", operationId);
        }

        /// <summary>
        /// Gets string path presentation for Plate by id value
        /// </summary>
        /// <param name="beamOperationId">Beam id</param>
        /// <param name="plateId">Plate id</param>
        /// <returns>String path presentation</returns>
        public static string GetPlateOfBeamPath(int beamOperationId, int plateId, IConnectionEditorContext context)
        {
            return string.Format("BeamByOperationId({0}).GetPlate({1})", beamOperationId, plateId);
        }

        /// <summary>
        /// Gets string path presentation for Plate by index value
        /// </summary>
        /// <param name="beamOperationId">Beam id</param>
        /// <param name="plateInx">Plate index</param>
        /// <returns>String path presentation</returns>
        public static string GetPlateOfBeamByInxPath(int beamOperationId, int plateInx, IConnectionEditorContext context)
        {
            return string.Format("BeamByOperationId({0}).GetIndexPlate({1})", beamOperationId, plateInx);
        }

        /// <summary>
        /// Gets string path presentation for WorkPlane by id value
        /// </summary>
        /// <param name="operationId">Plane id</param>
        /// <returns>String path presentation</returns>
        public static string GetWorkPlanePath(int operationId, IConnectionEditorContext context)
        {
            // Returns string.Empty, not null, for id 0, unlike GetBeamPathOrNull and
            // GetPlatePathOrNull.
            if (operationId == 0)
            {
                return string.Empty;
            }

            return string.Format("WorkPlaneByOperationId({0})", operationId);
        }

        /// <summary>
        /// Gets string path presentation for ConcreteBlock by id value
        /// </summary>
        /// <param name="operationId">Block id</param>
        /// <returns>String path presentation</returns>
        public static string GetConcreteBlockPath(int operationId, IConnectionEditorContext context)
        {
            if (operationId == 0)
            {
                return string.Empty;
            }

            return string.Format("ConcreteBlockByOperationId({0})", operationId);
        }

        /// <summary>
        /// Gets the plates of the beam.
        /// </summary>
        /// <param name="selectedMember">The selected member.</param>
        /// <returns>The plates</returns>
        public static List<IPlate> GetPlatesOfBeam(IConnectedBeam selectedMember)
        {
            // A null member gives an empty list, so callers' IndexOf returns -1 instead of
            // throwing.
            if (selectedMember == null)
            {
                ideaLogger.LogDebug("GetPlatesOfBeam - selectedMember is null !!");
                return new List<IPlate>();
            }

            // Drops every plate flagged RetainedPerpendicular. The plate indexes in composite ids
            // depend on this filter and on the order of Plates.Values.
            return selectedMember.Plates.Values.Where((IPlate p) => (p.PartType & PartType.RetainedPerpendicular) == 0).ToList();
        }

        /// <summary>
        /// Double to string --> concate string separated by spases
        /// </summary>
        /// <param name="doubles">List of doubles</param>
        /// <param name="scale">Value scale</param>
        /// <param name="format">Double format</param>
        /// <returns>String value</returns>
        public static string DoublesToString(IEnumerable<double> doubles, double scale = 1, string format = "F3")
        {
            // Invariant culture keeps '.' as the decimal mark. Example: [1.5, 2] with scale 1000
            // gives "1500.000 2000.000".
            return string.Join(" ", doubles.Select((double v) => (scale * v).ToString(format, CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// String to double --> parses string separated by spases
        /// </summary>
        /// <param name="values">String value</param>
        /// <param name="scale">Value scale</param>
        /// <returns>List of doubles</returns>
        public static List<double> EvaluateListOfDoubles(string values, double scale)
        {
            // Null or empty input gives null, not an empty list.
            if (string.IsNullOrEmpty(values))
            {
                return null;
            }

            string[] split = values.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);   // no empty elems
            List<double> ret = new List<double>(split.Length);
            foreach (string s in split)
            {
                // Tokens that do not parse are dropped without notice. NumberStyles.Any accepts
                // ',' as a group separator, so "1,5" reads as 15. Example: "1 x 2.5" with scale
                // 0.001 gives [0.001, 0.0025].
                if (double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out double val))
                {
                    ret.Add(val);
                    ret[ret.Count - 1] = val * scale;
                }
            }

            return ret;
        }

        /// <summary>
        /// Delimiters for string to list of integers. Can be extended.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        private static readonly char[] charSeparators = { ',', ' ' };

        /// <summary>
        /// String to integers --> parses string separated by commas or spaces
        /// </summary>
        /// <param name="values">String value</param>
        /// <returns>List of integers</returns>
        public static List<int> EvaluateListOfIntegers(string values)
        {
            if (string.IsNullOrEmpty(values))
            {
                return null;
            }

            string[] split = values.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);   // no empty elems
            List<int> ret = new List<int>(split.Length);
            foreach (string s in split)
            {
                // Commas already split the text, so they never reach the parser. NumberStyles.Any
                // lets "3.0" parse as 3, while "3.5" is dropped along with other unparseable
                // tokens.
                if (int.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out int val))
                {
                    ret.Add(val);
                }
            }

            return ret;
        }

        /// <summary>
        /// Parses CSS ID examples: '', '#42', '#', 'Generator error name'.
        /// </summary>
        /// <param name="cssName">Name of css</param>
        /// <param name="context">Command parameter data</param>
        /// <returns>CssOpCmdProp</returns>
        public static CssOpCmdProp ParseCssId(string cssName, ConnectionDataContract context)
        {
            int actualCssId = 0;
            CssOpCmdPropFilter filter = CssOpCmdPropFilter.Nothing;
            if (!string.IsNullOrEmpty(cssName))
            {
                // Only "#<number>" sets the id. A name without '#', a bare '#' or a non-numeric
                // suffix leaves 0.
                if (cssName[0] == '#')
                {
                    int.TryParse(cssName.Substring(1), out actualCssId);
                }

                // With a context, an unresolved non-empty name falls back to the first
                // cross-section; First throws when there are none. Null or empty names stay 0 even
                // with a context.
                if (context != null && actualCssId == 0)
                {
                    actualCssId = context.CrossSections.First().Key;
                }
            }

            return new CssOpCmdProp { CssId = actualCssId, Filter = filter };
        }

        /// <summary>
        /// Parses Material name
        /// Parses string in format:  '#<Id> <MaterialProps:Grade> <MaterialType> <CodeName>'
        /// Try find material in project's material by Id, Grade, Type or CodeName.
        /// </summary>
        /// <param name="material">Name of material</param>
        /// <param name="connectionData">Command parameter data</param>
        /// <returns>MaterialMprlData</returns>
        public static MaterialMprlData ParseMaterial(string material, ConnectionDataContract connectionData)
        {
            if (string.IsNullOrWhiteSpace(material))
            {
                return null;
            }

            MaterialMprlData value = null;

            if (material[0] == '#')
            {
                int materialId = 0;
                // int.Parse throws on a non-numeric suffix such as "#" or "#A". An unknown id
                // leaves the result null.
                materialId = int.Parse(material.Substring(1));

                if (connectionData.Materials.TryGetValue(materialId, out MaterialData md))
                {
                    value = md.IdMprl;
                }
            }
            else
            {
                // The name is matched exactly and case-sensitively. With no match, a new entry
                // carrying only the name is returned, never null.
                var md = connectionData.Materials.Values.FirstOrDefault(x => x.ReadName() == material);
                if (md != null)
                {
                    value = md.IdMprl;
                }
                else
                {
                    value = new MaterialMprlData { Name = material };
                }
            }

            return value;
        }

        /// <summary>
        /// Sets values into dictionary for all value of Type
        /// </summary>
        /// <typeparam name="T">Enum type</typeparam>
        /// <param name="unvisibility">Value</param>
        /// <param name="unVisibility">Dictionary to set</param>
        /// <param name="shiftId">Shift Id</param>
        public static void SetVisibilityForAll<T>(bool? unvisibility, Dictionary<int, bool?> unVisibility, int shiftId = 0)
        {
            // The foreach unboxes each value to int, so T must be an enum with an int underlying
            // type. Keys are value + shiftId, and existing keys are overwritten.
            foreach (int val in System.Enum.GetValues(typeof(T)))
            {

                unVisibility[val + shiftId] = unvisibility;
            }
        }

        /// <summary>
        /// Sets values into dictionary for all sended values
        /// </summary>
        /// <typeparam name="T">Enum type</typeparam>
        /// <param name="values">Values to be modifed</param>
        /// <param name="unvisibility">Value</param>
        /// <param name="unVisibility">Dictionary to set</param>
        public static void SetVisibilityFor<T>(IEnumerable<T> values, bool? unvisibility, Dictionary<int, bool?> unVisibility)
        {
            // Cast<int> requires T to be an enum with an int underlying type; other types throw
            // when enumerated.
            foreach (int rt in values.Cast<int>())
            {
                unVisibility[rt] = unvisibility;
            }
        }

        /// <summary>
        /// Sets values into dictionary for all item
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="unvisibility">Value</param>
        /// <param name="unVisibility">Dictionary to set</param>
        public static void SetVisibilityFor(int key, bool? unvisibility, Dictionary<int, bool?> unVisibility)
        {
            if (unVisibility.ContainsKey(key))
            {
                unVisibility[key] = unvisibility;
            }
            else
            {
                unVisibility.Add(key, unvisibility);
            }
        }

        /// <summary>
        /// Weld options UI parameter parse to C.M.
        /// Problems with designCode are probably bad design.
        /// </summary>
        /// <param name="weldProp">Weld Controled data</param>
        /// <param name="weld">Load data for current member</param>
        /// <param name="desingCode">DesiCode</param>
        public static void WeldToCM(this WeldDataCmdProp weldProp, WeldData weld, CodeType desingCode)
        {
            weld.WeldType = weldProp.WeldType;
            weld.Size = weldProp.Size;
            weld.WeldMaterialName = GetWeldMaterialName(weldProp, desingCode);
        }

        public static string GetWeldMaterialName(WeldDataCmdProp weldData, CodeType designCode)
        {
            // Materials with Id 1 or more are written as "#<Id>", the form ParseMaterial resolves
            // by id; example: Id 12 gives "#12". Id below 1 uses MprlName. A null material uses
            // the code's default.
            string wm = (weldData.Material == null) ? CodeDependentData.GetDefaultWeldMaterial(designCode) : "#" + weldData.Material.Id;
            if ((weldData.Material != null) && weldData.Material.Id < 1)
            {
                wm = weldData.Material.MprlName;
            }

            return wm;
        }

        /// <summary>
        /// Determines whether the tested part can be used by the current operation.
        /// </summary>
        /// <param name="currentOperationId">The current operation identifier.</param>
        /// <param name="testedPartOperationId">The compared part operation identifier.</param>
        /// <returns>Part filtering value</returns>
        public static bool CheckBeamOperationId(int currentOperationId, int testedPartOperationId)
        {
            // Operation id 0 means no restriction.
            if (currentOperationId == 0)
            {
                return true;
            }

            // An added beam has flag bits in 0x70000000 and the id of the operation that created
            // it in the low 16 bits. Only later operations may use it. Example: 0x10000005 is
            // rejected for operation 5 and accepted for operation 6.
            if ((testedPartOperationId & 0x70000000) > 0)
            {
                var conversionDepth = testedPartOperationId & 0x0000FFFF; // press bytes of operationId to short because of compatibility.
                return currentOperationId > conversionDepth;
            }

            return true;
        }

        /// <summary>
        /// Gets the beams added by subparts.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>Collection of SelectOpCmdProp</returns>
        public static IEnumerable<SelectOpCmdProp> GetAddedMembers(IConnectionEditorContext context)
        {
            // Added beams are the ones with any 0x70000000 bit in their operation id, the same
            // test CheckBeamOperationId uses.
            return context.ConnectionModel.Beams.Values
                .Where((IConnectedBeam b) => (b.OperationId & 0x70000000) > 0)
                .Select((IConnectedBeam b) => new SelectOpCmdProp() { ActualId = b.OperationId });
        }

        /// <summary>
        /// Determines whether [is offset string valid] [the specified string].
        /// </summary>
        /// <param name="str">The string.</param>
        /// <returns>error message</returns>
        public static string IsOffsetValid(string str)
        {
            try
            {
                SyneLin.Connections.Data.Offset offset = DataHelper.ParseToOffset(str);
                // Null means valid. Any negative side returns a message, and any parse exception
                // returns the format message.
                if (offset.Bottom < 0 || offset.Left < 0 || offset.Right < 0 || offset.Top < 0)
                {
                    return string.Format(Resources.GreaterOrEqualZero, Resources.Cmd_BasePlate_FoundBlockOffset);
                }
            } catch 
            {
                return Resources.InvalidStringFormat;
            }

            return null;
        }

        #region private implementation
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("ideaconnection.libcmdtools");

        /// <summary>
        /// Method to sets connection part into adequate data selection prop
        /// </summary>
        /// <typeparam name="TPart">IConnectionPart template</typeparam>
        /// <typeparam name="TCmd">SelectOpCmdProp template</typeparam>
        /// <param name="data">Arguments</param>
        /// <param name="availableParts">Collection of available parts</param>
        /// <param name="operationId">Filter operation id</param>
        /// <param name="ret">Validation result</param>
        /// <param name="part">SelectOpCmdProp</param>
        /// <param name="propId">Property id</param>
        /// <param name="entityType">EntityType of the part</param>
        /// <returns>Actual id of the part</returns>
        private static int SetFilterForConnectionPart<TPart, TCmd>(LibItemData data, IEnumerable<TPart> availableParts, int operationId, ValidateResult ret, TCmd part, int propId, EntityType entityType) where TPart : IConnectionPart where TCmd : SelectOpCmdProp, new()
        {
           
            // The default is taken before the operation filter, so it may name a part that is not
            // listed. FixActualId below then replaces it.
            if (part.ActualId == 0)
            {
                // FirstOrDefault leaves ActualId at 0 when no parts exist; FixActualId then keeps
                // it 0.
                var selected = availableParts.FirstOrDefault();
                if (selected != null)
                {
                    part.ActualId = selected.OperationId;
                }
            }

            FilterSelectOpCmdProp filter = FilterSelectOpCmdProp.Default;
            if (operationId < 1)
            {
                // filter all items
                operationId = int.MaxValue;
            }

            // Only parts created by earlier operations are listed; the comparison is strict.
            filter.List.AddRange(
                availableParts.
                Where((TPart pp) => pp.OperationId < operationId).Select((TPart p) => new FilterSelectOpCmdProp.Rec
                {
                    Id = p.OperationId,
                    Name = p.Name,
                    EntityType = entityType
                })
            );

            FixActualId<TCmd>(part, filter);
            ret.SetFiltering<FilterSelectOpCmdProp>(propId, filter);
            data.WriteObject<TCmd>(propId, part);
            return part.ActualId;
        }

        /// <summary>
        /// Fixes valid actual ID in GUI when data are changing
        /// </summary>
        /// <param name="part">Property data</param>
        /// <param name="filter">Fileter data</param>
        private static void FixActualId<U>(U part, FilterSelectOpCmdProp filter) where U : SelectOpCmdProp, new()
        {
            // Keep the current id if it is listed, else take the first record. A "not specified"
            // record inserted first therefore wins. With no records the id becomes 0.
            if (filter.List.Count > 0)
            {
                if (!filter.List.Any((v) => v.Id == part.ActualId))
                {
                    part.ActualId = filter.List[0].Id;
                }

                return;
            }

            // List.Count is 0, no items to select
            part.ActualId = 0;
        }
        #endregion
    }
}
