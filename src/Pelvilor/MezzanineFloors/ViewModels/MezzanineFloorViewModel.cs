/*
 * Fills an existing spreadsheet template with the current mezzanine floor model and its calculated
 * results, saves it over itself and opens it in the application associated with the file type.
 * OnExportResults takes one snapshot from GetModel and writes input cells on the input sheet.
 * Branches on SelectedModule choose between the floor-beam layout and the floor-structure layout.
 * It then writes material values, fire settings, critical combinations from Controller and load
 * forces. Profile results are read from this.Results, cast to the module's result type. Many cells
 * first get a default and are overwritten later, so the order of writes decides the final content.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.MezzanineFloors;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.MezzanineFloors.LoadForces;
using Pelvilor.Spreadsheet;
using Pelvilor.Spreadsheet.OpenXml;
using CheckedCond = Pelvilor.DataModel.CheckedCond;
using BayType = Pelvilor.MezzanineFloors.ViewModels.Results.BayType;

namespace Pelvilor.MezzanineFloors.ViewModels
{
    /// <summary>
    /// Represents module.
    /// </summary>
    public partial class MezzanineFloorViewModel : ModuleViewModel<MezzanineFloorsData>
    {
        #region Constants

        /// <summary>
        /// Protected constants, so types deriving from this partial class read the same values.
        /// </summary>
        protected const double NutThickness = 0.013;
        protected const double NutOuterDiameter = 0.026;
        protected const double WasherThickness = 0.003;

        private Visibility resultsVisibility;

        private FloorBeamViewEnum floorBeamView;

        /// <summary>
        /// Distance of products under a floor beam in detail view.
        /// </summary>
        protected const double DimensionDistanceBottom1 = 23;
        /// <summary>
        /// Distance of products under a floor beam in detail view.
        /// </summary>
        protected const double DimensionDistanceBottom2 = 35;

        private FloorStructureViewEnum floorStructureView;

        private double betweenBeamInit;
        private double toFirstBeamInit;
        private int numberOfBeamsInit;
        private double beamsCroppedLength;

        private string errorText;

        private int currentConnectionIndex;
        /// <summary>
        /// Compile-time constant, so it is fixed for every instance and cannot be changed at run
        /// time.
        /// </summary>
        private const int FirstFloorBeamJointIndexShift = 2;

        private bool editBothSidesInDetail;
        private bool editEveryBeamInDetail;
        private bool editBothSidesOfStructure; 
        private const double MaxDistBetweenBeamsDoubGir = 3.0;
        private const double MaxDistBetweenBeamsSingGir = 2.0;
        private const double MinDistBetweenBeamsAndEdge = 0.15;
        private const double MinDistBetweenOpositeBeams = 0.15;
        private const double DfltBeamAngleSectionThickness = 0.005;
        private const float StiffenerThickness = 1.0f;
        private const double NotchSpaceY = 0.005;
        #endregion
 
        #region Local vars
        private bool _initializedVM;
        private int mainViewModelID;
        private bool talvedex;
        private ICollectionView allProfilesIPE_HE;
        private ICollectionView allProfiles;
        /// <summary>
        /// A public field rather than a property, so writing it raises no change notification to
        /// bound views.
        /// </summary>
        public bool IsDrawing = false;
        private Pelvilor.Common.Scene.Scene2D mainScene;
        private Pelvilor.Common.Scene.Scene2D upperScene1;
        private Pelvilor.Common.Scene.Scene2D upperScene2;
        private Pelvilor.Common.Scene.Scene2D lowerScene;
        private Pelvilor.Common.Scene.Scene2D detailScene;
        private const int MaxNumberOfBeams = 20;
        private ICheckResults results;
        private ProgressViewModel progress;
        private System.Threading.CancellationTokenSource cancellationTokenSource;
        private IList<ListItemData> purlinStabilityItems;
        private object resultsErrorMessage;
        private int version;
        private DataModel.MezzanineFloorModule selectedModule;
        private double deadLoad;
        private double liveLoad;
        private double suplementaryLoad;
        private string profileBeamName;
        private double beamDeflectionLimit;
        private double beamDeflectionLimit2;
        private double normalForce;
        private bool storageArea;
        private double floorBeamLength;
        private double floorBeamCentres;
        private double gap;
        private ConnectionType connectionType;
        private bool notch;
        private bool doubleCleat;
        private string profileGirderBeamName;
        private StabilityRestriction beamStabRest;
        private bool loadForcesEnabled;
        private double lateralBucklingLength;
        private double beamConnPlateThickness;
        private double beamFinPlateWeldSize;
        private double floorBeamLengthA;
        private double floorBeamLengthB;
        private double girderLength;
        private StabilityRestriction beamAStabRest;
        private StabilityRestriction beamBStabRest;
        private StabilityRestriction girderStabRest;
        private double beamADeflectionLimit;
        private double beamBDeflectionLimit;
        private double girderDeflectionLimit;
        private double girderDeflectionLimit2;
        private GirderTypeEnum girderType;
        private FloorStructureTypeEnum floorStructureType;
        private double girderConnPlateThickness;
        private double beamDistToGirderA;
        private double beamDistToGirderB;
        private string profileGirderStructureName;
        private int numOfGirderConnNuts;
        private int numOfConnBoltsColumns;
        private double dimBetweenGirderConnNuts;
        private double betweenPillarAndGirder;
        private double distToFirstGirderConnPlateNut;
        private double lateralBucklingLengthA;
        private double lateralBucklingLengthB;
        private string profilePillowName;
        private string profileIPEName;
        private string profileHEName;
        private string profileSHSName;
        private CrossSectionTypeOfColumn crossSectionTypeOfColumn;
        private double structureFinPlateWeldSize;
        private double ss;
        private bool useSimpleMy;
        private double connMeshMaxSize;
        private double connWithNotchMeshMaxSize;
        private CheckedCond checkedConditionsBeam;
        private CheckedCond checkedConditionsGirder;
        private double c1;
        private double c2;
        private double c3;
        private double km;
        private double kmTh;
        private double kcp;
        private double kcpTh;
        private double girderLoadPosition;
        private bool isGirderLoadPositionWeb;
        private string projectNote;
        private LoadingArea loadingArea;
        private FireResistanceData fireResistanceData;
        private bool canChangeLateralBucklingLength;
        private int numberOfStruts;
        private double floorBeamLengthOffset;
        private bool distorsionGirder;
        private bool distorsionBeamA;
        private bool distorsionBeamB;
        private StiffnessesType stiffForDefl;
        private List<bool> walls;
        private BeamCollection beamsA;
        private BeamCollection beamsB;
        private double lastDimensionA;
        private double lastDimensionB;
        private LoadForcesCollection girderJointLoads;
        #endregion

        #region Commands

        /// <summary>
        /// Gets export results command.
        /// </summary>
        public ICommand ExportResultsCommand
        {
            // Get-only auto-property: it can be assigned only in a constructor or initializer, so
            // the command object is fixed once the view model is built.
            get;
        }
        #endregion

        #region Export results
        /// <summary>
        /// Export all results from calculator
        /// </summary>
        /// <param name="bayType">Bay type.</param>
        private void OnExportResults(BayType bayType)
        {
            // Any exception from opening, writing, saving or launching the file is caught below
            // and shown to the user; nothing is rethrown to the caller.
            try
            {
                string filePath = AppSettings.MezzanineExcelTestFile;
                // When the configured file does not exist the method returns without any message
                // and nothing is written.
                if (File.Exists(filePath))
                {
                    // The destination is the same setting as the source, so the template is filled
                    // in and later saved back to the same path.
                    string destFile = AppSettings.MezzanineExcelTestFile;

                    // One model snapshot feeds every write below, so all cells come from the same
                    // state even if the view model changes meanwhile.
                    MezzanineFloorsData model = GetModel();

                    // Shared index for the header and main load cells; pocXls + 1 and pocXls + 2
                    // address the neighbouring date and time cells.
                    const int pocXls = 5;
                    // The using block disposes the workbook even when a write throws; SaveAs near
                    // the end is the only point where changes reach disk.
                    using (ISpreadsheetWorkbook destWorkbook = new OpenXmlSpreadsheetEngine().Open(destFile))
                    {
                        #region insert date and time of calculation
                        // Sheets are fetched by name, so the template must contain sheets with
                        // exactly these names; the fire sheet is only used by the girder export.
                        ISpreadsheetWorksheet worksheet = destWorkbook.GetWorksheet("Zadani");
                        ISpreadsheetWorksheet worksheetCombinations = destWorkbook.GetWorksheet("Kombinace");
                        ISpreadsheetWorksheet worksheetBeams = destWorkbook.GetWorksheet("Průvlak");
                        ISpreadsheetWorksheet worksheetFire = destWorkbook.GetWorksheet("Požár P");

                        // Header cells: the executing assembly's version, then the current local
                        // date and time, formatted with fixed patterns.
                        worksheet.SetValue(2, pocXls, $"ZalveVan {Assembly.GetExecutingAssembly().GetName().Version}");
                        worksheet.SetValue(2, pocXls + 1, DateTime.Now.ToString("dd.MM.yyyy"));
                        worksheet.SetValue(2, pocXls + 2, DateTime.Now.ToString("HH:mm:ss"));
                        #endregion
                        // Divides by the converter's Factor to turn stored surface loads into the
                        // spreadsheet's unit; with a Factor of 1000, a stored 5000 is written as
                        // 5.
                        Func<double, double> surfaceLoadConv = v => v / UnitConverters.SurfaceLoadConverter.Factor;

                        // Main load inputs for the beam column, written for both modules.
                        worksheet.SetNumber(11, pocXls, surfaceLoadConv(model.DeadLoad));
                        worksheet.SetNumber(12, pocXls, surfaceLoadConv(model.SuplementaryLoad));
                        worksheet.SetNumber(14, pocXls, surfaceLoadConv(model.LiveLoad));
                        // Defaults that the module branches below may overwrite, e.g. (11, 16)
                        // later gets a buckling length.
                        worksheet.SetNumber(16, pocXls, 0);
                        worksheet.SetNumber(11, 16, 0);

                        // Girder-only cells are zeroed first, so a floor-beam export leaves them
                        // at 0 and a structure export keeps 0 where it writes nothing.
                        worksheet.SetNumber(22, 11, 0); //only for girder
                        worksheet.SetNumber(23, 11, 0); //only for girder

                        // Floor-structure layout: the beam inputs use column 5 and the girder
                        // inputs use column 11.
                        if (model.SelectedModule == DataModel.MezzanineFloorModule.FLOOR_STRUCTURE )
                        {
                            worksheet.SetNumber(7, 11, model.GirderLength);
                            // (9, 5) is zeroed because in this layout the normal force belongs to
                            // the girder cell (9, 11).
                            worksheet.SetNumber(9, 5, 0);
                            worksheet.SetNumber(8, 5, model.BeamADeflectionLimit);
                            worksheet.SetNumber(8, 11, model.GirderDeflectionLimit);
                            // The converter is called directly with target type double; the result
                            // is unboxed, so any other returned type throws and ends in the outer
                            // catch.
                            worksheet.SetNumber(9, 11, (double)UnitConverters.ForceConverter.Convert(model.NormalForce, typeof(double), "double", null));

                            worksheet.SetNumber(11, 11, surfaceLoadConv(model.DeadLoad));
                            worksheet.SetNumber(12, 11, surfaceLoadConv(model.SuplementaryLoad));
                            worksheet.SetNumber(14, 11, surfaceLoadConv(model.LiveLoad));
                            // Girder type is written only for a steel deck; for other floor types
                            // (22, 11) keeps the 0 from the defaults above.
                            if (model.FloorStructureType == FloorStructureTypeEnum.SteelDeck)
                            {
                                worksheet.SetNumber(22, 11, (int)model.GirderType);
                            }

                            worksheet.SetNumber(23, 11, (int)model.FloorStructureType);

                            // Fire inputs are zeroed here; the fire block further down sets them
                            // again when fire resistance is active.
                            worksheet.SetNumber(16, 5, 0); //horky pozar skipnut const
                            worksheet.SetNumber(16, 11, 0); //horky pozar skipnut const

                            worksheet.SetNumber(22, 5, 1); //rozpona staticka
                            // Written again after the branch for both modules, so the later write
                            // decides the final value.
                            if (model.Notch)
                            {
                                worksheet.SetNumber(23, 5, 1); //vykrojeni input ANO
                            }
                            else
                            {
                                worksheet.SetNumber(23, 5, 0); //vykrojeni input NE
                            }
                            // Scaled by 1000, e.g. Ss = 0.008 is written as 8; this cell is also
                            // written again after the branch.
                            worksheet.SetNumber(25, 5, model.Ss * 1000);
                            worksheet.SetNumber(25, 11, model.FloorBeamLengthOffset);
                            // Only Full and Partial are handled; any other value leaves (21, 5)
                            // with whatever the template already holds.
                            switch (model.BeamAStabRest)
                            {
                                case StabilityRestriction.Full:
                                    worksheet.SetNumber(21, 5, 1); //stabilita ANO plně podepřen
                                    break;
                                case StabilityRestriction.Partial:
                                    worksheet.SetNumber(21, 5, 0); //stabilita NE plně podepřen
                                    break;
                            }
                            // Overwrites the 0 written earlier; a length of 2.5 becomes 2500.
                            worksheet.SetNumber(11, 16, model.LateralBucklingLengthA * 1000);

                        }
                        //Floorbeam
                        else
                        {
                            // Floor-beam layout: the normal force goes to the beam cell (9, 5),
                            // and the girder cell (9, 11) is zeroed below.
                            worksheet.SetNumber(9, 5, (double)UnitConverters.ForceConverter.Convert(model.NormalForce, typeof(double), "double", null));
                            // (22, 5) holds the simplified-moment flag here, while the structure
                            // layout always writes 1 into the same cell.
                            if (model.UseSimpleMy)
                                worksheet.SetNumber(22, 5, 1); //simplified_myd
                            else 
                                worksheet.SetNumber(22, 5, 0); 
                            worksheet.SetNumber(8, 5, model.BeamDeflectionLimit);//distance covert
                            // No girder exists in this layout, so the girder force cell stays 0.
                            worksheet.SetNumber(9, 11, 0);//floor beam support in Length?
                            
                            switch (model.BeamStabRest)
                            {
                                case StabilityRestriction.Full:
                                    worksheet.SetNumber(21, 5, 1); //stabilita ANO plně podepřen
                                    break;
                                case StabilityRestriction.Partial:
                                    worksheet.SetNumber(21, 5, 0); //stabilita NE plně podepřen
                                    break;
                            }

                            // The buckling length is exported only when the user may change it;
                            // otherwise 0 is written. For example, 1.8 becomes 1800.
                            if (model.CanChangeLateralBucklingLength)
                            {
                                worksheet.SetNumber(11, 16, model.LateralBucklingLength * 1000);//floor_load_bearing_length F11
                            }
                            else
                            {
                                worksheet.SetNumber(11, 16, 0);
                            }


                        }

                        // Enum values are written as their integer value, so the template's coding
                        // must match the enum's order.
                        worksheet.SetNumber(7, 16, (int)model.CountryCode); //profiles from country skipnout const
                        // Repeats the notch and Ss writes for both modules, so these cells are set
                        // even in the floor-beam layout.
                        if (model.Notch)
                        {
                            worksheet.SetNumber(23, 5, 1); //vykrojeni input ANO
                        }
                        else
                        {
                            worksheet.SetNumber(23, 5, 0); //vykrojeni input NE
                        }
                        worksheet.SetNumber(25, 5, model.Ss * 1000);
                        //leave 10 empty only for varying
                        if (model.SelectedModule == DataModel.MezzanineFloorModule.FLOOR_BEAM)
                        {
                            worksheet.SetNumber(17, 5, model.DistorsionBeamA ? 1 : 0);//distorsion distortional_buckling_a?0:1
                            worksheet.SetNumber(17, 6, model.DistorsionBeamB ? 1 : 0); //distortison distortional_buckling_b?0:1
                            worksheet.SetNumber(41, 5, model.CheckedConditionsBeam.HasFlag(CheckedCond.C1) ? 1 : 0);
                            worksheet.SetNumber(42, 5, model.CheckedConditionsBeam.HasFlag(CheckedCond.C2) ? 1 : 0);
                            worksheet.SetNumber(43, 5, model.CheckedConditionsBeam.HasFlag(CheckedCond.C3) ? 1 : 0);
                            worksheet.SetNumber(27, 5, model.StiffForDefl.HasFlag(StiffnessesType.NonCracked) ? 1 : 0);

                        }
                        else
                        {
                            // The structure layout writes the same beam flags plus the girder's
                            // distortion flag and the girder's checked conditions in column 11.
                            worksheet.SetNumber(17, 5, model.DistorsionBeamA ? 1 : 0);//distorsion distortional_buckling_a?0:1
                            worksheet.SetNumber(17, 6, model.DistorsionBeamB ? 1 : 0);//distortison distortional_buckling_b?0:1
                            worksheet.SetNumber(17, 11, model.DistorsionGirder ? 1 : 0);//distortional buckling of girder?0:1
                            worksheet.SetNumber(27, 5, model.StiffForDefl.HasFlag(StiffnessesType.NonCracked) ? 1 : 0);
                            worksheet.SetNumber(41, 5, model.CheckedConditionsBeam.HasFlag(CheckedCond.C1) ? 1 : 0);
                            worksheet.SetNumber(42, 5, model.CheckedConditionsBeam.HasFlag(CheckedCond.C2) ? 1 : 0);
                            worksheet.SetNumber(43, 5, model.CheckedConditionsBeam.HasFlag(CheckedCond.C3) ? 1 : 0);
                            
                            worksheet.SetNumber(41, 11, model.CheckedConditionsGirder.HasFlag(CheckedCond.C1) ? 1 : 0);
                            worksheet.SetNumber(42, 11, model.CheckedConditionsGirder.HasFlag(CheckedCond.C2) ? 1 : 0);
                            worksheet.SetNumber(43, 11, model.CheckedConditionsGirder.HasFlag(CheckedCond.C3) ? 1 : 0);
                        }

                        // Material values come from the profile set of the model's country;
                        // dividing by 1,000,000 turns an Fy of 235000000 into 235.
                        ProfilesM prof = ProfilesM.GetInstance(model.CountryCode);
                        worksheet.SetNumber(5, 16, prof.Fy / 1000000);//Fy
                        worksheet.SetNumber(6, 16, prof.E / 1000000);//E
                        // Fire mode defaults to 0 and is overwritten only inside the fire block
                        // below.
                        worksheet.SetNumber(8, 16, 0);         
                        
                        //zde skipnout model.EtaX - at se neupdatuje Mfite spreadsheet
                        if (model.FireResistanceData != null && model.FireResistanceData.FireResistanceType != FireResistanceType.None)
                        {
                            // For a structure, the fire normal force replaces the girder force at
                            // (9, 11) and the beam cell is zeroed; e.g. 12000 is written as 12.
                            if (model.SelectedModule == DataModel.MezzanineFloorModule.FLOOR_STRUCTURE)
                            {
                                switch (model.FireResistanceData.FireResistanceType)
                                {
                                    case FireResistanceType.None:
                                        //8,16 also none
                                        break;
                                    case FireResistanceType.TemperatureIndep:
                                        worksheet.SetNumber(8, 16, 1);
                                        worksheet.SetNumber(9, 5, 0);
                                        worksheet.SetNumber(9, 11, model.FireResistanceData.NormalForce / 1000);
                                        break;
                                    case FireResistanceType.TemperatureDep:
                                        worksheet.SetNumber(8, 16, 2);
                                        worksheet.SetNumber(9, 5, 0);
                                        worksheet.SetNumber(9, 11, model.FireResistanceData.NormalForce / 1000);
                                        break;
                                }
                            }
                            else
                            {
                                // For a floor beam, the fire normal force replaces the value
                                // written to (9, 5) earlier.
                                switch (model.FireResistanceData.FireResistanceType)
                                {
                                    case FireResistanceType.None:
                                        //8,16 also none
                                        break;
                                    case FireResistanceType.TemperatureIndep:
                                        worksheet.SetNumber(8, 16, 1);
                                        worksheet.SetNumber(9, 5, model.FireResistanceData.NormalForce / 1000);
                                        break;
                                    case FireResistanceType.TemperatureDep:
                                        worksheet.SetNumber(8, 16, 2);
                                        worksheet.SetNumber(9, 5, model.FireResistanceData.NormalForce / 1000);
                                        break;
                                }
                            }
                        }

                        // Struts are zeroed only for a fully restrained floor beam; every
                        // structure export and a partially restrained floor beam write
                        // NumberOfStruts.
                        if (model.SelectedModule == DataModel.MezzanineFloorModule.FLOOR_BEAM && model.BeamStabRest == StabilityRestriction.Full)
                        {
                            worksheet.SetNumber(9, 16, 0);
                        }
                        else
                        {
                            worksheet.SetNumber(9, 16, model.NumberOfStruts);
                        }

                        worksheet.SetNumber(10, 16, (int)model.LoadingArea);

                        #region Combinations filling
                        //combinations params
                        var results = Controller.GetCriticalCombinations(model);
                        Pelvilor.CalcController.Checks.InputParams inputParams = Controller.GetInputParams(model, results);
                        var loadings = MezzanineFloorsData.CalculateSelfWeightAndPermanentLoad(model, false);

                        FillCombinationsToExcel(model, worksheetCombinations, results, inputParams, loadings);
                        #endregion

                        #region ZalveVan: Load Forces in Excel
                        // The load-force block is cleared before writing, even when load forces
                        // are disabled, so rows from an earlier export do not remain.
                        worksheetBeams.ClearContent(25, 28, 32, 32);
                        if (model.LoadForcesEnabled)
                        {
                            worksheet.SetNumber(24, pocXls, 1);
                            // Grouping by Index gives one spreadsheet row per distinct index, in
                            // the order each index first appears in LoadForces.
                            var lfs = model.LoadForces.GroupBy(c => c.Index);
                            List<LoadForceViewModel> lfViewModels = new List<LoadForceViewModel>();
                            foreach (var lf in lfs)
                            {
                                LoadForceViewModel vm = new LoadForceViewModel();
                                // Groups from GroupBy are never empty, so FirstOrDefault returns
                                // an item; distance, index and local effect are taken from that
                                // first item.
                                vm.DistanceToPrevious = lf.FirstOrDefault().DistanceToPrevious;
                                vm.Index = lf.FirstOrDefault().Index;
                                vm.LocalEffect = lf.FirstOrDefault().LocalEffect;
                                foreach (var item in lf)
                                {
                                    // PDL and AL take Value, while the other cases take Value2. If
                                    // a group has two items of one case, the later item overwrites
                                    // the earlier value.
                                    switch (item.TypeOfLoadCase01)
                                    {
                                        case TypeOfUILoadCase.PDL: //from here are vars switched !
                                            vm.ValuePDL = item.Value;
                                            break;
                                        case TypeOfUILoadCase.AL:
                                            vm.ValuePAL = item.Value;
                                            break;
                                        case TypeOfUILoadCase.PIL:
                                            vm.ValuePIL = item.Value2;
                                            break;
                                        case TypeOfUILoadCase.PSN:
                                            vm.ValuePSN = item.Value2;
                                            break;
                                        case TypeOfUILoadCase.PWP:
                                            vm.ValuePWP = item.Value2;
                                            break;
                                        case TypeOfUILoadCase.PWU:
                                            vm.ValuePWU = item.Value2;
                                            break;
                                        case TypeOfUILoadCase.PLL:
                                            vm.ValuePLL = item.Value2;
                                            break;
                                    }
                                }
                                lfViewModels.Add(vm);
                            }

                            // Row 25 + i holds the i-th group, e.g. the third group goes to row
                            // 27. Only distance, PDL, PAL, PIL and local effect reach the sheet.
                            for (int i = 0; i < lfViewModels.Count; i++)
                            {
                                LoadForceViewModel vm = lfViewModels[i];
                                // Distance is multiplied by 1000 and forces are divided by 1000.
                                // Column 31 is 1 for a left local effect and 0 for any other
                                // position.
                                worksheetBeams.SetNumber(25 + i, 28, vm.DistanceToPrevious * 1000);
                                worksheetBeams.SetNumber(25 + i, 29, vm.ValuePDL / 1000);
                                worksheetBeams.SetNumber(25 + i, 32, vm.ValuePAL / 1000);
                                worksheetBeams.SetNumber(25 + i, 30, vm.ValuePIL / 1000);
                                if (vm.LocalEffect == LocalEffectPosition.Left)
                                    worksheetBeams.SetNumber(25 + i, 31, 1);
                                else
                                    worksheetBeams.SetNumber(25 + i, 31, 0);
                            }
                        }
                        else
                        {
                            worksheet.SetNumber(24, pocXls, 0);
                        }
                        #endregion

                        // Clears the profile result area before either module writes new rows.
                        worksheetBeams.ClearContent(8, 21, 22, 45);
                        ProfileResult profileResult = null;

                        // (9, 17) marks the layout: 0 for a floor beam here, 1 for a structure
                        // below.
                        if (model.SelectedModule == DataModel.MezzanineFloorModule.FLOOR_BEAM) //profileresults are already defined
                        {
                            worksheetBeams.SetNumber(8, 23, model.FloorBeamCentres);
                            worksheetBeams.SetNumber(8, 24, model.FloorBeamLength);
                            worksheetBeams.SetNumber(9, 17, 0);
                            
                            // Results is cast directly, so a non-matching type throws and is
                            // reported by the outer catch; the row the user selected picks the
                            // exported profile.
                            int selectedIndex = ((FloorBeamResults)this.Results).SelectedResultIndex;
                            profileResult = ((FloorBeamResults)this.Results).ProfileResults[selectedIndex].ProfileResult;
                            if (profileResult != null)
                            {
                                FireProfileResultsOut pRequest = new FireProfileResultsOut()
                                {
                                    Length = model.FloorBeamLength,
                                    LoadWidth = profileResult.LoadWidth,
                                    Name = profileResult.Name,
                                    ProfileResult = profileResult
                                };

                                // A floor beam has a single profile result, so it always goes to
                                // index 0.
                                ExportProfileResults(model, worksheetBeams, pRequest, 0); // FB = GB = 0
                            }
                            else
                                worksheet.SetText(27, 7, "Nenašel jsem žádné výsledky. Je příklad spočítaný?");
                        }
                        else if (model.SelectedModule == DataModel.MezzanineFloorModule.FLOOR_STRUCTURE)
                        {
                            worksheetBeams.SetNumber(9, 17, 1); 

                            List<FireProfileResultsOut> FBprofileResults = new List<FireProfileResultsOut>();
                            // Beams A come first, then beams B, each paired with its own side's
                            // length. Indices run on across both, so with three A beams the first
                            // B beam is exported at index 3.
                            if (this.Results is FloorStructureResults floorStructureResults)
                            {
                                for (int i = 0; i < floorStructureResults.BeamsA.Count; i++)
                                {
                                    profileResult = GetProfileResults(floorStructureResults.BeamsA[i]);
                                    AddFireProfileResultsOut(FBprofileResults, profileResult, FloorBeamLengthA);
                                }
                                for (int i = 0; i < floorStructureResults.BeamsB.Count; i++)
                                {
                                    profileResult = GetProfileResults(floorStructureResults.BeamsB[i]);
                                    AddFireProfileResultsOut(FBprofileResults, profileResult, FloorBeamLengthB);
                                }

                                for (int i = 0; i < FBprofileResults.Count; i++)
                                {
                                    ExportProfileResults(model, worksheetBeams, FBprofileResults[i], i);
                                }
                            }

                            // Unlike the pattern match above, this cast throws if Results is not
                            // FloorStructureResults.
                            GirderResults girderBeamsResults = GetProfileResults(((FloorStructureResults)this.Results).Girders);

                            // profileResult still holds the value from the last beam handled in
                            // the loops above, and the girder export depends on that value.
                            if (profileResult != null)
                            {
                                // The beam sheet is passed for both of the first two sheet
                                // parameters, and the fire sheet is passed last.
                                ExportProfileResultsGirder(model, worksheetBeams, worksheetBeams, worksheetFire, girderBeamsResults);
                            }
                        }

                        // Overwrites the template path, so the next export starts from this filled
                        // file.
                        destWorkbook.SaveAs(destFile);
                    }
                    // UseShellExecute lets the operating system open the file with the application
                    // associated with its type; without it, a spreadsheet file cannot be started
                    // as a process.
                    Process.Start(new ProcessStartInfo()
                    {
                        FileName = destFile,
                        UseShellExecute = true
                    });
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is shown. If the failure happens before SaveAs, the
                // file on disk is unchanged and nothing is opened.
                Pelvilor.Common.MessageBox.Show(ex.Message, "Export to XLS failed");
            }
        }

        #endregion

    }
}
