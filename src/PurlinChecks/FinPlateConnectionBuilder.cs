/*
 * Builds the calculation input for a steel joint between a column (member 1) and a supported beam
 * (member 2). CreateConnectionInput first fills the material, bolt assembly and cross-section
 * dictionaries and defines the two segments. It then appends operations to one ConnectionData in a
 * fixed order. Unless the column type is TopFlange_CutByBeam, that is a fin plate with an optional
 * connector grid; otherwise it is a beam cut, a stiffener, a connector grid and a member cut.
 * Optional lateral torsional restraints come last. Private helpers turn row and column counts into
 * bolt position groups, and CreateCalcCases turns force triples into load cases on the beam
 * segment.
 */
using System;
using System.Collections.Generic;
using SyneLin.Connections.Data;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using SyneLin.ConnectionService.Model;
using Pelvilor.CalcController.ConnectionBuilder;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using CountryCode = Pelvilor.DataModel.CountryCode;






namespace PurlinChecks
{
    internal sealed class FinPlateConnectionBuilder : ConnectionBuilderBase
    {
        /// <summary>
        /// The result depends on whether finPlateLength is given. With a value, the beam section
        /// comes from MakeSectionByLength, the fin plate is welded, a connector grid is added and a
        /// second restraint can be added; eccentricity stays zero. Without a value, the section
        /// comes from the profile name, the plate is bolted and the eccentricity is derived from
        /// the profile. noOfRows must be 2 or 3, or a row helper throws
        /// ArgumentOutOfRangeException. Either branch calls one of them.
        /// </summary>
        public CustConnectionInput CreateConnectionInput(CountryCode countryCode,
            string profileName, double? finPlateLength, string columnName, double columnE, 
            double columnFy, double columnFu, double beamLength, double columnLength, 
            double plateThickness, double gap, int noOfRows, int noOfCols, double boltEdgeDist,
            double horDist, double weldSize, bool lateralTorsEnabled, double condensedElementLengthFactor,
            CrossSectionTypeOfColumn crossSectionType)
        {
            // Called before any GetNextOperationId call, so the operation ids below are requested
            // only after it has run.
            InitAttributes();

            Dictionary<int, Material> materialsDic = new Dictionary<int, Material>(); // key is material Id
            Dictionary<int, BoltAssembly> boltAssemblyDic = new Dictionary<int, BoltAssembly>(); // key is Id
            Dictionary<int, CrossSection> cssDic = new Dictionary<int, CrossSection>(); // key is Id

            ConnectionData connectionData = new ConnectionData();

            // The column material uses the caller's E, fy and fu under id 1. Later operations
            // refer to materials by these ids turned into strings, so the ids must stay unique
            // across the dictionary.
            Material materialCol = MakeMaterial(Id: 1, E: columnE, fy: columnFy, fu: columnFu);
            materialsDic.Add(materialCol.Id, materialCol);

            // Plate material is fixed and does not depend on any input.
            Material materialPlates = MakeMaterial(Id: 2, E: 2.1e+11, fy: 235000000, fu: 360000000);
            materialsDic.Add(materialPlates.Id, materialPlates);

            // Bolt material id 3 feeds the M20 assembly with id 1. The returned input also names
            // the grade "8.8" and bolt "M20" as literals, so a change here must be matched there.
            Material materialBolts = Make_8_8_Material(3);
            materialsDic.Add(materialBolts.Id, materialBolts);

            BoltAssembly boltAssembly = Get_M20_BoltAssembly(Id: 1, boltMaterial: materialBolts);
            boltAssemblyDic.Add(boltAssembly.Id, boltAssembly);

            // Only the cross-section (Item1) of the column is kept. The profile data used later
            // for geometry comes from the beam section call below.
            var columnCss = MakeSectionByProfileName(1, columnName, countryCode, materialCol, materialPlates)
                    .Item1;
            cssDic.Add(columnCss.Id, columnCss);

            // second css of the supported beam
            CrossSection beamCss;
            ProfileChars profile;
            ProfileType profileType;
            // Both branches give the beam section id 2 and also return the profile characteristics
            // and type that drive the plate geometry and part names below.
            if (!finPlateLength.HasValue)
            {
                (beamCss, profile, profileType) = MakeSectionByProfileName(2, profileName, countryCode, materialCol, materialPlates);
            }
            else
            {
                (beamCss, profile, profileType) = MakeSectionByLength(2, profileName, materialCol, countryCode, 
                    finPlateLength.Value);
            }
            

            cssDic.Add(beamCss.Id, beamCss);


            // Members
            var columnSegment =
                new CreateSegmentCommandData()
                {
                    Name = "col",
                    CrossSectionType = $"{columnCss.Id}",
                    InsertPointOnRefLine = 0.5,
                    PlacementDefinition = PlacementDefinitionType.FromGlobalCoordinates,
                    AngleAlpha = 0,
                    AngleBeta = Math.PI / 2,
                    Length = 0d,
                    TheoreticalLengthY = columnLength,
                    TheoreticalLengthZ = columnLength,
                    
                };
            // Keys 1 and 2 are the member paths that later operations cite as "1" and "2". Segment
            // 2 is also the target of the forces in CreateCalcCases.
            connectionData.BeamProperties.Add(1, columnSegment);

            // Stays zero for length-based sections, so the beam then lies on the column reference
            // line.
            double eccentricity = 0;
            if(finPlateLength.HasValue == false)
            {
                // Example: w 0.2, Ld 0.02, t 0.002 and plate 0.01 give 0.1 + 0.02 - 0.002 - 0.002
                // - 0.005 = 0.111.
                eccentricity = profile[ProfileChar.w] / 2 + profile[ProfileChar.Ld] - profile[ProfileChar.t] - profile[ProfileChar.t] - plateThickness / 2;
            }
            

            // The beam starts on its reference line, forces act at its start point and the same
            // eccentricity is applied at both ends.
            var beamSegment =
                new CreateSegmentCommandData()
                {
                    Name = "beam",
                    CrossSectionType = $"{beamCss.Id}",
                    InsertPointOnRefLine = 0,
                    PlacementDefinition = PlacementDefinitionType.FromGlobalCoordinates,
                    AngleAlpha = 0,
                    AngleBeta = 0,
                    Length = 0d,
                    TheoreticalLengthY = beamLength,
                    TheoreticalLengthZ = beamLength,
                    ForceIn = ForcesIn.StartPoint,
                    EccentricityBeginY = eccentricity,
                    EccentricityEndY = eccentricity
                };
            connectionData.BeamProperties.Add(2, beamSegment);







            // The beam profile's h value goes to BoltGaugeCalculator, which returns the row
            // distance (Item1) and the stiffener width (Item2).
            double profileWidth = profile[ProfileChar.h];
            var additionalCalc =
                BoltGaugeCalculator.FinPlateRecalc(profileWidth);
            double rowsDistance = additionalCalc.Item1;
            double stiffenerWidth = additionalCalc.Item2;


            // Example: h 0.3 and row distance 0.2 give a plate height of 0.25 and a difference of
            // 0.025. That difference becomes the negative top and bottom offsets, which centre the
            // plate on the profile.
            double finplateHeight = rowsDistance + 0.05;
            double finplateDimDiff = (profileWidth - finplateHeight) / 2;
            // The gap is added and then subtracted, so overlap = boltEdgeDist + (noOfCols - 1) *
            // horDist + 0.025. For example, edge 0.04 with 2 columns at 0.06 gives 0.125.
            double finplateOverlap = gap + boltEdgeDist + (noOfCols - 1) * horDist + 0.025 - gap;




            // Fin plate path, used for every column type except a top flange cut by the beam.
            if (crossSectionType != CrossSectionTypeOfColumn.TopFlange_CutByBeam)
            {
                // Plate 1
                FinPlateData finPlate = new FinPlateData()
                {
                    Name = "FinPlate1",
                    ConnectionType = finPlateLength.HasValue ? ConnectionType.Welded : ConnectionType.Bolted,
                    CreateNotch = false,
                    Gap = gap,
                    OperationId = GetNextOperationId(),
                    Member1 = $"{2}",
                    Member1Part = $"{2}/{profileType.GetProfileName()}",

                    OffsetBottom = -finplateDimDiff,
                    OffsetTop = -finplateDimDiff,
                    Overlap = finplateOverlap,
                    PositionCode = PositionCode.Rightwards,
                    PlateMaterialName = $"{materialPlates.Id}",
                    RelatedMember = $"{1}",
                    Thickness = plateThickness,





                    Fastening = new FasteningData()
                    {
                        Cols = NumberGroups.Create(MakeCols(noOfCols, finplateOverlap, boltEdgeDist, horDist)),
                        ColsPosition = PositionRelatedTo.CntPlate,
                        ColsSymmetry = SyneLin.OpenModel.Symmetry.SymmetricLeftRight,
                        CoordinateSystem = CoordinateSystemMethod.AlwaysShear,
                        FastenerName = $"{boltAssembly.Id}",
                        Rows = NumberGroups.Create(MakeRows(noOfRows, rowsDistance)),
                        RowsPosition = PositionRelatedTo.CntPlate,
                        RowsSymmetry = SyneLin.OpenModel.Symmetry.SymmetricUpDown,
                        BoltInteraction = BoltShearType.AfterSlip,
                        EditorData = AnchoringEditorData2.Default
                    },
                    PlateWeld = new()
                    {
                        WeldType = WeldTypeCode.DoubleFillet,

                        Size = weldSize,
                    },
                    MemberWeld = new()
                    {
                        WeldType = WeldTypeCode.NoWeld,
                    },
                };
                // The returned value is not used again. Only the operation added to connectionData
                // matters.
                var finPlateOp = connectionData.AddOperation(ConnectionCmdTypes.FinPlateCommand2Guid, finPlate);


                // Length-based sections also get a connector grid. It reuses the plate's columns
                // but takes its rows from MakeGridRows. Its plate path is formatted from text
                // resource 9356 with the numbers shown.
                if (finPlateLength.HasValue)
                {
                    // add ConnectorGrid operation

                    ConnectorGridData connectorGrid = new ConnectorGridData()
                    {
                        OperationId = GetNextOperationId(),
                        Name = "ConnectorGrid",
                        FastenerType = Fastener.Bolt,
                        Fastening = new FasteningData()
                        {
                            Cols = NumberGroups.Create(MakeCols(noOfCols, finplateOverlap, boltEdgeDist, horDist)),
                            ColsPosition = PositionRelatedTo.CntPlate,
                            ColsSymmetry = SyneLin.OpenModel.Symmetry.SymmetricLeftRight,
                            CoordinateSystem = CoordinateSystemMethod.AlwaysShear,
                            FastenerName = $"{boltAssembly.Id}",
                            Rows = NumberGroups.Create(MakeGridRows(noOfRows, rowsDistance)),
                            RowsPosition = PositionRelatedTo.CntPlate,
                            RowsSymmetry = SyneLin.OpenModel.Symmetry.SymmetricUpDown,
                            BoltInteraction = BoltShearType.AfterSlip,
                            EditorData = AnchoringEditorData2.Default
                        },

                        ConnectedPlatesPath = string.Format(TextResources.GetText(9356),
                            65537, 2, profileType.GetProfileName(), 2, profileType.GetWebName())
                    };
                    var connectorGridOperation =
                        connectionData.AddOperation(ConnectionCmdTypes.ConnectorGridCommandGuid, connectorGrid);
                }
            }





            // Cut path: the beam is cut by the column, a stiffener plate carries the bolts, and
            // the column is then cut by that plate.
            if (crossSectionType == CrossSectionTypeOfColumn.TopFlange_CutByBeam)
            {
                // Looks up the column profile by name within its type and country table. A name
                // missing from that table throws from the dictionary indexer.
                ProfileChars columnProfile = ((IDictionary<string, ProfileChars>)ProfilesExtensions.GetProfiles(
                    ProfilesExtensions.GetProfileType(columnName, countryCode), countryCode))[columnName];
                // Example: stiffener width 0.3 and row distance 0.2 leave 0.05 beyond the outer
                // rows on each side.
                double stiffenerEdge = (stiffenerWidth - rowsDistance) / 2;

                // Cut Beam2 by column
                var cutBeamDataCmdTypes = new CutBeamData()
                {
                    OperationId = GetNextOperationId(),
                    Imported = false,
                    Name = "CutBeam",

                    CuttingObjectPath = $"{1}",
                    Method = CutMethod.BoltsColumn,
                    ModifiedObjectPath = $"{2}",
                    Offset = gap,
                    Weld = new WeldData()
                    {
                        BeginOffset = 0,
                        EndOffset = 0,
                        IntermittentGap = 0,
                        IntermittentLength = 0,
                        WeldType = WeldTypeCode.NoWeld
                    },
                    FlangesWeld = new WeldData()
                    {
                        BeginOffset = 0,
                        EndOffset = 0,
                        IntermittentGap = 0,
                        IntermittentLength = 0,
                        WeldType = WeldTypeCode.NoWeld
                    }
                };

                // The beam (path "2") is trimmed by the column (path "1") with an offset equal to
                // the gap. No welds are defined on the web or on the flanges.
                var cutBeamDataCmdTypesGuid =
                    connectionData.AddOperation(ConnectionCmdTypes.CutBeamCommandGuid, cutBeamDataCmdTypes);



                
                // ShapeParam1 is three quarters of the column h. ShapeParam2 runs from the column
                // centre past the gap and bolt group to the stiffener edge. For example, h 0.2,
                // gap 0.01, edge 0.04, two columns at 0.06 and stiffenerEdge 0.05 give 0.1 + 0.01
                // + 0.04 + 0.06 + 0.05 = 0.26.
                GeneralPlateData stiffenerPlate = new GeneralPlateData()
                {
                    Name = "Stiffener1",
                    OperationId = GetNextOperationId(),
                    PlateMaterialName = $"{materialPlates.Id}",
                    Thickness = plateThickness,
                    Shape = PlateShapeCode.HorizontalShape, 
                    ShapeParam1 = Value(columnProfile, ProfileChar.h) / 2 + Value(columnProfile, ProfileChar.h) / 4,
                    ShapeParam2 = Value(columnProfile, ProfileChar.h) / 2 + gap + boltEdgeDist + horDist * (noOfCols - 1) + stiffenerEdge,
                    ShapeParam3 = stiffenerWidth / 2,
                    ShapeParam4 = stiffenerWidth / 2,
                    Weld = new() { 
                        BeginOffset = 0, 
                        EndOffset = 0, 
                        IntermittentGap = 0, 
                        IntermittentLength = 0, 
                        WeldType = WeldTypeCode.NoWeld 
                    },
                    LocJointPoint = new Point3D() { X = 0, Y = 0, Z = 0 },
                    LocJointRotation = new Point3D() { X = 0, Y = 0, Z = 0 },
                    LocLocation = PositionCode.Leftwards,
                    LocMemberPath = $"{2}",
                    LocPlatePath = $"{2}/{profileType.GetProfileName()}",
                    LocType = ConnectionPartType.Beam_Web,
                    LocRelatedTo = PlateRelatedTo.FlangesCntLine,
                };

                // The plate is placed leftwards on the beam web, relative to the flanges' centre
                // line.
                var stiffenerOp = connectionData.AddOperation(ConnectionCmdTypes.GeneralPlateCommandGuid, stiffenerPlate);



                // The first bolt column is measured from the column centre, half the column h plus
                // the gap. MakeFlangeCols then adds the edge distance.
                double horDistBeamFlange = Value(columnProfile, ProfileChar.h) / 2 + gap;
                // ConnectorGrid operation
                ConnectorGridData connectorGrid = new ConnectorGridData()
                {
                    OperationId = GetNextOperationId(),
                    Name = "ConnectorGrid",
                    FastenerType =  Fastener.Bolt,
                    Fastening = new FasteningData()
                    {
                        Cols = NumberGroups.Create(MakeFlangeCols(noOfCols, horDistBeamFlange, boltEdgeDist, horDist)),
                        ColsPosition = PositionRelatedTo.CntPlate,
                        ColsSymmetry = SyneLin.OpenModel.Symmetry.SymmetricLeftRight,
                        CoordinateSystem = CoordinateSystemMethod.AlwaysShear,
                        FastenerName = $"{boltAssembly.Id}",
                        Rows = NumberGroups.Create(MakeGridRows(noOfRows, rowsDistance)),
                        RowsPosition = PositionRelatedTo.CntPlate,
                        RowsSymmetry = SyneLin.OpenModel.Symmetry.SymmetricUpDown,
                        BoltInteraction = BoltShearType.AfterSlip,
                        EditorData = AnchoringEditorData2.Default
                    },
                };
                // The plate path format depends on how the beam section was built. The
                // length-based form uses the resource string, and the profile form uses a plain
                // comma-joined path.
                if (finPlateLength.HasValue)
                {
                    connectorGrid.ConnectedPlatesPath = string.Format(TextResources.GetText(9356),
                        65538, 2, profileType.GetProfileName(), 2, profileType.GetWebName());
                }
                else
                {
                    connectorGrid.ConnectedPlatesPath = $"65538,{2}/{profileType.GetProfileName()}";
                }
                var connectorGridOperation =
                    connectionData.AddOperation(ConnectionCmdTypes.ConnectorGridCommandGuid, connectorGrid);



                // Cut Member1 by plate
                var cutMember1Data = new CutBeamData()
                   {
                       OperationId = GetNextOperationId(),
                       Imported = false,
                       Name = "CutMember",

                       CuttingObjectPath = $"{65538}",
                       Method = CutMethod.BoltsPlate,
                       ModifiedObjectPath = $"{1}",
                       Weld = new WeldData()
                       {
                           WeldType = WeldTypeCode.Fillet,

                           Size = weldSize,
                       },
                       FlangesWeld = new WeldData()
                       {
                           BeginOffset = 0,
                           EndOffset = 0,
                           IntermittentGap = 0,
                           IntermittentLength = 0,
                           WeldType = WeldTypeCode.NoWeld
                       }
                   };

                var cutMemberCmdTypesGuid =
                    connectionData.AddOperation(ConnectionCmdTypes.CutBeamCommandGuid, cutMember1Data);






            }


            // Lateral Torsional restraints
            if (lateralTorsEnabled == true)
            {
                // When enabled, the top flange of the beam is always restrained.
                var LTBeam = MakeLTBCmdParamsByPrefix("LTBeam", $"{2}/{profileType.GetTopFlangeName()}");
                var Fcmd = connectionData.AddOperation(ConnectionCmdTypes.LateralTorsionalRestraintCommandGuid, LTBeam);

                // Only length-based sections also restrain the bottom flange.
                if (finPlateLength.HasValue)
                {
                    var LTLtorsSwitch = MakeLTBCmdParamsByPrefix("SwitchLatTors", $"{2}/{profileType.GetBottomFlangeName()}");
                    var FcmdSwitch =
                        connectionData.AddOperation(ConnectionCmdTypes.LateralTorsionalRestraintCommandGuid, LTLtorsSwitch);
                }
            }
        

            
            // The caller's condensed element length factor overrides the value set by
            // CreateConnectionSetup.
            var connectionSetup = CreateConnectionSetup();
            connectionSetup.CondensedElementLengthFactor = condensedElementLengthFactor;


            // The country code, bolt grade and bolt name are literals. The countryCode argument
            // only affects the profile lookups above.
            var customConnectionInput = new CustConnectionInput()
            {
                CountryCode = "CZ",
                BoldGradeName = "8.8",
                BoldName = "M20",

                Materials = materialsDic,
                CssComponets = cssDic,
                ConnectionData = connectionData,
                BoltAssemblies = boltAssemblyDic,
                CodeSetup = connectionSetup
            };
            return customConnectionInput;
        }



        /// <summary>
        /// Returns one value for two rows and three values for three rows. With rowsDistance 0.2,
        /// two rows give [-0.1] and three rows give [-0.1, 0, 0.1]. Any other count throws at once,
        /// because this is not an iterator.
        /// </summary>
        private List<ValueCount> MakeRows(int noOfRows, double rowsDistance)
        {
            switch (noOfRows)
            {
                case 2:
                    return new List<ValueCount>() { ValueCount.Create(-rowsDistance / 2) };
                case 3:
                    return new List<ValueCount>()
                    {
                        ValueCount.Create(-rowsDistance / 2),
                        ValueCount.Create(0),
                        ValueCount.Create(rowsDistance / 2)
                    };
                default:
                    throw new ArgumentOutOfRangeException(nameof(noOfRows));
            }
        }



        /// <summary>
        /// Same count rule as MakeRows, but three rows give [-0.1, 0.1, 0.1] for rowsDistance 0.2,
        /// not the [-0.1, 0, 0.1] that MakeRows produces.
        /// </summary>
        private List<ValueCount> MakeGridRows(int noOfRows, double rowsDistance)
        {
            switch (noOfRows)
            {
                case 2:
                    return new List<ValueCount>() { ValueCount.Create(-rowsDistance / 2) };
                case 3:
                    return new List<ValueCount>()
                    {
                        ValueCount.Create(-rowsDistance / 2),
                        ValueCount.Create(rowsDistance / 2),
                        ValueCount.Create(rowsDistance / 2)
                    };
                default:
                    throw new ArgumentOutOfRangeException(nameof(noOfRows));
            }
        }



        /// <summary>
        /// The first value is -spacing / 2 + offset, and each further column repeats step. With
        /// spacing 0.125, offset 0.04 and step 0.06, two columns give [-0.0225, 0.06]. Counts other
        /// than 1 to 3 yield an empty sequence. Being an iterator, it runs only when
        /// NumberGroups.Create enumerates it.
        /// </summary>
        private IEnumerable<double> MakeCols(int noOfCols, double spacing, double offset, double step)
        {
            double first = -spacing / 2 + offset;
            switch (noOfCols)
            {
                case 1:
                    yield return first;
                    break;
                case 2:
                    yield return first;
                    yield return step;
                    break;
                case 3:
                    yield return first;
                    yield return step;
                    yield return step;
                    break;
            }
        }



        /// <summary>
        /// Like MakeCols, except the first value is spacing + offset. With column h 0.2, gap 0.01
        /// and edge 0.04, the first value is 0.11 + 0.04 = 0.15. Unsupported counts again yield
        /// nothing.
        /// </summary>
        private IEnumerable<double> MakeFlangeCols(int noOfCols, double spacing, double offset, double step)
        {
            double first = spacing + offset;
            switch (noOfCols)
            {
                case 1:
                    yield return first;
                    break;
                case 2:
                    yield return first;
                    yield return step;
                    break;
                case 3:
                    yield return first;
                    yield return step;
                    yield return step;
                    break;
            }
        }











        /// <summary>
        /// Each (N, Qz, My) tuple becomes one case with id i + 1 and name "UC i+1". Its forces act
        /// on segment 2 at position 1, with Qy, Mx and Mz set to zero. An empty argument list
        /// returns an empty list.
        /// </summary>
        internal List<CalcCaseData> CreateCalcCases(params (double N, double Qz, double My)[] forceData)
        {
            List<CalcCaseData> calc = new List<CalcCaseData>();
            for (int i = 0; i < forceData.Length; i++)
            {
                var force = forceData[i];

                var f = new SyneLin.Connections.Data.InternalForceOnSegmentData()
                {
                    BeamSegmentId = 2,
                    Position = 1,
                    N = force.N,
                    Qy = 0,
                    Qz = force.Qz,
                    Mx = 0,
                    My = force.My,
                    Mz = 0
                };



                // The percentage list holds a single record of all-zero forces for the same
                // segment and position.
                var fEmpty = new SyneLin.Connections.Data.InternalForceOnSegmentData()
                {
                    BeamSegmentId = 2,
                    Position = 1,
                    N = 0,
                    Qy = 0,
                    Qz = 0,
                    Mx = 0,
                    My = 0,
                    Mz = 0
                };



                var forcesOnSegments = new List<SyneLin.Connections.Data.InternalForceOnSegmentData>() { f };
                var forcesPercentageOnSegments = new List<SyneLin.Connections.Data.InternalForceOnSegmentData>() { fEmpty };

                // Ids start at 1 and follow the order of the arguments, so the names are UC 1, UC
                // 2 and so on.
                var c = new CalcCaseData()
                {
                    Id = i + 1,
                    Name = $"UC {i + 1}",
                    ForcesOnSegments = forcesOnSegments,
                    ForcesPercentageOnSegments = forcesPercentageOnSegments,
                };


                calc.Add(c);
            }

            return calc;
        }

    }
}
