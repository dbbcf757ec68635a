/*
 * Computes steel connection checks for a mezzanine floor design and returns them as a
 * ConnectionsResults collection. It first reads the partial safety factors and ultimate strength
 * for the design country. It may also derive a base path for per-joint report files from a
 * command-line argument. It then branches on the selected module: a single floor beam yields one
 * connection built from that beam's end forces, while a floor structure yields a girder-to-column
 * joint followed by one floor-beam-to-girder joint per connection point. Each joint's load cases
 * go to one shared connection calculator, and each result gets a load summary keyed by member
 * names before it is added.
 */
using SyneLin.Connections.Data;
using SyneLin.ConnectionService.Model;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Common;
using Pelvilor.CalcController.ConnectionBuilder;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Resources.Properties;
using Pelvilor.Resources.Localizable;
using System.Linq;
using CI;
using System.Threading;
using System;

using System.Collections.Generic;
using System.IO;
using SyneLin.ConnectionService;
using PurlinChecks;

namespace Pelvilor.CalcController.MezzanineFloors
{
    public partial class Controller : CalculationController
    {
        public ConnectionsResults CalculateConnection(MezzanineFloorsData data, ICheckResults results)
        {
            // Both factors are filled as out-parameters from the country's profile data. They feed
            // both the shared connection context and the girder-to-column builder below.
            double gamma_M0, gamma_M5;
            DataTools.ReadYieldAndModulus(ProfilesM.GetInstance(data.CountryCode), out gamma_M0, out gamma_M5);
            ProfileCheckCalculator3 matSafetyFactors = new ProfileCheckCalculator3(gamma_M0, gamma_M5);

            double fu = ProfilesM.GetInstance(data.CountryCode).Fu;

            // Reporting starts enabled only when the IdeaReportFile key is present among the
            // command-line arguments. It stays enabled only if that argument's value points into
            // an existing directory.
            bool reportThreadWorking = Pelvilor.Common.CommandLineArgs.Contains(nameof(Labels.IdeaReportFile));
            string reportMpaPath = null;
            string xlsPath;
            if (reportThreadWorking)
            {
                // This overload returns the argument's value through xlsPath. The directory check
                // below decides whether that value is used.
                if (Pelvilor.Common.CommandLineArgs.Contains(nameof(Labels.IdeaReportFile), out xlsPath, false))
                {
                    // examine directory
                    var directory = Path.GetDirectoryName(xlsPath);
                    if (Directory.Exists(directory))
                    {
                        // The report base is the given file path without its extension. For
                        // example, "out/run.xlsx" becomes "out/run", and the structure branch
                        // later appends joint numbers to get "out/run_1", "out/run_2" and so on.
                        reportMpaPath = Path.Combine(directory, Path.GetFileNameWithoutExtension(xlsPath));
                    }
                }
            }
            // With no usable base path, reporting is switched off. The structure branch then
            // passes null instead of a name built from a null base such as "_1".
            if (string.IsNullOrEmpty(reportMpaPath))
            {
                reportThreadWorking = false;
            }

            // One calculator, created for the current UI culture, is reused for every joint
            // computed in this call.
            var connCalculator = Calculator.Create(System.Threading.Thread.CurrentThread.CurrentUICulture);

            // The constructor takes gamma_M5 before gamma_M0, which is the reverse of the order in
            // which they were read. Keep this argument order when editing.
            var connectionParams = new ConnectionContext(gamma_M5, gamma_M0, fu);
            // setup operace
            List<CalcCaseData> caseData = null;
            var results_Export = new ConnectionsResults();
            if (data.SelectedModule == MezzanineFloorModule.FLOOR_BEAM)
            {
                // For this module the results must be FloorBeamResults. Only the profile result at
                // SelectedResultIndex is checked.
                FloorBeamResults floorBeamResults = results as FloorBeamResults;
                var floorBeamResult = floorBeamResults.ProfileResults[floorBeamResults.SelectedResultIndex];
                var femResult = floorBeamResult.Fem;
                // The first force entry is used as the left-end section of the beam.
                SectionForces beamSectionForceLeft = femResult.Forces[0];
                SectionForces beamSectionForceRight = null;
                // The right-end section is taken only when load forces are enabled and at least
                // one is defined. Otherwise only the base load case is built below.
                if (data.LoadForcesEnabled)
                {
                    if (data.LoadForces.Any())
                    {
                        beamSectionForceRight = femResult.Forces[femResult.Forces.Count - 1];
                    }
                }

                BoltGaugeCalculator connBeamInput = new BoltGaugeCalculator();

                ConnectionParameters plate = new ConnectionParameters();
                plate.Type = data.ConnectionType;
                plate.Tw = data.BeamConnPlateThickness;
                plate.TwCol = null;
                plate.DistEx = data.Gap;
                plate.Weld = data.BeamFinPlateWeldSize;
                plate.Notch = data.Notch;
                plate.DoubleCleat = data.DoubleCleat;
                ConnectionParameters connection = plate;

                // The restraint flag is true only when the beam's stability restriction is
                // Restrained.
                var connPair = connBeamInput.CreateIdeaConnection(data.CountryCode, floorBeamResult.Profile,
                    data.ProfileGirderBeamName, connectionParams, data.FloorBeamLength, 6.0, connection, false, data.BeamStabRest == StabilityRestriction.Restrained);
                CustConnectionInput custConnInput = connPair.ConnectionInput;

                caseData = new List<SyneLin.Connections.Data.CalcCaseData>();
                // The base case negates the left-end shear and moment and the normal force. For
                // example, a left V of 12 is passed as -12.
                var forceBase = connBeamInput.CreateForces(CustLanguageResources.ProfileverStructFoceKeyBase, 1,
                    new (int LoadEffectId, int PointForceId, double N, double V, double M, double T)[] { (LoadEffectId: 2, PointForceId: 1, N: -data.NormalForce, V: -beamSectionForceLeft.V, M: -beamSectionForceLeft.M, T: 0) }
                );
                caseData.Add(forceBase);
                if (beamSectionForceRight != null)
                {
                    // The check case keeps the right-end V and M signs as they are, while N is
                    // still negated. For example, a right V of -12 is passed as -12.
                    var forceCheck = connBeamInput.CreateForces(CustLanguageResources.ProfileverStructFoceKeyCheck, 2,
                        new (int LoadEffectId, int PointForceId, double N, double V, double M, double T)[] { (LoadEffectId: 2, PointForceId: 1, N: -data.NormalForce, V: beamSectionForceRight.V, M: beamSectionForceRight.M, T: 0) }
                    );
                    caseData.Add(forceCheck);
                }

                // The mesh size is applied to this connection's code setup, and the user's notch
                // flag is passed for this beam joint.
                ApplyConnectionMeshSize(data, custConnInput.CodeSetup, data.Notch);
                ReportProgress(-1, Pelvilor.Resources.Properties.Resources.CalculatingConnection);
                // The single-beam joint is computed without the report option and with connection
                // id 0. The unsuffixed report base is passed, or null when none was found.
                var connRes = connCalculator.DoConnectionCalculation(custConnInput, caseData, enableReport: false, connectionId: 0, reportMpaPath: reportMpaPath);
                // The load summary pairs the case data with a map from each beam-property key to
                // that member's name.
                connRes.Load = (ConvertLoadEffect_Export(caseData, (custConnInput.ConnectionData.BeamProperties.Items
                        .Select(kvp => new { Key = kvp.Key, Value = kvp.Value.Name })
                        .ToDictionary(x => x.Key, x => x.Value))));
                results_Export.Add(connRes);
            }
            else if (data.SelectedModule == MezzanineFloorModule.FLOOR_STRUCTURE)
            {
                // The number of connection points sets how many floor-beam-to-girder joints follow
                // the girder-to-column joint.
                List<ConnectionPoint> connectionPointsA = BuildConnectionPointsFromData(data);
                CancellationToken ct = CancellationToken;
                // Cancellation is checked before any connection work starts.
                // ThrowIfCancellationRequested ends the call with an OperationCanceledException.
                if (ct.IsCancellationRequested)
                {
                    ct.ThrowIfCancellationRequested();
                }

                // For this module the results must be FloorStructureResults. The girder check uses
                // the selected girder profile result.
                FloorStructureResults _floorStructureResult = results as FloorStructureResults;
                GirdersResults girdersResult = _floorStructureResult.Girders;
                GirderResults girderResult = girdersResult.ProfileResults[girdersResult.SelectedResultIndex];

                // A plate thickness is set only for doubled girders and stays null otherwise. The
                // same value is reused as TwCol for every beam-to-girder joint below.
                double? girderPlateThickness = null;
                if (data.GirderType == GirderTypeEnum.Doubled)
                {
                    girderPlateThickness = data.GirderConnPlateThickness;
                }

                FinPlateConnectionBuilder connColumnInput = new FinPlateConnectionBuilder();

                string crossSectionTypeOfColumn = GetProfilePillowName(data);
                bool notch = HasValidBeamSpacing(data);
                // The value computed here from the girder's extreme profile is passed to the
                // builder as the clearance argument.
                double clearance = CalculateSpanRatio(data, girderResult.Extreme.Profile);
                // Vytvoření IdeaCustomConnection z dat připojení k průvlaku
                CustConnectionInput custConnInput = connColumnInput.CreateConnectionInput(
                       data.CountryCode, girderResult.Extreme.Profile, girderPlateThickness, crossSectionTypeOfColumn,
                       gamma_M5, gamma_M0, fu,
                       data.GirderLength, 4.0, data.GirderConnPlateThickness,
                       data.BetweenPillarAndGirder, data.NumOfGirderConnNuts, data.NumOfConnBoltsColumns, data.DistToFirstGirderConnPlateNut,
                       data.DimBetweenGirderConnNuts, data.StructureFinPlateWeldSize, notch, clearance, data.CrossSectionTypeOfColumn);

                // The girder's first and last force entries supply the two load cases. The left
                // end is negated and the right end keeps its sign, mirroring the floor-beam
                // branch; N is negated in both.
                SectionForces girderSectionForceLeft = girderResult.Fem.Forces[0];
                SectionForces girderSectionForceRight = girderResult.Fem.Forces[girderResult.Fem.Forces.Count - 1];
                caseData = connColumnInput.CreateCalcCases(
                    new (double, double, double)[]
                    {
                        (-data.NormalForce, -girderSectionForceLeft.V, -girderSectionForceLeft.M),
                        (-data.NormalForce, +girderSectionForceRight.V, +girderSectionForceRight.M)
                    }
                );

                // The notch flag is always false for the girder-to-column joint, whatever the data
                // says.
                ApplyConnectionMeshSize(data, custConnInput.CodeSetup, false);

                // The progress total is one girder-to-column joint plus one joint per connection
                // point. For example, 3 points give a total of 4.
                ReportProgress(connectionPointsA.Count + 1);
                string message = Pelvilor.Resources.Properties.Resources.CalculatingConnection + " " + Pelvilor.Resources.Properties.Resources.JoinShort + " " + 1;
                ReportProgress(1, message);

                // The girder-to-column joint is numbered 1, so its report name gets the suffix
                // "_1".
                var connResColumn = connCalculator.DoConnectionCalculation(custConnInput, caseData, enableReport: false,
                    connectionId: 0, reportMpaPath: reportThreadWorking ? string.Format("{0}_{1}", reportMpaPath, 1) : null);
                connResColumn.ConnType = JointType.GirderToColumn;
                connResColumn.Load = (ConvertLoadEffect_Export(caseData, (custConnInput.ConnectionData.BeamProperties.Items
                        .Select(kvp => new { Key = kvp.Key, Value = kvp.Value.Name })
                        .ToDictionary(x => x.Key, x => x.Value))));
                results_Export.Add(connResColumn);

                // Second and onward joints
                for (int i = 0; i < connectionPointsA.Count; i++)
                {
                    // Cancellation is checked again before each beam-to-girder joint. Joints
                    // already computed are discarded when it throws.
                    if (ct.IsCancellationRequested)
                    {
                        ct.ThrowIfCancellationRequested();
                    }

                    ConnectionPoint tb = connectionPointsA[i];
                    // BeamA is used when present, otherwise BeamB. Its distance from the origin
                    // locates the girder sections at this point.
                    var correspondingBeamId = tb.BeamA ?? tb.BeamB;
                    // This keeps girder section forces whose SectionId matches that distance
                    // within SameConnectionTolerance. The code below reads entries [0] and [1], so
                    // at least two matching sections are needed.
                    var beamElementsBothSides =
                        girderResult.Fem.Forces.Where(sf => sf.SectionId.IsEqual(correspondingBeamId.DistanceToTheFirstBeamFromOrigin, SameConnectionTolerance)).ToArray();

                    // Create custom connection
                    if (tb.BeamA != null && tb.BeamB != null)
                    {
                        var floorStructureResultsA = _floorStructureResult.BeamsA;
                        Beam beam = tb.BeamA.BeamM;
                        FloorBeamResults beamResultsA = floorStructureResultsA[beam.BeamGroupId];
                        var beamResult = beamResultsA.ProfileResults[beamResultsA.SelectedResultIndex];
                        // Each side uses the section of its selected beam result that has the
                        // largest shear V.
                        SectionForces beamSection = beamResult.Fem.Forces.MaxByOrDefault(x => x.V);

                        var floorStructureResultsB = _floorStructureResult.BeamsB;
                        Beam beamA = tb.BeamB.BeamM;
                        FloorBeamResults beamResultsB = floorStructureResultsB[beamA.BeamGroupId];
                        var beamResult2 = beamResultsB.ProfileResults[beamResultsB.SelectedResultIndex];
                        SectionForces beamSection2 = beamResult2.Fem.Forces.MaxByOrDefault(x => x.V);

                        BoltGaugeCalculator _connBeamInput = new BoltGaugeCalculator();

                        var plates = new BeamConnectionOptions();
                        // Each side's plate thickness comes from its own beam group, and each
                        // side's gap to the girder comes from its own distance setting.
                        plates.Tw = data.BeamsGroupsA[beam.BeamGroupId].PlateThickness;
                        plates.TwEx = data.BeamsGroupsB[beamA.BeamGroupId].PlateThickness;
                        plates.DistEx = data.BeamDistToGirderA;
                        plates.DistEx1 = data.BeamDistToGirderB;
                        plates.TwCol = girderPlateThickness;
                        plates.Notch = data.Notch;
                        plates.DoubleCleat = data.DoubleCleat;

                        BeamConnectionOptions connection = plates;

                        var connPairCustom = _connBeamInput.CreateIdeaConnection(data.CountryCode, beamResult.Profile, beamResult2.Profile,
                            girderResult.Extreme.Profile, connectionParams, data.FloorBeamLengthA, data.FloorBeamLengthB, data.GirderLength, connection, true,
                            data.BeamAStabRest == StabilityRestriction.Restrained, data.BeamBStabRest == StabilityRestriction.Restrained);
                        custConnInput = connPairCustom.ConnectionInput;

                        // Effect 1 applies the girder forces on either side of the point with
                        // opposite signs. Its torsion is the difference of half-span shear moments
                        // from sides A and B; for example, V 20 with length 0.3 against V 10 with
                        // length 0.3 gives 3 - 1.5 = 1.5. Effect 2 loads beam A, and effect 3
                        // loads beam B with torsion V times Beam2Eccentricity.
                        caseData = _connBeamInput.CreateForces(
                            new (int LoadEffectId, int PointForceId, double N, double V, double M, double T)[]
                            {
                                (LoadEffectId: 1, PointForceId: 0, N: data.NormalForce, V: beamElementsBothSides[0].V, M: beamElementsBothSides[0].M, T: beamSection.V * connPairCustom.Beam1Length / 2.0 - beamSection2.V * connPairCustom.Beam2Length / 2.0),
                                (LoadEffectId: 1, PointForceId: 1, N: -data.NormalForce, V: -beamElementsBothSides[1].V, M: -beamElementsBothSides[1].M, T: beamSection.V * connPairCustom.Beam1Length / 2.0 - beamSection2.V * connPairCustom.Beam2Length / 2.0),
                                (LoadEffectId: 2, PointForceId: 1, N: 0, V: -beamSection.V, M: -beamSection.M, T: 0),
                                (LoadEffectId: 3, PointForceId: 1, N: 0, V: -beamSection2.V, M: -beamSection2.M, T: beamSection2.V * connPairCustom.Beam2Eccentricity)
                            }
                        );
                    }
                    else
                    {
                        // Side A or side B is chosen once by whether BeamA exists. Every setting
                        // below, including groups, results, length, restraint and distance, comes
                        // from that same side.
                        var floorStructureResults = tb.BeamA != null ? data.BeamsGroupsA : data.BeamsGroupsB;
                        var floorBeamResults = tb.BeamA != null ?
                            _floorStructureResult.BeamsA :
                            _floorStructureResult.BeamsB;
                        double beamLength = tb.BeamA != null ? data.FloorBeamLengthA : data.FloorBeamLengthB;
                        var beamStabRest = tb.BeamA != null ? data.BeamAStabRest : data.BeamBStabRest;
                        double distance = tb.BeamA != null ? data.BeamDistToGirderA : data.BeamDistToGirderB;
                        FloorBeamResults beamResults = floorBeamResults[correspondingBeamId.BeamM.BeamGroupId];
                        var beamResult = beamResults.ProfileResults[beamResults.SelectedResultIndex];
                        SectionForces beamSection = beamResult.Fem.Forces.MaxByOrDefault(x => x.V);

                        var connAB = new BoltGaugeCalculator();
                        var plates = new ConnectionParameters();
                        plates.Type = ConnectionType.Fin;
                        plates.Tw = floorStructureResults[correspondingBeamId.BeamM.BeamGroupId].PlateThickness;
                        plates.TwCol = girderPlateThickness;
                        plates.DistEx = distance;
                        // A one-sided joint is always built as a fin connection with zero weld
                        // size.
                        plates.Weld = 0.0;
                        plates.Notch = data.Notch;
                        plates.DoubleCleat = data.DoubleCleat;
                        ConnectionParameters connection = plates;

                        var connPairCustom = connAB.CreateIdeaConnection(data.CountryCode, beamResult.Profile, girderResult.Extreme.Profile,
                            connectionParams, beamLength, data.GirderLength, connection, true, beamStabRest == StabilityRestriction.Restrained);
                        custConnInput = connPairCustom.ConnectionInput;
                        // The returned value acts as a lever arm. The girder shear times this
                        // value is subtracted from the torsion at point 0 and added at point 1.
                        double moment = GetGirderLoadPosition(data, connPairCustom);

                        // Torsion example for point 0: with beam V 20, Beam1Length 0.3, girder V
                        // 15 and a lever arm of 0.1, the result is 20*0.3/2 - 15*0.1 = 1.5. Point
                        // 1 uses a plus sign instead.
                        caseData = connAB.CreateForces(
                            new (int LoadEffectId, int PointForceId, double N, double V, double M, double T)[]
                            {
                                (LoadEffectId: 1, PointForceId: 0, N: data.NormalForce, V: beamElementsBothSides[0].V, M: beamElementsBothSides[0].M, T: beamSection.V * connPairCustom.Beam1Length / 2.0 - beamElementsBothSides[0].V * moment),
                                (LoadEffectId: 1, PointForceId: 1, N: -data.NormalForce, V: -beamElementsBothSides[1].V, M: -beamElementsBothSides[1].M, T: beamSection.V * connPairCustom.Beam1Length / 2.0 + beamElementsBothSides[1].V * moment),
                                (LoadEffectId: 2, PointForceId: 1, N: 0, V: -beamSection.V, M: -beamSection.M, T: 0)
                            }
                        );
                    }

                    ApplyConnectionMeshSize(data, custConnInput.CodeSetup, data.Notch);
                    // Beam-to-girder joints are numbered from 2, because joint 1 is the
                    // girder-to-column connection.
                    message = Pelvilor.Resources.Properties.Resources.CalculatingConnection + " " + Pelvilor.Resources.Properties.Resources.JoinShort + " " + (i + 2); // 2nd or onwards
                    ReportProgress(i + 2, message);

                    // These joints request the report, use connection ids starting at 1, and get
                    // report suffixes starting at "_2", matching the joint numbers shown in
                    // progress.
                    var connRes = connCalculator.DoConnectionCalculation(custConnInput, caseData, enableReport: true,
                        connectionId: i + 1, reportMpaPath: reportThreadWorking ? string.Format("{0}_{1}", reportMpaPath, i + 2) : null);
                    connRes.ConnType = JointType.FloorBeamToGirder;
                    // The beam indices are copied onto the result so each joint can be matched
                    // back to its floor beams.
                    connRes.BeamAIndex = tb.BeamAIndex;
                    connRes.BeamBIndex = tb.BeamBIndex;
                    connRes.Load = (ConvertLoadEffect_Export(caseData, (custConnInput.ConnectionData.BeamProperties.Items
                            .Select(kvp => new { Key = kvp.Key, Value = kvp.Value.Name })
                            .ToDictionary(x => x.Key, x => x.Value))));
                    results_Export.Add(connRes);
                }
            }

            // For a module other than the two handled above, the collection is returned empty.
            return results_Export;

        }
    }
}
