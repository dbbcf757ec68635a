using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.ConnectionBuilder;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using SyneLin.Connections.Data;
using SyneLin.ConnectionService.Model;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;

namespace PurlinChecks
{
    /// <summary>
    /// Builds the bolted joints of the mezzanine floor: the floor beams' plates on the girder, each
    /// with one column of M20 8.8 bolts in the rows the beam's depth takes, and the load cases of the
    /// joint. What the controller's girder torsion reads of a built joint: the lengths of the
    /// connected floor beams, the eccentricity of the second beam and the distance of the beams'
    /// load line from the girder's main axis (m).
    /// </summary>
    internal sealed class BoltGaugeCalculator : ConnectionBuilderBase
    {
        /// <summary>Clear distance of the bolt rows from the flanges and of the outer bolts from the plate's edges (m).</summary>
        private const double FlangeClearance = 0.05;
        private const double EdgeDistance = 0.04;

        internal sealed class ConnectionBuildInput
        {
            public CustConnectionInput ConnectionInput { get; set; }

            public double Beam1Length { get; set; }

            public double Beam2Length { get; set; }

            public double Beam2Eccentricity { get; set; }

            public double DistToMainAxis { get; set; }
        }

        /// <summary>
        /// The distance of the outer bolt rows in a web of the given depth, and the width of the
        /// plate that holds them.
        /// </summary>
        internal static (double, double) FinPlateRecalc(double profileHeight)
        {
            double rowsDistance = Math.Max(profileHeight - 2 * FlangeClearance, 0);
            return (rowsDistance, rowsDistance + 2 * EdgeDistance);
        }

        /// <summary>A floor beam's joint to the girder (or the girder's to its support).</summary>
        public ConnectionBuildInput CreateIdeaConnection(CountryCode countryCode, string beamProfile, string girderProfile, ConnectionContext context,
            double beamLength, double girderLength, ConnectionParameters plate, bool girderLoaded, bool restrained)
        {
            var input = CreateInput(countryCode, girderProfile, girderLength, context);
            double distToAxis = AddBeam(input, 2, "beam", beamProfile, beamLength, countryCode, plate.Tw, plate.DistEx, plate.Weld, plate.DoubleCleat);
            return new ConnectionBuildInput { ConnectionInput = input, Beam1Length = beamLength, DistToMainAxis = distToAxis };
        }

        /// <summary>Two floor beams meeting on the girder from both sides.</summary>
        public ConnectionBuildInput CreateIdeaConnection(CountryCode countryCode, string beamProfileA, string beamProfileB, string girderProfile, ConnectionContext context,
            double beamLengthA, double beamLengthB, double girderLength, BeamConnectionOptions plates, bool girderLoaded, bool restrainedA, bool restrainedB)
        {
            var input = CreateInput(countryCode, girderProfile, girderLength, context);
            double distToAxis = AddBeam(input, 2, "beam A", beamProfileA, beamLengthA, countryCode, plates.Tw, plates.DistEx, 0, plates.DoubleCleat);
            double eccentricityB = AddBeam(input, 3, "beam B", beamProfileB, beamLengthB, countryCode, plates.TwEx, plates.DistEx1, 0, plates.DoubleCleat);
            return new ConnectionBuildInput { ConnectionInput = input, Beam1Length = beamLengthA, Beam2Length = beamLengthB, Beam2Eccentricity = eccentricityB, DistToMainAxis = distToAxis };
        }

        /// <summary>One load case: each force on member LoadEffectId (1 girder, 2 and 3 the beams) at its end PointForceId.</summary>
        public CalcCaseData CreateForces(string name, int id, (int LoadEffectId, int PointForceId, double N, double V, double M, double T)[] forces)
        {
            return new CalcCaseData
            {
                Id = id,
                Name = name,
                ForcesOnSegments = forces.Select(f => new InternalForceOnSegmentData { BeamSegmentId = f.LoadEffectId, Position = f.PointForceId, N = f.N, Qz = f.V, My = f.M, Mx = f.T }).ToList(),
                ForcesPercentageOnSegments = new List<InternalForceOnSegmentData>()
            };
        }

        /// <summary>The joint's forces as one load case.</summary>
        public List<CalcCaseData> CreateForces((int LoadEffectId, int PointForceId, double N, double V, double M, double T)[] forces)
        {
            return new List<CalcCaseData> { CreateForces("UC 1", 1, forces) };
        }

        private CustConnectionInput CreateInput(CountryCode countryCode, string girderProfile, double girderLength, ConnectionContext context)
        {
            InitAttributes();
            Material steel = MakeMaterial(Id: 1, E: context.E, fy: context.Fy, fu: context.Fu);
            Material plates = MakeMaterial(Id: 2, E: 2.1e+11, fy: 235000000, fu: 360000000);
            Material boltMaterial = Make_8_8_Material(3);
            BoltAssembly bolt = Get_M20_BoltAssembly(Id: 1, boltMaterial: boltMaterial);
            var girder = MakeSectionByProfileName(1, girderProfile, countryCode, steel, plates).Item1;
            var data = new ConnectionData();
            data.BeamProperties.Add(1, new CreateSegmentCommandData { Name = "girder", CrossSectionType = $"{girder.Id}", TheoreticalLengthY = girderLength, TheoreticalLengthZ = girderLength });
            return new CustConnectionInput
            {
                CountryCode = countryCode.ToString(),
                BoldGradeName = boltMaterial.Name,
                BoldName = "M20",
                Materials = new Dictionary<int, Material> { { steel.Id, steel }, { plates.Id, plates }, { boltMaterial.Id, boltMaterial } },
                CssComponets = new Dictionary<int, CrossSection> { { girder.Id, girder } },
                ConnectionData = data,
                BoltAssemblies = new Dictionary<int, BoltAssembly> { { bolt.Id, bolt } },
                CodeSetup = CreateConnectionSetup()
            };
        }

        /// <summary>
        /// Adds the beam and its plate(s) with two bolt rows over the beam's web; returns the distance
        /// of the bolt line from the girder's main axis.
        /// </summary>
        private double AddBeam(CustConnectionInput input, int id, string name, string profileName, double length, CountryCode countryCode, double thickness, double gap, double weld, bool doubleCleat)
        {
            var (css, profile, _) = MakeSectionByProfileName(id, profileName, countryCode, input.Materials[1], input.Materials[2]);
            input.CssComponets.Add(css.Id, css);
            input.ConnectionData.BeamProperties.Add(id, new CreateSegmentCommandData { Name = name, CrossSectionType = $"{css.Id}", ForceIn = ForcesIn.StartPoint, TheoreticalLengthY = length, TheoreticalLengthZ = length });
            double rowsDistance = FinPlateRecalc(Value(profile, ProfileChar.h)).Item1;
            for (int i = 0; i < (doubleCleat ? 2 : 1); i++)
            {
                input.ConnectionData.AddOperation(ConnectionCmdTypes.FinPlateCommand2Guid, new FinPlateData
                {
                    Name = $"FinPlate{id}{i}",
                    OperationId = GetNextOperationId(),
                    Member1 = $"{id}",
                    RelatedMember = "1",
                    PlateMaterialName = "2",
                    Thickness = thickness,
                    Gap = gap,
                    Fastening = new FasteningData
                    {
                        FastenerName = "1",
                        Rows = NumberGroups.Create(new List<ValueCount> { ValueCount.Create(-rowsDistance / 2) }),
                        RowsSymmetry = Symmetry.SymmetricUpDown,
                        Cols = NumberGroups.Create(new[] { 0.0 })
                    },
                    PlateWeld = new WeldData { WeldType = weld > 0 ? WeldTypeCode.DoubleFillet : WeldTypeCode.NoWeld, Size = weld },
                });
            }

            var girder = input.CssComponets[1];
            double girderWidth = Value(girder.Name.GetProfileChars(girder.Name.GetProfileType(countryCode), countryCode), ProfileChar.Hp);
            return girderWidth / 2 + gap + EdgeDistance;
        }
    }
}
