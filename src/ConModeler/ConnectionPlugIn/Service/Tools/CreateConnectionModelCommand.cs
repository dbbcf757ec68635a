/*
 * Builds a connection model from the stored data contract by replaying its commands through a
 * script engine. Create first scans the operation commands to decide whether a base plate, a weld
 * or a concrete-block connector makes members stand as supports. It then turns each usable member
 * into a segment command, sets its support code and collects the largest section size and circular
 * hollow radius into the engine context. Segments are executed, eccentricities are set in
 * alignment order and operation commands run by ascending key. The model is then finished and
 * member lengths adjusted before dissipative zones and temperature components run and clash checks
 * optionally follow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI;
using CI.StructModel.Libraries.CrossSection;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Tools;
using SyneLin.ConnectionBuilder;
using SyneLin.ConnectionService;
using PrideZa.Diagnostics;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{

    /// <summary>
    /// Holds only the script engine factory. Each Create call builds its own engine and disposes of
    /// it when the using block ends.
    /// </summary>
    public class CreateConnectionModelCommand
    {
        public CreateConnectionModelCommand(IScriptEngineFactory scriptEngineFactory)
        {
            ScriptEngineFactory = scriptEngineFactory;
        }

        private IScriptEngineFactory ScriptEngineFactory { get; set; }

        /// <summary>
        /// Puts new connection data and a new model for the header's node id on
        /// arg.ConnectionOperations, replacing whatever it held before.
        /// </summary>
        public void Create(IScriptExecutionContext scriptContext, CreateConnectionModelCommandArg arg)
        {
            ideaLogger.LogDebug("Create", null);
            // The SortedDictionary copies order members and commands by their integer key, so
            // execution follows ascending ids whatever the order of the source dictionaries.
            var sortedBeams = new SortedDictionary<int, BeamData>(arg.WsData.Beams);
            var sortedOpCommands = new SortedDictionary<int, OpCommandData>(arg.WsData.OpCommands);

            arg.ConnectionOperations.ConnectionData = new ConnectionData() { NodeId = arg.WsData.HeaderData.NodeId };

            var connectionModel = new ConnectionModel(arg.WsData.HeaderData.NodeId);
            arg.ConnectionOperations.ConnectionModel = connectionModel;

            using (var scriptEngine = this.ScriptEngineFactory.CreateScriptEngine(scriptContext, connectionModel))
            {
                var createSegmentCmdData = new List<ConnectionCmdData>(arg.WsData.Beams.Values.Count);

                double maxSectionDim = double.MinValue;

                int supportedBeamId = 0;
                bool isEnabledBasePlate = false;
                bool checkEquilibrium = arg.WsData.HeaderData.CheckEquilibrium;
                bool isEquilibriumType = arg.WsData.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eStiffness;
                bool isHorozontalTyingType = arg.WsData.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eHorizontalTying;
                bool isMaxCapacity = arg.WsData.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eMaxCapacity;
                // This pre-scan of active operation commands stops at the first base plate
                // command, weld connector grid, or bolted connector grid tied to a concrete block.
                // Any of these sets isEnabledBasePlate, and commands after it are not inspected.
                foreach (var cmd in sortedOpCommands.Values)
                {
                    if (!cmd.IsActive)
                    {
                        continue;
                    }
                    if (cmd.CommandId.Equals(ConnectionCmdTypes.CreateBasePlateCommandGuid))
                    {
                        // BasePlate => all members will stand as supports
                        isEnabledBasePlate = true;
                        break;
                    }
                    if (cmd.CommandId.Equals(ConnectionCmdTypes.ConnectorGridCommandGuid))
                    {
                        if (!cmd.Data.ContainsId((int)ConnectorGridDataIdentifiers.Fastener))
                        {
                            continue;
                        }
                        var fastenerType = cmd.Data.ReadEnum<Fastener>((int)ConnectorGridDataIdentifiers.Fastener);
                        var isConcreteBlock = false;
                        // A bolt assembly counts as concrete-block only when the switch property
                        // requires a concrete block and the selection type is a plate or a cross
                        // section. If the selection entry is missing, selectedPartType stays
                        // Unknown, which leaves the flag false.
                        if (fastenerType == Fastener.BoltAssembly)
                        {
                            // determine what partType is filled
                            var swPropertyValue = cmd.Data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)ConnectorGridDataIdentifiers.BoltAssemblyPartType);
                            var selectedPartType = ItemType.Unknown;
                            cmd.Data.TryReadEnum((int)ConnectorGridDataIdentifiers.BoltAssemblySelectionType, ref selectedPartType);
                            if (swPropertyValue?.PartType == RequiredPartType.ConcreteBlock)
                            {
                                if (selectedPartType == ItemType.Plate || selectedPartType == ItemType.CrossSection)
                                {
                                    isConcreteBlock = true;
                                }
                            }
                        }

                        if (fastenerType == Fastener.Weld || isConcreteBlock)
                        {
                            // Weld or Concrete => all members, which are not used in S-S connectors, will stand as supports
                            isEnabledBasePlate = true;
                            break;
                        }
                    }
                }

                double maxRadius = double.MinValue;
                // create all member segments
                foreach (var memberData in sortedBeams.Values)
                {
                    // A deactivated member is recorded in the context and gets no segment.
                    if (memberData.Deactive)
                    {
                        scriptEngine.Context.DeactivatedBeams.Add(memberData.Id);
                        continue;
                    }

                    if (memberData.Data == null)
                    {
                        // a component, which is not editable (e.g. "Weld and Stresses") is inactive => data have to be empty
                        continue;
                    }

                    // The member data is converted by the library command for its CommandId. The
                    // stored member's id and name then overwrite what the conversion produced.
                    var cmdData = arg.LibCmdFactory.CreateType(memberData.CommandId).ToCM(memberData.Data) as CreateSegmentCommandData;
                    cmdData.OperationId = memberData.Id;
                    cmdData.Name = memberData.Name;
                    createSegmentCmdData.Add(cmdData);
                    // Only members whose cross section is found contribute to the maxima. Example:
                    // sections of 300×200 and 250×400 give maxSectionDim 400. A circular hollow
                    // section also offers its first component's radius to maxRadius.
                    ICrossSection cs = scriptEngine.Context.GetCrossSectionByName(cmdData.CrossSectionType, cmdData.MaterialName);
                    if (cs != null)
                    {
                        var r = cs.Bounds;
                        maxSectionDim = Math.Max(maxSectionDim, Math.Max(r.Width, r.Height));
                        if (cs.CrossSectionType == CrossSectionType.CssSteelCircularHollow || cs.CrossSectionType == CrossSectionType.CssComponentCircularHollow)
                        {
                            var radius = (cs.Components.Items[0].Geometry as CI.Geometry2D.Shapes.Steel.CssSteelCircularHollow).Radius;
                            if (maxRadius.IsLesser(radius))
                            {
                                maxRadius = radius;
                            }
                        }
                    }

                    // A bearing member sets supportedBeamId to -1; without one it stays 0.
                    if (memberData.IsBearing)
                    {
                        supportedBeamId = -1;
                    }

                    // Support rules apply in priority order: base plate, then stiffness,
                    // horizontal tying and max capacity analysis, then the bearing default. An
                    // insert point equal to 0.5 on the reference line gives both-side support, and
                    // any other point gives left support. A member that no branch touches keeps
                    // the SupportCode from its conversion.
                    if (isEnabledBasePlate)
                    {
                        // placing of members into supports is handled by base plate
                        cmdData.SupportCode = 0;
                    }
                    else if (isEquilibriumType)
                    {
                        // In stiffness analysis only non-bearing members get a support code;
                        // bearing ones keep the converted value.
                        if (!memberData.IsBearing)
                        {
                            if (0.5.IsEqual(cmdData.InsertPointOnRefLine))
                            {
                                cmdData.SupportCode = 3; // bothside supported
                            }
                            else
                            {
                                cmdData.SupportCode = 2; // left supported
                            }
                        }
                    }
                    else if (isHorozontalTyingType)
                    {
                        // In horizontal tying the bearing member gets pinned segment ends instead
                        // of a support code.
                        if (memberData.IsBearing)
                        {
                            cmdData.SegmentEndBehavior = BeamSegmentEndFlags.Pinned;
                        }
                        else
                        {
                            if (0.5.IsEqual(cmdData.InsertPointOnRefLine))
                            {
                                cmdData.SupportCode = 3; // bothside supported
                            }
                            else
                            {
                                cmdData.SupportCode = 2; // left supported
                            }
                        }
                    }
                    else if (isMaxCapacity)
                    {
                        // In max capacity analysis only bearing members get a support code.
                        if (memberData.IsBearing)
                        {
                            if (0.5.IsEqual(cmdData.InsertPointOnRefLine))
                            {
                                cmdData.SupportCode = 3; // bothside supported
                            }
                            else
                            {
                                cmdData.SupportCode = 2; // left supported
                            }
                        }
                    }
                    else if (memberData.IsBearing)
                    {
                        // In the default case, equilibrium checking turns the mid-point case into
                        // right support. Example: InsertPointOnRefLine 0.5 with CheckEquilibrium
                        // true gives 1, and 0.3 gives 2.
                        if (0.5.IsEqual(cmdData.InsertPointOnRefLine))
                        {
                            if (!checkEquilibrium)
                            {
                                cmdData.SupportCode = 3; // bothside supported
                            }
                            else
                            {
                                cmdData.SupportCode = 1; // right supported
                            }
                        }
                        else
                        {
                            cmdData.SupportCode = 2; // left supported
                        }
                    }
                }
                // Example: a MemberLengthRatio of 2 and a largest section dimension of 400 give a
                // default segment length of 800. Both context values are in place before any
                // segment command executes.
                scriptEngine.Context.DefaultBeamSegmentLength = scriptEngine.Context.MemberLengthRatio * maxSectionDim;
                scriptEngine.Context.MaxDiameterCHS = maxRadius;

                // With a base plate the supported member id is 0. Otherwise it is -1 if any
                // bearing member was seen, and 0 if none was.
                scriptEngine.Context.SupportedMemberId = 0;
                if (!isEnabledBasePlate)
                {
                    scriptEngine.Context.SupportedMemberId = supportedBeamId;
                }

                // create all member segments
                foreach (var beam in createSegmentCmdData)
                {
                    arg.ConnectionOperations.ExecuteCommand(scriptEngine, ConnectionCmdTypes.CreateSegmentCommandGuid, beam);

                }

                // orders members for allign commands 
                foreach (var par in OrderMembersForAlignment(connectionModel.Beams))
                {
                    // Eccentricity is applied to each member in the order OrderMembersForAlignment
                    // produces from the alignment links.
                    par.SetEccentricity(connectionModel.Beams);
                }

                // create all operation commands
                foreach (var memberData in sortedOpCommands.Values)
                {
                    if (!memberData.IsActive)
                    {
                        continue;
                    }

                    // A null filter lets every active command through; a non-null filter runs only
                    // the commands whose ids it lists.
                    if (arg.OperationCommandsFilter != null && !arg.OperationCommandsFilter.Contains(memberData.Id))
                    {
                        continue;
                    }

                    var cmdData = arg.LibCmdFactory.CreateType(memberData.CommandId).ToCM(memberData.Data);
                    cmdData.OperationId = memberData.Id;
                    cmdData.Imported = memberData.Imported;
                    cmdData.Name = memberData.Name;
                    // Operation commands execute under their own CommandId, unlike the zones and
                    // temperature components below, which use a fixed command id.
                    arg.ConnectionOperations.ExecuteCommand(scriptEngine, memberData.CommandId, cmdData);
                }

                // Finishing runs after every segment and operation command. The model name and
                // default member lengths are applied to the finished model.
                arg.ConnectionOperations.FinishConnectionModel(scriptEngine.Context);

                arg.ConnectionOperations.ConnectionModel.Name = arg.WsData.HeaderData.Name;
                DefaultMemLenCalc.ModifyLengthOfBeams(scriptEngine.Context, arg.ConnectionOperations.ConnectionModel);
                // Supported-area lengths are adjusted only when the model has lateral torsional
                // restraint areas.
                if (arg.ConnectionOperations.ConnectionModel.LateralTorsionalRestraintAreas.Count > 0)
                {
                    DefaultMemLenCalc.ModifyLengthOfSupportedAreas(scriptEngine.Context, arg.ConnectionOperations.ConnectionModel);
                }


                // zones
                if (arg.WsData.DissipativeZones?.Count > 0)
                {
                    ideaLogger.LogDebug("Create : seismicity", null);
                    var sortedCmds = new SortedDictionary<int, DissipativeItemData>(arg.WsData.DissipativeZones);
                    foreach (var memberData in sortedCmds.Values)
                    {
                        // Zone entries that are inactive or have no data are skipped. The rest run
                        // in ascending key order through the dissipative zone command.
                        if (memberData.Data == null || !memberData.IsActive)
                        {
                            continue;
                        }

                        var cmd = arg.LibCmdFactory.CreateType(memberData.CommandId).ToCM(memberData.Data);
                        cmd.OperationId = memberData.Id;
                        cmd.Name = memberData.Name;

                        arg.ConnectionOperations.ExecuteCommand(scriptEngine, ConnectionCmdTypes.DissipativeZoneCommandGuid, cmd);
                    }
                }

                if (arg.WsData.TemperatureComponents?.Count > 0)
                {
                    var sortedCmds = new SortedDictionary<int, TemperatureData>(arg.WsData.TemperatureComponents);
                    foreach (var memberData in sortedCmds.Values)
                    {
                        // Temperature entries follow the same skip rule and run in key order
                        // through the temperature command.
                        if (memberData.Data == null || !memberData.IsActive)
                        {
                            continue;
                        }

                        var cmd = arg.LibCmdFactory.CreateType(memberData.CommandId).ToCM(memberData.Data);
                        cmd.OperationId = memberData.Id;
                        cmd.Name = memberData.Name;

                        arg.ConnectionOperations.ExecuteCommand(scriptEngine, ConnectionCmdTypes.TemperatureCommandGuid, cmd);
                    }
                }

                // The clash checks run only when the context flag is set, with the plate check
                // before the weld check.
                if(scriptEngine.Context.PlateWeldClashCheck)
                {
                    ideaLogger.LogDebug("Create : Starting clashcheck", null);
                    PlateClash.PlateClashCheck(scriptEngine.Context, arg.ConnectionOperations.ConnectionModel, true);
                    WeldClash.WeldClashCheck(scriptEngine.Context, arg.ConnectionOperations.ConnectionModel, true);
                }
            }
        }

        /// <summary>
        /// Gives TSort each member's dependencies. A member with a known alignment depends on the
        /// member whose OperationId matches its aligned plate's MemberId. A member with Unknown
        /// alignment or no matching target depends on nothing.
        /// </summary>
        private static IEnumerable<IConnectedBeam> OrderMembersForAlignment(IDictionary<int, IConnectedBeam> members)
        {           
             return members.Values.TSort(m => {
                ICreateSegmentParam prop = m.GetParameters();
                if (prop.Alignment != AlignmentType.Unknown)
                {
                    var alignTarget = members.Values.FirstOrDefault(mm => mm.OperationId == prop.AlignedToPlate.MemberId);
                    if (alignTarget != null)
                    {
                        return new[] { alignTarget };
                    }
                }

                return Enumerable.Empty<IConnectedBeam>();
            }, 
            false);            
        }
        /// <summary>
        /// The joined name is lowercased, giving "conmodeler.createconnectionmodelcommand".
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger(string.Join(".", "conmodeler", nameof(CreateConnectionModelCommand)).ToLower());

    }
}
