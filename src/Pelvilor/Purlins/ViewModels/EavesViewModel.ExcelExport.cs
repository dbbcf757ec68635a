/*
 * Fills a fixed Excel workbook with an eaves purlin calculation and opens it, and exposes some of
 * the model's settings as bindable properties. The properties pass reads and writes straight to
 * the model and raise change notifications. ExportCalculationToExcel opens the workbook at the
 * path in the settings and writes input data into fixed cells of the "Work" sheet, with loads
 * going to "Hidden" through WriteEavesLoads. It then clears the result cells and fills them from
 * the inner-bay result of the design view model. Finally it saves the file in place and starts it,
 * and any exception is shown in a message box.
 */
using System;
using System.Windows;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Results;
using Pelvilor.Common;
using Pelvilor.Common.Tabs;

namespace Pelvilor.Purlins.ViewModels
{
    public partial class EavesViewModel : ModuleViewModel<EavesData>, System.ComponentModel.INotifyDataErrorInfo, ITabEventHandler
    {
        /// <summary>
        /// Wall cladding type held by the model; the export uses it both for the cladding code in
        /// column 18 and to choose between the lining and cladding weight rows.
        /// </summary>
        public WallCladdingType CladdingType
        {
            get
            {
                return this.model.CladdingType;
            }
            set
            {
                // The setter stores the value in the model first and only then raises the change
                // notification, so anything reacting to the notification sees the new model value.
                model.CladdingType = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Cladding weight, exported at row 24 only when the cladding type is not Panels.
        /// </summary>
        public double CladdingWeight
        {
            get
            {
                return this.model.CladdingWeight;
            }
            set
            {
                model.CladdingWeight = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Eaves lining weight, exported at row 24 instead of the cladding weight when the cladding
        /// type is Panels.
        /// </summary>
        public double EavesLiningWeight
        {
            get
            {
                return this.model.EavesLiningWeight;
            }
            set
            {
                model.EavesLiningWeight = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Gutter flag; when it is true the export also writes the gutter width, height and self
        /// weight.
        /// </summary>
        public bool IsGutter
        {
            get
            {
                return this.model.IsGutter;
            }
            set
            {
                model.IsGutter = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Purlin stability restriction; the export maps it to a numeric code and, for the two
        /// panel kinds, writes the matching sandwich panel data.
        /// </summary>
        public StabilityRestriction PurlinStability
        {
            get
            {
                return this.model.PurlinStability;
            }
            set
            {
                model.PurlinStability = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Check results stored on the model, read and written unchanged.
        /// </summary>
        public ICheckResults Results
        {
            get
            {
                return this.model.Results;
            }
            set
            {
                model.Results = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Writes to the template workbook itself rather than to a copy, so values from an earlier
        /// export stay in any cell that this run neither writes nor clears.
        /// </summary>
        private void ExportCalculationToExcel()
        {
            try
            {
                // When no file exists at the configured path nothing is written and no message is
                // shown.
                if (System.IO.File.Exists(AppSettings.SameSpanExcelTestFile))
                {
                    string targetPath = AppSettings.SameSpanExcelTestFile;
                    EavesData data = this.GetModel();
                    Syncfusion.XlsIO.ExcelEngine excelEngine = new Syncfusion.XlsIO.ExcelEngine();
                    // All later SetValue, SetNumber and SetText calls take a 1-based row first and
                    // a column second, so (30, 17) is cell Q30.
                    Syncfusion.XlsIO.IWorkbook workbook = excelEngine.Excel.Workbooks.Open(targetPath, Syncfusion.XlsIO.ExcelOpenType.Automatic, Syncfusion.XlsIO.ExcelParseOptions.ParseAll);
                    // Both sheets are looked up by name, and every cell address below assumes the
                    // layout of this workbook.
                    Syncfusion.XlsIO.IWorksheet sheet = workbook.Worksheets["Work"];
                    Syncfusion.XlsIO.IWorksheet hiddenSheet = workbook.Worksheets["Hidden"];

                    // Cell E5 gets the running assembly version with a "ver_" prefix.
                    sheet.SetValue(5, 5, $"ver_{System.Reflection.Assembly.GetExecutingAssembly().GetName().Version}");
                    // The time and date separators are quoted literals, so the current culture
                    // cannot change them; the next cell holds the long date with day and month
                    // names and a literal suffix.
                    sheet.SetValue(5, 6, DateTime.Now.ToString("HH':'mm':'ss dd'/'MM'/'yyyy"));
                    sheet.SetValue(5, 7, DateTime.Now.ToString("dddd dd MMMM yyyy 'г.'"));

                    // conv is applied only to surface loads; lengths, counts, deflection limits
                    // and flags are written without it.
                    Func<double, double> conv = Pelvilor.Common.UnitConverters.SurfaceLoadConverter.ConvertFromSi4;
                    sheet.SetNumber(8, 5, data.Centres);
                    sheet.SetNumber(9, 5, data.BeamLength);
                    sheet.SetNumber(10, 5, data.VerticalDeflectionLimit);
                    sheet.SetNumber(12, 5, 0.0);
                    sheet.SetNumber(13, 5, conv(data.RoofLoad.DeadLoad));
                    sheet.SetNumber(14, 5, conv(data.RoofLoad.SupplementaryLoad));
                    if (data.SnowData.Altitude >= 1000.0)
                    {
                        sheet.SetNumber(17, 5, conv(data.RoofLoad.SnowLoad));
                    }
                    else
                    {
                        sheet.SetNumber(16, 5, conv(data.RoofLoad.SnowLoad));
                    }
                    sheet.SetNumber(16, 5, conv(data.RoofLoad.SnowLoad));
                    sheet.SetNumber(17, 5, conv(data.RoofLoad.WindPressure));
                    sheet.SetNumber(18, 5, conv(data.RoofLoad.WindUplift));
                    sheet.SetNumber(19, 5, conv(data.RoofLoad.ImposedLoad));

                    // Column 10 (J) holds settings codes: J8 is the country code as a number and
                    // J9 the stability code.
                    sheet.SetNumber(7, 10, 1.0);
                    sheet.SetNumber(8, 10, Convert.ToDouble(data.CountryCode));
                    // Stability codes: FixedUnitedGirth gives 2, UnitedRestraining 1, and both
                    // panel kinds 3; any other value leaves J9 as the file already had it.
                    switch (data.PurlinStability)
                    {
                        case StabilityRestriction.FixedUnitedGirth:
                            sheet.SetNumber(9, 10, 2.0);
                            break;
                        case StabilityRestriction.UnitedRestraining:
                            sheet.SetNumber(9, 10, 1.0);
                            break;
                        case StabilityRestriction.PanelsPUR_PIR:
                        case StabilityRestriction.PanelsMW:
                            sheet.SetNumber(9, 10, 3.0);
                            break;
                    }
                    sheet.SetNumber(11, 10, 1.0);
                    sheet.SetNumber(12, 10, data.VerticalDeflectionLimit2);
                    // Material properties come from the country code; yield strength and modulus
                    // are both divided by 1,000,000 before writing.
                    ProfilesE material = ProfilesE.GetInstance(data.CountryCode);
                    sheet.SetNumber(15, 10, material.Fy / 1000000.0);
                    sheet.SetNumber(16, 10, material.E / 1000000.0);
                    if (data.IsExtendedInput)
                    {
                        sheet.SetNumber(19, 10, 1.0);
                    }
                    else
                    {
                        sheet.SetNumber(19, 10, 0.0);
                    }
                    sheet.SetNumber(20, 10, 1.0); // номер цвета
                    // Each setting is written as 1 or 0; comparing with true gives 0 whenever the
                    // flag is not set.
                    sheet.SetNumber(15, 29, (data.CalculationSettings.Distorsion == true) ? 1 : 0);
                    sheet.SetNumber(17, 29, (data.CalculationSettings.SimpleButtBeam == true) ? 1 : 0);
                    sheet.SetNumber(19, 29, (data.CalculationSettings.StiffForDefl.HasFlag(StiffnessesType.EffectProposed)) == true ? 1 : 0);
                    // The three checked conditions are tested separately, so C1 and C3 set without
                    // C2 give 1, 0, 1 in Z33 to Z35.
                    sheet.SetNumber(33, 26, (data.CalculationSettings.CheckedConditions.HasFlag(CheckedCond.C1)) == true ? 1 : 0);
                    sheet.SetNumber(34, 26, (data.CalculationSettings.CheckedConditions.HasFlag(CheckedCond.C2)) == true ? 1 : 0);
                    sheet.SetNumber(35, 26, (data.CalculationSettings.CheckedConditions.HasFlag(CheckedCond.C3)) == true ? 1 : 0);
                    // These defaults stay unless the fire block below runs with type
                    // IntermediateSupports or FFSupport; then J22 becomes 1 or 2 and J23 the
                    // normal force divided by 1000.
                    sheet.SetNumber(22, 10, 3); // макс расстояние между связями
                    sheet.SetNumber(23, 10, 0); // проверять расчет на огнестойкость
                    // The fire block runs only when fire data exists and its type is not None.
                    if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
                    {
                        // Cell X25 gets 0 for the air method and 1 for water; other methods leave
                        // it untouched.
                        switch (data.FireResistanceData.FireResistanceMethod)
                        {
                            case FireResistanceMethod.air:
                                sheet.SetNumber(25, 24, 0);
                                break;
                            case FireResistanceMethod.water:
                                sheet.SetNumber(25, 24, 1);
                                break;
                        }

                        switch (data.FireResistanceData.FireResistanceType)
                        {
                            case FireResistanceType.IntermediateSupports:
                                sheet.SetNumber(22, 10, 1);
                                sheet.SetNumber(23, 10, data.FireResistanceData.NormalForce / 1000.0);
                                break;
                            case FireResistanceType.FFSupport:
                                sheet.SetNumber(22, 10, 2);
                                sheet.SetNumber(23, 10, data.FireResistanceData.NormalForce / 1000.0);
                                break;
                        }                   
                    }

                    // Gutter width, height and self weight are written only when there is a
                    // gutter; otherwise only the flag in X17 is set to 0.
                    if (data.IsGutter)
                    {
                        sheet.SetNumber(17, 24, 1); //Госы воронка Есть или нет
                        sheet.SetNumber(18, 24, data.GutterWidth);
                        sheet.SetNumber(19, 24, data.GutterHeight);
                        sheet.SetNumber(20, 24, data.GutterSelfWeight / 1000.0);
                    }
                    else
                    {
                        sheet.SetNumber(17, 24, 0);
                    }

                    // Cladding code in R22: Girt 0, Sheeting 1, Panels 2.
                    switch (data.CladdingType)
                    {
                        case WallCladdingType.Girt:
                            sheet.SetNumber(22, 18, 0.0); //вид обшивки стен
                            break;
                        case WallCladdingType.Sheeting:
                            sheet.SetNumber(22, 18, 1.0);
                            break;
                        case WallCladdingType.Panels:
                            sheet.SetNumber(22, 18, 2.0);
                            break;
                    }
                    if (data.IsSnowDrifts)
                    {
                        sheet.SetNumber(7, 29, 1.0); /*вкл или нет снег*/
                    }
                    else
                    {
                        sheet.SetNumber(7, 29, 0.0);
                    }
                    // Loads for the hidden sheet are written before the result cells on "Work" are
                    // cleared.
                    WriteEavesLoads(data, hiddenSheet);
                    sheet.SetNumber(21, 5, data.DistanceToSideRails);
                    sheet.SetNumber(22, 5, conv(data.WindPressure));
                    sheet.SetNumber(23, 5, conv(data.WindUplift));
                    // Panels take the eaves lining weight and height for rows 24 and 25; every
                    // other cladding type takes the cladding weight and wall loading height.
                    if (data.CladdingType == WallCladdingType.Panels)
                    {
                        sheet.SetNumber(24, 5, conv(data.EavesLiningWeight));
                        sheet.SetNumber(25, 5, data.EavesLiningHeight);
                    }
                    else
                    {
                        sheet.SetNumber(24, 5, conv(data.CladdingWeight));
                        sheet.SetNumber(25, 5, data.WallLoadingHeight);
                    }


                    // Drift cells are written only when drift data exists; without it the
                    // accidental snow cases in columns 32 and 35 are not touched.
                    if (data.SnowDrifts != null) //✔ на расчет влияют
                    {
                        sheet.SetNumber(8, 29, data.SnowDrifts.Value / 1000.0); //высота локальных снеговых мешков*/
                        sheet.SetNumber(9, 29, data.SnowDrifts.Length); //расчетная ширина снеговых мешков
                        // The first accidental case is switched on in AF7 only when all three of
                        // its flags are true; any false flag writes 0 and leaves rows 8 to 10 of
                        // that column unwritten.
                        if (data.IsSnowLoadAcc1)
                        {
                            if (data.IsSnowDriftsAcc1)
                            {
                                if (data.SnowData.IsSnowLoadAcc1)
                                {
                                    sheet.SetNumber(7, 32, 1.0);
                                    sheet.SetNumber(8, 32, data.SnowDriftsAcc1.Value / 1000.0);
                                    sheet.SetNumber(9, 32, data.SnowDriftsAcc1.Length);
                                    sheet.SetNumber(10, 32, data.SnowLoadAcc1 / 1000.0);
                                }
                                else
                                {
                                    sheet.SetNumber(7, 32, 0.0);
                                }
                            }
                            else
                            {
                                sheet.SetNumber(7, 32, 0.0);
                            }
                        }
                        else
                        {
                            sheet.SetNumber(7, 32, 0.0);
                        }
                        // The second accidental case follows the same three-flag rule in column 35
                        // (AI).
                        if (data.IsSnowLoadAcc2)
                        {
                            if (data.IsSnowDriftsAcc2)
                            {
                                if (data.SnowData.IsSnowLoadAcc2)
                                {
                                    sheet.SetNumber(7, 35, 1.0);
                                    sheet.SetNumber(8, 35, data.SnowDriftsAcc2.Value / 1000.0);
                                    sheet.SetNumber(9, 35, data.SnowDriftsAcc2.Length);
                                    sheet.SetNumber(10, 35, data.SnowLoadAcc2 / 1000.0);
                                }
                                else
                                {
                                    sheet.SetNumber(7, 35, 0.0);
                                }
                            }
                            else
                            {
                                sheet.SetNumber(7, 35, 0.0);
                            }
                        }
                        else
                        {
                            sheet.SetNumber(7, 35, 0.0);
                        }
                    }
                    // Clearing these ranges before the results are written keeps numbers from an
                    // earlier export out of the sheet when this run writes no results. The ranges
                    // line up with the writes below: C30:E30 is row 30, columns 3 to 5; Q30:W30 is
                    // columns 17 to 23; H42:O42 is columns 8 to 15.
                    sheet.Range["C30:E30"].Clear(Syncfusion.XlsIO.ExcelClearOptions.ClearContents);/*Очищаем запись о коэффициентах линейности*/
                    sheet.Range["H30:N30"].Clear(Syncfusion.XlsIO.ExcelClearOptions.ClearContents);/*Очищаем запись о коэффициентах линейности*/
                    sheet.Range["H35:N35"].Clear(Syncfusion.XlsIO.ExcelClearOptions.ClearContents);
                    sheet.Range["Q30:W30"].Clear(Syncfusion.XlsIO.ExcelClearOptions.ClearContents);/*Очищаем запись о коэффициентах линейности*/
                    sheet.Range["Q35:W35"].Clear(Syncfusion.XlsIO.ExcelClearOptions.ClearContents);
                    sheet.Range["H42:O42"].Clear(Syncfusion.XlsIO.ExcelClearOptions.ClearContents);
                    sheet.Range["Q42:T42"].Clear(Syncfusion.XlsIO.ExcelClearOptions.ClearContents);
                    sheet.Range["H47:O47"].Clear(Syncfusion.XlsIO.ExcelClearOptions.ClearContents);
                    sheet.Range["Q47:T47"].Clear(Syncfusion.XlsIO.ExcelClearOptions.ClearContents);
                    // J10 and J14 hold the strut count and the profile name, which are written
                    // again only when a result is found.
                    sheet.Range["J10"].Clear(Syncfusion.XlsIO.ExcelClearOptions.ClearContents);
                    sheet.Range["J14"].Clear(Syncfusion.XlsIO.ExcelClearOptions.ClearContents);

                    // The results must be same-span results, and the design view model must give a
                    // ProfileResult for the inner bay; if either is missing, G27 gets the
                    // incompatibility text and no result cells are filled.
                    ISelectedResultsProvider designView = this.GetDesignViewModel();
                    ISameSpanResults results = this.GetResults() as ISameSpanResults;
                    if (results != null)
                    {
                        var purlinCheckResult = designView?.GetBayResult(BayType.Inner) as ProfileResult;
                        if (purlinCheckResult != null)
                        {
                            sheet.SetNumber(10, 10, Convert.ToDouble(purlinCheckResult.StrutsCount));
                            sheet.SetText(14, 10, purlinCheckResult.Profile);

                            // Only the first entry of LoadingResults is used, so this line expects
                            // the list to have at least one entry.
                            sheet.SetNumber(30, 3, conv(results.LoadingResults[0].Sls));
                            sheet.SetNumber(30, 4, conv(results.LoadingResults[0].UlsDownload));
                            sheet.SetNumber(30, 5, conv(results.LoadingResults[0].UlsUplift));
                            sheet.SetNumber(30, 17, purlinCheckResult.C1D);
                            sheet.SetNumber(30, 18, purlinCheckResult.C2D);
                            sheet.SetNumber(30, 19, purlinCheckResult.C3D);
                            sheet.SetNumber(30, 20, purlinCheckResult.C4D);
                            // The deflection is multiplied by 1000, and its ratio to the limit is
                            // taken as an absolute value. For example, a deflection of -0.012
                            // against a limit of 0.024 gives -12 and 0.5.
                            sheet.SetNumber(30, 21, purlinCheckResult.DeflectionD * 1000.0);
                            sheet.SetNumber(30, 22, Math.Abs(purlinCheckResult.DeflectionD / purlinCheckResult.LimitDeflectionD));
                            if (purlinCheckResult.SandwichPanel != null)
                            {
                                sheet.SetNumber(30, 23, purlinCheckResult.SandwichPanel.K);
                            }
                            else
                            {
                                sheet.SetText(30, 23, "Заглушка К");
                            }
                            // Clears the incompatibility message in G27 that an earlier export may
                            // have left behind.
                            sheet.SetValue(27, 7, String.Empty);

                            sheet.SetNumber(35, 17, purlinCheckResult.C1U);
                            sheet.SetNumber(35, 18, purlinCheckResult.C2U);
                            sheet.SetNumber(35, 19, purlinCheckResult.C3U);
                            sheet.SetNumber(35, 20, purlinCheckResult.C4U);
                            // Uplift takes the smaller of the two deflections and the larger of
                            // the two ratios. For example, DeflectionU -0.010 with limit -0.020
                            // and Deflection2 0.006 with limit 0.020 give -10 and max(0.5, 0.3) =
                            // 0.5.
                            sheet.SetNumber(35, 21, Math.Min(purlinCheckResult.DeflectionU * 1000.0, purlinCheckResult.Deflection2 * 1000.0));
                            sheet.SetNumber(35, 22, Math.Max(Math.Abs(purlinCheckResult.DeflectionU / purlinCheckResult.LimitDeflectionU),
                                                                        Math.Abs(purlinCheckResult.Deflection2 / purlinCheckResult.LimitDeflection2)));


                            // The air method writes five checks into columns H to L. Any other
                            // method writes four checks into columns Q to T.
                            if (purlinCheckResult.FireResistance != null)
                            {
                                // по этим значениям кол-во ф-ций -> 1 с критерием, разница между таблицей UX и таблицей VBA в 2 кол-вом ф-ций
                                if (data.FireResistanceData.FireResistanceMethod == FireResistanceMethod.air)
                                {
                                    sheet.SetNumber(42, 8, purlinCheckResult.FireResistance.ProfileResult.C1D);
                                    sheet.SetNumber(42, 9, purlinCheckResult.FireResistance.ProfileResult.C2D);
                                    sheet.SetNumber(42, 10, purlinCheckResult.FireResistance.ProfileResult.C3D);
                                    sheet.SetNumber(42, 11, purlinCheckResult.FireResistance.ProfileResult.C4D);
                                    sheet.SetNumber(42, 12, purlinCheckResult.FireResistance.ProfileResult.C5D);
                                    sheet.SetNumber(47, 8, purlinCheckResult.FireResistance.ProfileResult.C1U);
                                    sheet.SetNumber(47, 9, purlinCheckResult.FireResistance.ProfileResult.C2U);
                                    sheet.SetNumber(47, 10, purlinCheckResult.FireResistance.ProfileResult.C3U);
                                    sheet.SetNumber(47, 11, purlinCheckResult.FireResistance.ProfileResult.C4U);
                                    sheet.SetNumber(47, 12, purlinCheckResult.FireResistance.ProfileResult.C5U);
                                }
                                else
                                {
                                    sheet.SetNumber(42, 17, purlinCheckResult.FireResistance.ProfileResult.C1D);
                                    sheet.SetNumber(42, 18, purlinCheckResult.FireResistance.ProfileResult.C2D);
                                    sheet.SetNumber(42, 19, purlinCheckResult.FireResistance.ProfileResult.C3D);
                                    sheet.SetNumber(42, 20, purlinCheckResult.FireResistance.ProfileResult.C4D);
                                    sheet.SetNumber(47, 17, purlinCheckResult.FireResistance.ProfileResult.C1U);
                                    sheet.SetNumber(47, 18, purlinCheckResult.FireResistance.ProfileResult.C2U);
                                    sheet.SetNumber(47, 19, purlinCheckResult.FireResistance.ProfileResult.C3U);
                                    sheet.SetNumber(47, 20, purlinCheckResult.FireResistance.ProfileResult.C4U);
                                }
                                // The critical temperatures go in column 13, and the same θ_m
                                // value goes into both rows 42 and 47.
                                sheet.SetNumber(42, 13, purlinCheckResult.FireResistance.θ_critDownLoad);
                                sheet.SetNumber(47, 13, purlinCheckResult.FireResistance.θ_critUplift);
                                sheet.SetNumber(42, 14, purlinCheckResult.FireResistance.θ_m);
                                sheet.SetNumber(47, 14, purlinCheckResult.FireResistance.θ_m);
                                // The fire resistance times are divided by 60 before writing into
                                // column 15.
                                sheet.SetNumber(42, 15, purlinCheckResult.FireResistance.FR_timeDownLoad / 60.0);
                                sheet.SetNumber(47, 15, purlinCheckResult.FireResistance.FR_timeUplift / 60.0);
                            }
                        }
                        else
                        {
                            sheet.SetText(27, 7, "Расчет не показан из-за несовместимости.");
                        }
                    }
                    else
                    {
                        sheet.SetText(27, 7, "Расчет не показан из-за несовместимости.");
                    }

                    // Cell R8 tells the panel kinds apart, with 0 for PUR/PIR and 1 for MW; rows 9
                    // to 19 of column 18 share the same layout for both kinds.
                    if (data.PurlinStability == StabilityRestriction.PanelsPUR_PIR)
                    {

                        sheet.SetNumber(8, 18, 0.0);
                        // The two panel values are divided by 1,000,000, and the thicknesses,
                        // width, bolt diameter and distances below are multiplied by 1000.
                        sheet.SetNumber(9, 18, data.SandwichPanelDataPUR.Ecc/1000000);
                        sheet.SetNumber(10, 18, data.SandwichPanelDataPUR.Ect / 1000000); 
                        sheet.SetNumber(11, 18, data.SandwichPanelDataPUR.ThicknessOfPanel * 1000.0);
                        sheet.SetNumber(12, 18, data.SandwichPanelDataPUR.WidthOfpanel*1000.0);
                        sheet.SetNumber(13, 18, data.SandwichPanelDataPUR.ThicknessOfPlate * 1000);
                        sheet.SetNumber(14, 18, data.SandwichPanelDataPUR.TensileStrenghtOfInternalfaceSheet / 1000000);
                        sheet.SetNumber(15, 18, data.SandwichPanelDataPUR.DiameterOfBoltsd1 * 1000);
                        sheet.SetNumber(16, 18, Convert.ToDouble(data.SandwichPanelDataPUR.NumberOfBolts));
                        sheet.SetNumber(17, 18, data.SandwichPanelDataPUR.DistanceOfBoltsCk1 * 1000);
                        // The second bolt distance is written only for exactly four bolts; any
                        // other count writes 0.
                        sheet.SetNumber(18, 18, data.SandwichPanelDataPUR.NumberOfBolts == 4 ? data.SandwichPanelDataPUR.DistanceOfBoltsCk2 * 1000 : 0);
                        sheet.SetNumber(19, 18, (data.SandwichPanelDataPUR.WaveMore30 == true) ? 1 : 0);
                    }
                    if (data.PurlinStability == StabilityRestriction.PanelsMW)
                    {

                        sheet.SetNumber(8, 18, 1.0);
                        sheet.SetNumber(9, 18, data.SandwichPanelDataMW.Ecc/1000000);
                        sheet.SetNumber(10, 18, data.SandwichPanelDataMW.Ect/1000000);
                        sheet.SetNumber(11, 18, data.SandwichPanelDataMW.ThicknessOfPanel * 1000.0);
                        sheet.SetNumber(12, 18, data.SandwichPanelDataMW.WidthOfpanel*1000.0);
                        sheet.SetNumber(13, 18, data.SandwichPanelDataMW.ThicknessOfPlate * 1000);
                        sheet.SetNumber(14, 18, data.SandwichPanelDataMW.TensileStrenghtOfInternalfaceSheet / 1000000);
                        sheet.SetNumber(15, 18, data.SandwichPanelDataMW.DiameterOfBoltsd1 * 1000);
                        sheet.SetNumber(16, 18, Convert.ToDouble(data.SandwichPanelDataMW.NumberOfBolts));
                        sheet.SetNumber(17, 18, data.SandwichPanelDataMW.DistanceOfBoltsCk1 * 1000);
                        sheet.SetNumber(18, 18, data.SandwichPanelDataMW.NumberOfBolts == 4 ? data.SandwichPanelDataMW.DistanceOfBoltsCk2 * 1000 : 0);
                        sheet.SetNumber(19, 18, (data.SandwichPanelDataMW.WaveMore30 == true) ? 1 : 0);
                    }

                    // Saving overwrites the template at the configured path, and the workbook is
                    // closed before Process.Start opens that same file.
                    workbook.Save();
                    workbook.Close();
                    System.Diagnostics.Process.Start(targetPath);
                }
            }
            catch (Exception e)
            {
                // Any exception during the export is shown by its message only, and the file is
                // not opened.
                var result = Pelvilor.Common.MessageBox.Show(e.Message, "Ошибка выгрузки");
            }
        }
    }
}
