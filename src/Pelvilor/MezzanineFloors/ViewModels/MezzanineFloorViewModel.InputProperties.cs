/*
 * Holds the editable inputs of the mezzanine floor module as bindable properties and moves them
 * between the view model and a MezzanineFloorsData record. Each property keeps a private backing
 * field, and its setter writes through Set, passing the property's own name. SetModelInternal
 * loads a record: it keeps a reference to it, copies its values into the backing fields, sets the
 * country code, and then raises one change notice for all properties. GetModelInternal writes the
 * current values back into that same record, creating one first if none is held.
 * GetAvailableLoadCases works from a record alone and builds the load cases offered for its
 * module, loading area and country, with a flag for whether the list is for a report.
 */
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.CalcController.MezzanineFloors;
using System;
using System.Collections.Generic;
using CheckedCond = Pelvilor.DataModel.CheckedCond;

namespace Pelvilor.MezzanineFloors.ViewModels
{
    public partial class MezzanineFloorViewModel : ModuleViewModel<MezzanineFloorsData>
    {
        /// <summary>
        /// Builds the list in a fixed order. The three base cases come first. Next come either the
        /// wind cases (floor beam, not a report) or the point-force cases, then one case for the
        /// loading area, then the face-load case. A floor-beam report skips the wind cases and
        /// takes the point-force branch instead, and it gets no face load. The method is static and
        /// reads only the record passed in, so the result follows the record, not this view model's
        /// current fields.
        /// </summary>
        private static IList<TypeOfLoadCase> GetAvailableLoadCases(bool report, MezzanineFloorsData data)
        {
            // A new list is made on each call, so a caller that changes the returned list does not
            // affect later results.
            List<TypeOfLoadCase> result = new List<TypeOfLoadCase>();
            result.Add(TypeOfLoadCase.SW);
            result.Add(TypeOfLoadCase.DLr);
            // The IL entry is not fixed: GetTypeOfLoadCase resolves it from the record's country
            // code and loading area, with its first argument held at false.
            result.Add(TypeOfUILoadCase.IL.GetTypeOfLoadCase(false, data.CountryCode, data.LoadingArea));

            // This is true only for the floor-beam module outside a report. Every other module,
            // and a floor-beam report, falls to the else branch. So a floor-beam report can carry
            // point-force cases but never wind cases. Example: floor beam, report true,
            // LoadForcesEnabled true gives SW, DLr, the IL case, the point-force cases, then the
            // loading-area case.
            if (data.SelectedModule == DataModel.MezzanineFloorModule.FLOOR_BEAM && !report)
            {
                result.Add(TypeOfLoadCase.Wind90);
                result.Add(TypeOfLoadCase.Wind180);
                // UKStatic is added only when the country is GB; every other country gets just the
                // two wind cases.
                if (data.CountryCode == CountryCode.GB)
                {
                    result.Add(TypeOfLoadCase.UKStatic);
                }
            }
            else
            {
                // When this is false, no point-force cases are added, whatever the LoadForces list
                // holds.
                if (data.LoadForcesEnabled == true)
                {
                    // The point-force cases depend on the country, the record's LoadForces list
                    // and the loading area. They are appended in the order the helper yields them,
                    // after the three base cases.
                    foreach (TypeOfLoadCase tlc in ExtensionPF.GetAvailablePFLoadCases(data.CountryCode, data.LoadForces, data.LoadingArea))
                    {
                        result.Add(tlc);
                    }
                }
            }

            // Each of the three listed areas adds exactly one case, and any other LoadingArea
            // value adds nothing here. Example: a module other than FLOOR_BEAM with
            // RoofAndFloorArea and LoadForcesEnabled false ends as SW, DLr, the IL case,
            // SnowAndUDL.
            switch (data.LoadingArea)
            {
                case LoadingArea.RoofArea:
                    result.Add(TypeOfLoadCase.Snow);
                    break;
                case LoadingArea.FloorArea:
                    result.Add(TypeOfLoadCase.UDL);
                    break;
                case LoadingArea.RoofAndFloorArea:
                    result.Add(TypeOfLoadCase.SnowAndUDL);
                    break;
            }

            // Face loads are tied to the same loading area as snow or UDL: roof gives XMin, floor
            // gives XMax, and both give XMinMax. For example, single beam, floor area, not a
            // report, non-UK gives SW, DLr, ILh, Wind90, Wind180, UDL, FaceLoadXMax.
            if (data.SelectedModule == DataModel.MezzanineFloorModule.FLOOR_BEAM)
            {
                // Each branch tests !report again, so a report never receives a face-load case,
                // even for a floor beam. An area outside the three listed cases adds none.
                switch (data.LoadingArea)
                {
                    case LoadingArea.RoofArea:
                        if (!report)
                        {
                            result.Add(TypeOfLoadCase.FaceLoadXMin);
                        }

                        break;
                    case LoadingArea.FloorArea:
                        if (!report)
                        {
                            result.Add(TypeOfLoadCase.FaceLoadXMax);
                        }

                        break;
                    case LoadingArea.RoofAndFloorArea:
                        if (!report)
                        {
                            result.Add(TypeOfLoadCase.FaceLoadXMinMax);
                        }
                        break;
                }
            }

            return result;
        }
        /// <summary>
        /// SetModelInternal and GetModelInternal copy this value to and from the record's Version
        /// unchanged.
        /// </summary>
        public int Version
        {
            get
            {
                return this.version;
            }

            set
            {
                this.Set(nameof(this.Version), ref this.version, value);
            }
        }
        /// <summary>
        /// GetAvailableLoadCases reads the record's SelectedModule, not this property. A list built
        /// from a record follows a change made here only after GetModelInternal has written the
        /// value back.
        /// </summary>
        public DataModel.MezzanineFloorModule SelectedModule
        {
            get
            {
                return this.selectedModule;
            }

            set
            {
                this.Set(nameof(this.SelectedModule), ref this.selectedModule, value);
            }
        }
        public double DeadLoad
        {
            get
            {
                return this.deadLoad;
            }

            set
            {
                this.Set(nameof(this.DeadLoad), ref this.deadLoad, value);
            }
        }
        public double LiveLoad
        {
            get
            {
                return this.liveLoad;
            }

            set
            {
                this.Set(nameof(this.LiveLoad), ref this.liveLoad, value);
            }
        }
        public double SuplementaryLoad
        {
            get
            {
                return this.suplementaryLoad;
            }

            set
            {
                this.Set(nameof(this.SuplementaryLoad), ref this.suplementaryLoad, value);
            }
        }
        public string ProfileBeamName
        {
            get
            {
                return this.profileBeamName;
            }

            set
            {
                this.Set(nameof(this.ProfileBeamName), ref this.profileBeamName, value);
            }
        }
        /// <summary>
        /// This and BeamDeflectionLimit2 are copied to and from the record as two separate values;
        /// this class sets no rule linking them.
        /// </summary>
        public double BeamDeflectionLimit
        {
            get
            {
                return this.beamDeflectionLimit;
            }

            set
            {
                this.Set(nameof(this.BeamDeflectionLimit), ref this.beamDeflectionLimit, value);
            }
        }
        public double BeamDeflectionLimit2
        {
            get
            {
                return this.beamDeflectionLimit2;
            }

            set
            {
                this.Set(nameof(this.BeamDeflectionLimit2), ref this.beamDeflectionLimit2, value);
            }
        }
        public double NormalForce
        {
            get
            {
                return this.normalForce;
            }

            set
            {
                this.Set(nameof(this.NormalForce), ref this.normalForce, value);
            }
        }
        public bool StorageArea
        {
            get
            {
                return this.storageArea;
            }

            set
            {
                this.Set(nameof(this.StorageArea), ref this.storageArea, value);
            }
        }
        public double FloorBeamLength
        {
            get
            {
                return this.floorBeamLength;
            }

            set
            {
                this.Set(nameof(this.FloorBeamLength), ref this.floorBeamLength, value);
            }
        }
        public double FloorBeamCentres
        {
            get
            {
                return this.floorBeamCentres;
            }

            set
            {
                this.Set(nameof(this.FloorBeamCentres), ref this.floorBeamCentres, value);
            }
        }
        public double Gap
        {
            get
            {
                return this.gap;
            }

            set
            {
                this.Set(nameof(this.Gap), ref this.gap, value);
            }
        }
        public ConnectionType ConnectionType
        {
            get
            {
                return this.connectionType;
            }

            set
            {
                this.Set(nameof(this.ConnectionType), ref this.connectionType, value);
            }
        }
        public bool Notch
        {
            get
            {
                return this.notch;
            }

            set
            {
                this.Set(nameof(this.Notch), ref this.notch, value);
            }
        }
        public bool DoubleCleat
        {
            get
            {
                return this.doubleCleat;
            }

            set
            {
                this.Set(nameof(this.DoubleCleat), ref this.doubleCleat, value);
            }
        }
        public string ProfileGirderBeamName
        {
            get
            {
                return this.profileGirderBeamName;
            }

            set
            {
                this.Set(nameof(this.ProfileGirderBeamName), ref this.profileGirderBeamName, value);
            }
        }
        public StabilityRestriction BeamStabRest
        {
            get
            {
                return this.beamStabRest;
            }

            set
            {
                this.Set(nameof(this.BeamStabRest), ref this.beamStabRest, value);
            }
        }

        /// <summary>
        /// This is written back to the record's LoadForcesEnabled. GetAvailableLoadCases checks
        /// that value before adding point-force cases in its non-wind branch.
        /// </summary>
        public bool LoadForcesEnabled
        {
            get
            {
                return this.loadForcesEnabled;
            }

            set
            {
                this.Set(nameof(this.LoadForcesEnabled), ref this.loadForcesEnabled, value);
            }
        }

        public double LateralBucklingLength
        {
            get
            {
                return this.lateralBucklingLength;
            }

            set
            {
                this.Set(nameof(this.LateralBucklingLength), ref this.lateralBucklingLength, value);
            }
        }

        public double BeamConnPlateThickness
        {
            get
            {
                return this.beamConnPlateThickness;
            }

            set
            {
                this.Set(nameof(this.BeamConnPlateThickness), ref this.beamConnPlateThickness, value);
            }
        }

        public double BeamFinPlateWeldSize
        {
            get
            {
                return this.beamFinPlateWeldSize;
            }

            set
            {
                this.Set(nameof(this.BeamFinPlateWeldSize), ref this.beamFinPlateWeldSize, value);
            }
        }

        public double FloorBeamLengthA
        {
            get
            {
                return this.floorBeamLengthA;
            }

            set
            {
                this.Set(nameof(this.FloorBeamLengthA), ref this.floorBeamLengthA, value);
            }
        }
        public double FloorBeamLengthB
        {
            get
            {
                return this.floorBeamLengthB;
            }

            set
            {
                this.Set(nameof(this.FloorBeamLengthB), ref this.floorBeamLengthB, value);
            }
        }

        public double GirderLength
        {
            get
            {
                return this.girderLength;
            }

            set
            {
                this.Set(nameof(this.GirderLength), ref this.girderLength, value);
            }
        }
        public StabilityRestriction BeamAStabRest
        {
            get
            {
                return this.beamAStabRest;
            }

            set
            {
                this.Set(nameof(this.BeamAStabRest), ref this.beamAStabRest, value);
            }
        }
        public StabilityRestriction BeamBStabRest
        {
            get
            {
                return this.beamBStabRest;
            }

            set
            {
                this.Set(nameof(this.BeamBStabRest), ref this.beamBStabRest, value);
            }
        }
        public StabilityRestriction GirderStabRest
        {
            get
            {
                return this.girderStabRest;
            }

            set
            {
                this.Set(nameof(this.GirderStabRest), ref this.girderStabRest, value);
            }
        }

        public double BeamADeflectionLimit
        {
            get
            {
                return this.beamADeflectionLimit;
            }

            set
            {
                this.Set(nameof(this.BeamADeflectionLimit), ref this.beamADeflectionLimit, value);
            }
        }
        public double BeamBDeflectionLimit
        {
            get
            {
                return this.beamBDeflectionLimit;
            }

            set
            {
                this.Set(nameof(this.BeamBDeflectionLimit), ref this.beamBDeflectionLimit, value);
            }
        }

        public double GirderDeflectionLimit
        {
            get
            {
                return this.girderDeflectionLimit;
            }

            set
            {
                this.Set(nameof(this.GirderDeflectionLimit), ref this.girderDeflectionLimit, value);
            }
        }
        public double GirderDeflectionLimit2
        {
            get
            {
                return this.girderDeflectionLimit2;
            }

            set
            {
                this.Set(nameof(this.GirderDeflectionLimit2), ref this.girderDeflectionLimit2, value);
            }
        }

        /// <summary>
        /// The setter uses nameof(GirderType) without the this qualifier, which yields the same
        /// name string as the other setters.
        /// </summary>
        public GirderTypeEnum GirderType
        {
            get
            {
                return this.girderType;
            }

            set
            {
                this.Set(nameof(GirderType), ref this.girderType, value);
            }
        }
        public FloorStructureTypeEnum FloorStructureType
        {
            get
            {
                return this.floorStructureType;
            }

            set
            {
                this.Set(nameof(FloorStructureType), ref this.floorStructureType, value);
            }
        }
        public double GirderConnPlateThickness
        {
            get
            {
                return this.girderConnPlateThickness;
            }

            set
            {
                this.Set(nameof(this.GirderConnPlateThickness), ref this.girderConnPlateThickness, value);
            }
        }

        public double BeamDistToGirderA
        {
            get
            {
                return this.beamDistToGirderA;
            }

            set
            {
                this.Set(nameof(this.BeamDistToGirderA), ref this.beamDistToGirderA, value);
            }
        }
        public double BeamDistToGirderB
        {
            get
            {
                return this.beamDistToGirderB;
            }

            set
            {
                this.Set(nameof(this.BeamDistToGirderB), ref this.beamDistToGirderB, value);
            }
        }
        public string ProfileGirderStructureName
        {
            get
            {
                return this.profileGirderStructureName;
            }

            set
            {
                this.Set(nameof(this.ProfileGirderStructureName), ref this.profileGirderStructureName, value);
            }
        }

        /// <summary>
        /// This is copied with the record, but neither GirderConnPlateLength nor LastNutOffset
        /// reads it; they count by NumOfConnBoltsColumns.
        /// </summary>
        public int NumOfGirderConnNuts
        {
            get
            {
                return this.numOfGirderConnNuts;
            }

            set
            {
                this.Set(nameof(this.NumOfGirderConnNuts), ref this.numOfGirderConnNuts, value);
            }
        }
        /// <summary>
        /// This feeds the (NumOfConnBoltsColumns - 1) factor in GirderConnPlateLength and
        /// LastNutOffset. A value of 1 adds no spacing term, and 0 subtracts one
        /// DimBetweenGirderConnNuts from both.
        /// </summary>
        public int NumOfConnBoltsColumns
        {
            get
            {
                return this.numOfConnBoltsColumns;
            }

            set
            {
                this.Set(nameof(this.NumOfConnBoltsColumns), ref this.numOfConnBoltsColumns, value);
            }
        }
        /// <summary>
        /// This is the spacing multiplied by (NumOfConnBoltsColumns - 1) in both computed girder
        /// connection lengths.
        /// </summary>
        public double DimBetweenGirderConnNuts
        {
            get
            {
                return this.dimBetweenGirderConnNuts;
            }

            set
            {
                this.Set(nameof(this.DimBetweenGirderConnNuts), ref this.dimBetweenGirderConnNuts, value);
            }
        }
        /// <summary>
        /// This is added unchanged to both GirderConnPlateLength and LastNutOffset.
        /// </summary>
        public double BetweenPillarAndGirder
        {
            get
            {
                return this.betweenPillarAndGirder;
            }

            set
            {
                this.Set(nameof(this.BetweenPillarAndGirder), ref this.betweenPillarAndGirder, value);
            }
        }
        /// <summary>
        /// Like BetweenPillarAndGirder, this is a plain additive term in both computed girder
        /// connection lengths.
        /// </summary>
        public double DistToFirstGirderConnPlateNut
        {
            get
            {
                return this.distToFirstGirderConnPlateNut;
            }

            set
            {
                this.Set(nameof(this.DistToFirstGirderConnPlateNut), ref this.distToFirstGirderConnPlateNut, value);
            }
        }
        public double LateralBucklingLengthA
        {
            get
            {
                return this.lateralBucklingLengthA;
            }

            set
            {
                this.Set(nameof(this.LateralBucklingLengthA), ref this.lateralBucklingLengthA, value);
            }
        }
        public double LateralBucklingLengthB
        {
            get
            {
                return this.lateralBucklingLengthB;
            }

            set
            {
                this.Set(nameof(this.LateralBucklingLengthB), ref this.lateralBucklingLengthB, value);
            }
        }

        /// <summary>
        /// The copy methods do not use this property. They route the record's ProfilePillowName
        /// through ProfileIPEName, ProfileHEName or ProfileSHSName according to the cross-section
        /// type.
        /// </summary>
        public string ProfilePillowName
        {
            get
            {
                return this.profilePillowName;
            }

            set
            {
                this.Set(nameof(this.ProfilePillowName), ref this.profilePillowName, value);
            }
        }
        /// <summary>
        /// This holds the column name while CrossSectionTypeOfColumn is IPE. SetModelInternal fills
        /// it only when the record's type is IPE, and GetModelInternal reads it only for IPE.
        /// </summary>
        public string ProfileIPEName
        {
            get
            {
                return this.profileIPEName;
            }

            set
            {
                this.Set(nameof(this.ProfileIPEName), ref this.profileIPEName, value);
            }
        }
        /// <summary>
        /// This holds the column name for the HEA cross-section type and is copied to and from the
        /// record only when that type is selected.
        /// </summary>
        public string ProfileHEName
        {
            get
            {
                return this.profileHEName;
            }

            set
            {
                this.Set(nameof(this.ProfileHEName), ref this.profileHEName, value);
            }
        }
        /// <summary>
        /// SquareTube and RectangularTube share this one field, so switching between those two
        /// types keeps the same name.
        /// </summary>
        public string ProfileSHSName
        {
            get
            {
                return this.profileSHSName;
            }

            set
            {
                this.Set(nameof(this.ProfileSHSName), ref this.profileSHSName, value);
            }
        }

        /// <summary>
        /// This selects which of the three column name fields is copied to and from the record's
        /// single ProfilePillowName. Changing it does not move a name from one field to another, so
        /// switching type brings back whatever the other field last held.
        /// </summary>
        public CrossSectionTypeOfColumn CrossSectionTypeOfColumn
        {
            get
            {
                return this.crossSectionTypeOfColumn;
            }

            set
            {
                this.Set(nameof(this.CrossSectionTypeOfColumn), ref this.crossSectionTypeOfColumn, value);
            }
        }

        public double StructureFinPlateWeldSize
        {
            get
            {
                return this.structureFinPlateWeldSize;
            }

            set
            {
                this.Set(nameof(this.StructureFinPlateWeldSize), ref this.structureFinPlateWeldSize, value);
            }
        }

        public double Ss
        {
            get
            {
                return this.ss;
            }

            set
            {
                this.Set(nameof(this.Ss), ref this.ss, value);
            }
        }
        public bool UseSimpleMy
        {
            get
            {
                return this.useSimpleMy;
            }

            set
            {
                this.Set(nameof(this.UseSimpleMy), ref this.useSimpleMy, value);
            }
        }
        public double ConnMeshMaxSize
        {
            get
            {
                return this.connMeshMaxSize;
            }

            set
            {
                this.Set(nameof(this.ConnMeshMaxSize), ref this.connMeshMaxSize, value);
            }
        }
        public double ConnWithNotchMeshMaxSize
        {
            get
            {
                return this.connWithNotchMeshMaxSize;
            }

            set
            {
                this.Set(nameof(this.ConnWithNotchMeshMaxSize), ref this.connWithNotchMeshMaxSize, value);
            }
        }

        /// <summary>
        /// CheckedCond is the using alias for Pelvilor.DataModel.CheckedCond, so this and
        /// CheckedConditionsGirder take the DataModel type.
        /// </summary>
        public CheckedCond CheckedConditionsBeam
        {
            get
            {
                return this.checkedConditionsBeam;
            }

            set
            {
                this.Set(nameof(this.CheckedConditionsBeam), ref this.checkedConditionsBeam, value);
            }
        }

        public CheckedCond CheckedConditionsGirder
        {
            get
            {
                return this.checkedConditionsGirder;
            }

            set
            {
                this.Set(nameof(this.CheckedConditionsGirder), ref this.checkedConditionsGirder, value);
            }
        }

        public double C1
        {
            get
            {
                return this.c1;
            }

            set
            {
                this.Set(nameof(this.C1), ref this.c1, value);
            }
        }
        public double C2
        {
            get
            {
                return this.c2;
            }

            set
            {
                this.Set(nameof(this.C2), ref this.c2, value);
            }
        }
        public double C3
        {
            get
            {
                return this.c3;
            }

            set
            {
                this.Set(nameof(this.C3), ref this.c3, value);
            }
        }
        public double Km
        {
            get
            {
                return this.km;
            }

            set
            {
                this.Set(nameof(this.Km), ref this.km, value);
            }
        }
        public double KmTh
        {
            get
            {
                return this.kmTh;
            }

            set
            {
                this.Set(nameof(this.KmTh), ref this.kmTh, value);
            }
        }
        public double Kcp
        {
            get
            {
                return this.kcp;
            }

            set
            {
                this.Set(nameof(this.Kcp), ref this.kcp, value);
            }
        }
        public double KcpTh
        {
            get
            {
                return this.kcpTh;
            }

            set
            {
                this.Set(nameof(this.KcpTh), ref this.kcpTh, value);
            }
        }

        public double GirderLoadPosition
        {
            get
            {
                return this.girderLoadPosition;
            }

            set
            {
                this.Set(nameof(this.GirderLoadPosition), ref this.girderLoadPosition, value);
            }
        }

        public bool IsGirderLoadPositionWeb
        {
            get
            {
                return this.isGirderLoadPositionWeb;
            }

            set
            {
                this.Set(nameof(this.IsGirderLoadPositionWeb), ref this.isGirderLoadPositionWeb, value);
            }
        }

        public string ProjectNote
        {
            get
            {
                return this.projectNote;
            }

            set
            {
                this.Set(nameof(this.ProjectNote), ref this.projectNote, value);
            }
        }

        /// <summary>
        /// Once written to the record, this chooses the Snow, UDL or SnowAndUDL entry and the
        /// face-load entry in GetAvailableLoadCases. It also feeds the IL and point-force lookups
        /// there.
        /// </summary>
        public LoadingArea LoadingArea
        {
            get
            {
                return this.loadingArea;
            }

            set
            {
                this.Set(nameof(this.LoadingArea), ref this.loadingArea, value);
            }
        }
        /// <summary>
        /// Only this class can replace the list. SetModelInternal and GetModelInternal leave both
        /// LoadForces and DistributedForces as they are, so neither method moves them to or from
        /// the record.
        /// </summary>
        public List<LoadForce> LoadForces { get; private set; }

        public List<DistributedForce> DistributedForces { get; private set; }

        /// <summary>
        /// Unlike most properties here, this is an auto-property that is publicly settable and does
        /// not go through Set. Neither copy method reads or writes it.
        /// </summary>
        public CombinationsAndLoadCases CombinationsAndLoadCases { get; set; }

        public FireResistanceData FireResistanceData
        {
            get
            {
                return this.fireResistanceData;
            }

            set
            {
                this.Set(nameof(this.FireResistanceData), ref this.fireResistanceData, value);
            }
        }

        public bool CanChangeLateralBucklingLength
        {
            get
            {
                return this.canChangeLateralBucklingLength;
            }

            set
            {
                this.Set(nameof(this.CanChangeLateralBucklingLength), ref this.canChangeLateralBucklingLength, value);
            }
        }

        public int NumberOfStruts
        {
            get
            {
                return this.numberOfStruts;
            }

            set
            {
                this.Set(nameof(this.NumberOfStruts), ref this.numberOfStruts, value);
            }
        }

        public double FloorBeamLengthOffset
        {
            get
            {
                return this.floorBeamLengthOffset;
            }

            set
            {
                this.Set(nameof(this.FloorBeamLengthOffset), ref this.floorBeamLengthOffset, value);
            }
        }


        /// <summary>
        /// SetModelInternal assigns this one, DistorsionBeamA and DistorsionBeamB through their
        /// setters rather than their fields, so Set runs for each during a load.
        /// </summary>
        public bool DistorsionGirder
        {
            get
            {
                return distorsionGirder;
            }
            set
            {
                this.Set(nameof(this.DistorsionGirder), ref this.distorsionGirder, value);
            }
        }

        public bool DistorsionBeamA
        {
            get
            {
                return distorsionBeamA;
            }
            set
            {
                this.Set(nameof(this.DistorsionBeamA), ref this.distorsionBeamA, value);
            }
        }

        public bool DistorsionBeamB
        {
            get
            {
                return distorsionBeamB;
            }
            set
            {
                this.Set(nameof(this.DistorsionBeamB), ref this.distorsionBeamB, value);
            }
        }

        /// <summary>
        /// The type is written with its full name, Pelvilor.DataModel.Purlins.StiffnessesType.
        /// During a load this value is also assigned through its setter, so Set runs for it too.
        /// </summary>
        public Pelvilor.DataModel.Purlins.StiffnessesType StiffForDefl
        {
            get
            {
                return this.stiffForDefl;
            }

            set
            {
                this.Set(nameof(this.StiffForDefl), ref this.stiffForDefl, value);
            }
        }

        /// <summary>
        /// List&lt;bool&gt; is a reference type, so both copy methods hand the same list object
        /// between view model and record. Adding or removing items through this property therefore
        /// also changes the record's list, even before GetModelInternal runs.
        /// </summary>
        public List<bool> Walls
        {
            get
            {
                return this.walls;
            }

            set
            {
                this.Set(nameof(this.Walls), ref this.walls, value);
            }
        }

        /// <summary>
        /// A null record throws ArgumentNullException before any field is touched, so a failed call
        /// leaves the view model unchanged. Most values go straight into backing fields without
        /// Set, and one RaiseAllPropertiesChanged at the end announces them together. The record
        /// itself is kept in model, and GetModelInternal later writes into that same object.
        /// </summary>
        private void SetModelInternal(MezzanineFloorsData model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            // The record is kept so that GetModelInternal updates this instance instead of
            // creating a new one.
            this.model = model;
            this.version = model.Version;
            this.selectedModule = model.SelectedModule;
            this.deadLoad = model.DeadLoad;
            this.liveLoad = model.LiveLoad;
            this.suplementaryLoad = model.SuplementaryLoad;
            this.profileBeamName = model.ProfileBeamName;
            this.beamDeflectionLimit = model.BeamDeflectionLimit;
            this.beamDeflectionLimit2 = model.BeamDeflectionLimit2;
            this.normalForce = model.NormalForce;
            this.storageArea = model.StorageArea;
            this.floorBeamLength = model.FloorBeamLength;
            this.floorBeamCentres = model.FloorBeamCentres;
            this.gap = model.Gap;
            this.connectionType = model.ConnectionType;
            this.notch = model.Notch;
            this.doubleCleat = model.DoubleCleat;
            this.profileGirderBeamName = model.ProfileGirderBeamName;
            this.beamStabRest = model.BeamStabRest;
            this.loadForcesEnabled = model.LoadForcesEnabled;
            this.lateralBucklingLength = model.LateralBucklingLength;
            this.beamConnPlateThickness = model.BeamConnPlateThickness;
            this.beamFinPlateWeldSize = model.BeamFinPlateWeldSize;
            this.floorBeamLengthA = model.FloorBeamLengthA;
            this.floorBeamLengthB = model.FloorBeamLengthB;
            this.girderLength = model.GirderLength;
            this.beamAStabRest = model.BeamAStabRest;
            this.beamBStabRest = model.BeamBStabRest;
            this.girderStabRest = model.GirderStabRest;
            this.beamADeflectionLimit = model.BeamADeflectionLimit;
            this.beamBDeflectionLimit = model.BeamBDeflectionLimit;
            this.girderDeflectionLimit = model.GirderDeflectionLimit;
            this.girderDeflectionLimit2 = model.GirderDeflectionLimit2;
            this.girderType = model.GirderType;
            this.floorStructureType = model.FloorStructureType;
            this.girderConnPlateThickness = model.GirderConnPlateThickness;
            this.beamDistToGirderA = model.BeamDistToGirderA;
            this.beamDistToGirderB = model.BeamDistToGirderB;
            this.profileGirderStructureName = model.ProfileGirderStructureName;
            this.numOfGirderConnNuts = model.NumOfGirderConnNuts;
            this.numOfConnBoltsColumns = model.NumOfConnBoltsColumns;
            this.dimBetweenGirderConnNuts = model.DimBetweenGirderConnNuts;
            this.betweenPillarAndGirder = model.BetweenPillarAndGirder;
            this.distToFirstGirderConnPlateNut = model.DistToFirstGirderConnPlateNut;
            this.lateralBucklingLengthA = model.LateralBucklingLengthA;
            this.lateralBucklingLengthB = model.LateralBucklingLengthB;
            // The record has one column name, and it lands only in the field for the record's
            // cross-section type; the other two fields keep what they held before. A type outside
            // the four listed cases leaves all three unchanged. Example: a record with HEA and
            // name X sets profileHEName to X, while profileIPEName and profileSHSName stay as they
            // were.
            switch (model.CrossSectionTypeOfColumn)
            {
                case CrossSectionTypeOfColumn.IPE:
                    this.profileIPEName = model.ProfilePillowName;
                    break;
                case CrossSectionTypeOfColumn.HEA:
                    this.profileHEName = model.ProfilePillowName;
                    break;
                case CrossSectionTypeOfColumn.SquareTube:
                case CrossSectionTypeOfColumn.RectangularTube:
                    this.profileSHSName = model.ProfilePillowName;
                    break;
            }
            // This is assigned after the switch, but the switch reads the record's type, not this
            // field, so the order does not change which name field is filled.
            this.crossSectionTypeOfColumn = model.CrossSectionTypeOfColumn;
            this.structureFinPlateWeldSize = model.StructureFinPlateWeldSize;
            this.ss = model.Ss;
            this.useSimpleMy = model.UseSimpleMy;
            this.connMeshMaxSize = model.ConnMeshMaxSize;
            this.connWithNotchMeshMaxSize = model.ConnWithNotchMeshMaxSize;
            this.checkedConditionsBeam = model.CheckedConditionsBeam;
            this.checkedConditionsGirder = model.CheckedConditionsGirder;
            this.c1 = model.C1;
            this.c2 = model.C2;
            this.c3 = model.C3;
            this.km = model.Km;
            this.kmTh = model.KmTh;
            this.kcp = model.Kcp;
            this.kcpTh = model.KcpTh;
            this.girderLoadPosition = model.GirderLoadPosition;
            this.isGirderLoadPositionWeb = model.IsGirderLoadPositionWeb;
            this.projectNote = model.ProjectNote;
            this.loadingArea = model.LoadingArea;
            this.fireResistanceData = model.FireResistanceData;
            this.canChangeLateralBucklingLength = model.CanChangeLateralBucklingLength;
            this.numberOfStruts = model.NumberOfStruts;
            this.floorBeamLengthOffset = model.FloorBeamLengthOffset;
            // From here on the values go through the public setters, so Set runs for each of these
            // five properties during the load.
            this.DistorsionBeamA = model.DistorsionBeamA;
            this.DistorsionBeamB = model.DistorsionBeamB;
            this.DistorsionGirder = model.DistorsionGirder;
            this.StiffForDefl = model.StiffForDefl;
            this.Walls = model.Walls;
            // The country code goes through SetCountryCode rather than a field; GetModelInternal
            // reads it back with GetCountryCode.
            this.SetCountryCode(model.CountryCode);
            // This is raised after every field and the country code are in place, so a listener
            // reacting to it reads the fully loaded values.
            RaiseAllPropertiesChanged();
        }
        /// <summary>
        /// Writes the current values into the held record and returns it. No copy is made, so
        /// repeated calls return the same object, and a caller keeping an earlier result sees later
        /// writes. The getters used here return the backing fields unchanged, so the record gets
        /// exactly what the fields hold.
        /// </summary>
        private MezzanineFloorsData GetModelInternal()
        {
            // When SetModelInternal was never called, a new record is created on first use and
            // kept in model for later calls.
            if (model == null) model = new MezzanineFloorsData();

            model.Version = this.Version;
            model.SelectedModule = this.SelectedModule;
            model.DeadLoad = this.DeadLoad;
            model.LiveLoad = this.LiveLoad;
            model.SuplementaryLoad = this.SuplementaryLoad;
            model.ProfileBeamName = this.ProfileBeamName;
            model.BeamDeflectionLimit = this.BeamDeflectionLimit;
            model.BeamDeflectionLimit2 = this.BeamDeflectionLimit2;
            model.NormalForce = this.NormalForce;
            model.StorageArea = this.StorageArea;
            model.FloorBeamLength = this.FloorBeamLength;
            model.FloorBeamCentres = this.FloorBeamCentres;
            model.Gap = this.Gap;
            model.ConnectionType = this.ConnectionType;
            model.Notch = this.Notch;
            model.DoubleCleat = this.DoubleCleat;
            model.ProfileGirderBeamName = this.ProfileGirderBeamName;
            model.BeamStabRest = this.BeamStabRest;
            model.LoadForcesEnabled = this.LoadForcesEnabled;
            model.LateralBucklingLength = this.LateralBucklingLength;
            model.BeamConnPlateThickness = this.BeamConnPlateThickness;
            model.BeamFinPlateWeldSize = this.BeamFinPlateWeldSize;
            model.FloorBeamLengthA = this.FloorBeamLengthA;
            model.FloorBeamLengthB = this.FloorBeamLengthB;
            model.GirderLength = this.GirderLength;
            model.BeamAStabRest = this.BeamAStabRest;
            model.BeamBStabRest = this.BeamBStabRest;
            model.GirderStabRest = this.GirderStabRest;
            model.BeamADeflectionLimit = this.BeamADeflectionLimit;
            model.BeamBDeflectionLimit = this.BeamBDeflectionLimit;
            model.GirderDeflectionLimit = this.GirderDeflectionLimit;
            model.GirderDeflectionLimit2 = this.GirderDeflectionLimit2;
            model.GirderType = this.GirderType;
            model.FloorStructureType = this.FloorStructureType;
            model.GirderConnPlateThickness = this.GirderConnPlateThickness;
            model.BeamDistToGirderA = this.BeamDistToGirderA;
            model.BeamDistToGirderB = this.BeamDistToGirderB;
            model.ProfileGirderStructureName = this.ProfileGirderStructureName;
            model.NumOfGirderConnNuts = this.NumOfGirderConnNuts;
            model.NumOfConnBoltsColumns = this.NumOfConnBoltsColumns;
            model.DimBetweenGirderConnNuts = this.DimBetweenGirderConnNuts;
            model.BetweenPillarAndGirder = this.BetweenPillarAndGirder;
            model.DistToFirstGirderConnPlateNut = this.DistToFirstGirderConnPlateNut;
            model.LateralBucklingLengthA = this.LateralBucklingLengthA;
            model.LateralBucklingLengthB = this.LateralBucklingLengthB;
            // This mirrors the switch in SetModelInternal: only the name for the current type is
            // written. Any other type leaves the record's ProfilePillowName at its previous value.
            // Example: RectangularTube writes ProfileSHSName, the same field SquareTube uses.
            switch (CrossSectionTypeOfColumn)
            {
                case CrossSectionTypeOfColumn.IPE:
                    model.ProfilePillowName = this.ProfileIPEName;
                    break;
                case CrossSectionTypeOfColumn.HEA:
                    model.ProfilePillowName = this.ProfileHEName;
                    break;
                case CrossSectionTypeOfColumn.SquareTube:
                case CrossSectionTypeOfColumn.RectangularTube:
                    model.ProfilePillowName = this.ProfileSHSName;
                    break;
            }
            model.CrossSectionTypeOfColumn = this.CrossSectionTypeOfColumn;
            model.StructureFinPlateWeldSize = this.StructureFinPlateWeldSize;
            model.Ss = this.Ss;
            model.UseSimpleMy = this.UseSimpleMy;
            model.ConnMeshMaxSize = this.ConnMeshMaxSize;
            model.ConnWithNotchMeshMaxSize = this.ConnWithNotchMeshMaxSize;
            model.CheckedConditionsBeam = this.CheckedConditionsBeam;
            model.CheckedConditionsGirder = this.CheckedConditionsGirder;
            model.C1 = this.C1;
            model.C2 = this.C2;
            model.C3 = this.C3;
            model.Km = this.Km;
            model.KmTh = this.KmTh;
            model.Kcp = this.Kcp;
            model.KcpTh = this.KcpTh;
            model.GirderLoadPosition = this.GirderLoadPosition;
            model.IsGirderLoadPositionWeb = this.IsGirderLoadPositionWeb;
            model.ProjectNote = this.ProjectNote;
            model.LoadingArea = this.LoadingArea;
            model.FireResistanceData = this.FireResistanceData;
            model.CanChangeLateralBucklingLength = this.CanChangeLateralBucklingLength;
            model.NumberOfStruts = this.NumberOfStruts;
            model.FloorBeamLengthOffset = this.FloorBeamLengthOffset;
            model.DistorsionBeamA = this.DistorsionBeamA;
            model.DistorsionBeamB = this.DistorsionBeamB;
            model.DistorsionGirder = this.DistorsionGirder;
            model.StiffForDefl = this.StiffForDefl;
            // This reads the field directly; it holds the same list object the Walls getter
            // returns.
            model.Walls = this.walls;
            // The country code comes from GetCountryCode, the counterpart of the SetCountryCode
            // call made on load.
            model.CountryCode = this.GetCountryCode();

            return model;
        }
        /// <summary>
        /// Neither copy method reads or writes this or BeamsB, so GetModelInternal does not store
        /// them in the record.
        /// </summary>
        public BeamCollection BeamsA
        {
            get
            {
                return this.beamsA;
            }

            set
            {
                this.Set(nameof(this.BeamsA), ref this.beamsA, value);
            }
        }
        public BeamCollection BeamsB
        {
            get
            {
                return this.beamsB;
            }

            set
            {
                this.Set(nameof(this.BeamsB), ref this.beamsB, value);
            }
        }

        /// <summary>
        /// Like BeamsA, this and LastDimensionB are raised through Set but are not copied to or
        /// from the record here.
        /// </summary>
        public double LastDimensionA
        {
            get
            {
                return this.lastDimensionA;
            }

            set
            {
                this.Set(nameof(this.LastDimensionA), ref this.lastDimensionA, value);
            }
        }
        public double LastDimensionB
        {
            get
            {
                return this.lastDimensionB;
            }

            set
            {
                this.Set(nameof(this.LastDimensionB), ref this.lastDimensionB, value);
            }
        }

        /// <summary>
        /// Half of the difference between the plate height and the nut spacing for the girder
        /// structure profile, plus the pillar gap, the distance to the first nut, and one
        /// DimBetweenGirderConnNuts per extra bolt column. Example: height 200, distance between
        /// nuts 100, BetweenPillarAndGirder 10, DistToFirstGirderConnPlateNut 40, 3 columns at 70
        /// gives 50 + 10 + 40 + 140 = 240. The value is recomputed on each read.
        /// </summary>
        private double GirderConnPlateLength => (GetConnPlateHeight(ProfileGirderStructure) - GetConnPlateDistBetweenNuts(ProfileGirderStructure)) / 2d + BetweenPillarAndGirder + DistToFirstGirderConnPlateNut + (NumOfConnBoltsColumns - 1) * DimBetweenGirderConnNuts;
        /// <summary>
        /// This is GirderConnPlateLength without the leading half-difference term. With the same
        /// example numbers it gives 10 + 40 + 2 × 70 = 190. It depends only on these view-model
        /// properties, not on the profile.
        /// </summary>
        private double LastNutOffset => BetweenPillarAndGirder + DistToFirstGirderConnPlateNut + (NumOfConnBoltsColumns - 1) * DimBetweenGirderConnNuts;

        /// <summary>
        /// Like BeamsA, this is raised through Set but not copied to or from the record by either
        /// copy method.
        /// </summary>
        public LoadForcesCollection GirderJointLoads
        {
            get
            {
                return this.girderJointLoads;
            }

            set
            {
                this.Set(nameof(this.GirderJointLoads), ref this.girderJointLoads, value);
            }
        }
    }
}
