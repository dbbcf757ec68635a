/*
 * Writes one bay of the same-span purlin calculation into an Excel test workbook, then saves it
 * and opens it. The workbook path comes from application settings. The input model is written into
 * fixed cells of the input sheet. SameSpanController then derives the critical combinations, input
 * parameters and loadings, and FillCombinationSheet writes them to the output sheet. Old result
 * cells are cleared, and the current results, if any exist for the bay, are written back into the
 * input sheet before the sandwich panel data and the save. Any exception along the way is reported
 * in a message box instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using Prism.Ioc;
using Pelvilor.Common;
using Pelvilor.Common.Helpers;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Results;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Resources;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation;

namespace Pelvilor.Purlins.ViewModels
{
    public sealed partial class SameSpanViewModel : ModuleViewModel<SameSpanData>
    {
        /// <summary>
        /// Fills the test workbook for the given bay and returns nothing. The bay is written as a
        /// one-based number and also selects which stored result is reported, so the same model can
        /// produce different sheets for different bays.
        /// </summary>
        private void WriteSameSpanReport(BayType bay)
        {
            // Failures while opening, writing, saving or launching the workbook are all caught
            // below and shown to the user, so the caller never sees an exception from here.
            try
            {
                // If the configured test file does not exist, the method does nothing at all and
                // creates no new workbook.
                if (File.Exists(AppSettings.SameSpanExcelTestFile))
                {
                    string file = AppSettings.SameSpanExcelTestFile;
                    SameSpanData densityModel = GetModel();
                    ExcelEngine excelEngine = new ExcelEngine();
                    // Charts are not parsed on open. Both sheets are looked up by names from
                    // resources: worksheet takes inputs and results, while outputSheet is only
                    // handed to FillCombinationSheet.
                    IWorkbook workbook = excelEngine.Excel.Workbooks.Open(file, ExcelOpenType.Automatic, ExcelParseOptions.DoNotParseCharts);
                    IWorksheet worksheet = workbook.Worksheets[SpanFormResources.Input_SheetName]; // vstupni list
                    IWorksheet outputSheet = workbook.Worksheets[SpanFormResources.Output_SheetName];  // vystupni list
                    // SetValue and SetNumber take the row first, then the column, so row 5,
                    // columns 5 to 7, receive the assembly version, the date and the time, using
                    // formats from resources.
                    worksheet.SetValue(5, 5, string.Format("Data version {0}", Assembly.GetExecutingAssembly().GetName().Version));
                    worksheet.SetValue(5, 6, DateTime.Now.ToString(SpanFormResources.Test_date_format));
                    worksheet.SetValue(5, 7, DateTime.Now.ToString(SpanFormResources.Test_time_format));
                    // Surface loads are divided by the converter factor before writing; with a
                    // factor of 1000, a load of 1500 would be written as 1.5.
                    Func<double, double> convertLoad = load => load / UnitConverters.SurfaceLoadConverter.Factor;
                    worksheet.SetNumber(8, 5, densityModel.LoadWidth);
                    worksheet.SetNumber(9, 5, densityModel.BayLength);
                    worksheet.SetNumber(10, 5, densityModel.DeflectionLimit);
                    // The normal force is converted through ForceConverter only when IsNormalForce
                    // is set; otherwise the cell gets 0.
                    worksheet.SetNumber(12, 5, densityModel.IsNormalForce ? (double)UnitConverters.ForceConverter.Convert(densityModel.NormalForce, typeof(double), SpanFormResources.SFormulaFactors_Huge_Compression, null) : 0.0);
                    worksheet.SetNumber(13, 5, convertLoad(densityModel.DeadLoad));
                    worksheet.SetNumber(14, 5, convertLoad(densityModel.SupplementaryLoad));
                    worksheet.SetNumber(16, 5, convertLoad(densityModel.SnowLoad));
                    worksheet.SetNumber(17, 5, convertLoad(densityModel.WindPressure));
                    worksheet.SetNumber(18, 5, convertLoad(densityModel.WindUplift));
                    worksheet.SetNumber(19, 5, convertLoad(densityModel.ImposedLoad));
                    // The system enum is written as its integer value plus one, so the enum value
                    // 0 appears in the sheet as 1.
                    worksheet.SetNumber(7, 10, (int)densityModel.System + 1);
                    worksheet.SetNumber(8, 10, (double)densityModel.CountryCode);
                    // The stability codes are Uninvolved 2, ContinuousElement 1, and 3 for either
                    // sandwich panel; any other value leaves the cell as the template has it.
                    switch (densityModel.PurlinStability)
                    {
                        case StabilityRestriction.Uninvolved:
                            worksheet.SetNumber(9, 10, 2.0);
                            break;
                        case StabilityRestriction.ContinuousElement:
                            worksheet.SetNumber(9, 10, 1.0);
                            break;
                        case StabilityRestriction.LiteSandwichPanel:
                        case StabilityRestriction.HighSandwihPanel:
                            worksheet.SetNumber(9, 10, 3.0);
                            break;
                    }
                    if (densityModel.DoubleProfile)
                        worksheet.SetNumber(18, 10, 1.0);
                    else
                        worksheet.SetNumber(18, 10, 0.0);

                    // Here the bay is written one-based; when the results provider supplies
                    // GetBayResultIndex, this cell is overwritten further down.
                    worksheet.SetNumber(11, 10, (int)bay + 1);

                    worksheet.SetNumber(12, 10, densityModel.DeflectionLimit2);
                    // Fy and E come from the profile catalogue for the model's country and are
                    // divided by 1e6, so a stored 350000000 is written as 350.
                    ProfilesZ instance = ProfilesZ.GetInstance(densityModel.CountryCode);
                    worksheet.SetNumber(15, 10, instance.Fy / 1000000.0);
                    worksheet.SetNumber(16, 10, instance.E / 1000000.0);
                    // The cell is first reset to 0 and then set to 1 only for extended input, so a
                    // value left over in the template never survives.
                    worksheet.SetNumber(19, 10, 0.0);
                    if (densityModel.IsExtendedInput)
                        worksheet.SetNumber(19, 10, 1.0);

                    if (densityModel.System == TalvedexSystem.SelsalixPlus)
                    {
                        // Both elongation factors are written as their excess over 1, for example
                        // 1.25 becomes 0.25; these cells are filled only for SelsalixPlus.
                        double Num1 = (densityModel.CalculationSettings.SelsalixElongation.FirstInternalSupportLong - 1.0) * 1.0;
                        double Num2 = (densityModel.CalculationSettings.SelsalixElongation.FirstInternalSupport - 1.0) * 1.0;
                        // Num2, taken from FirstInternalSupport, goes to row 24, and Num1, taken
                        // from FirstInternalSupportLong, goes to row 25, which is the reverse of
                        // the order they are declared in.
                        worksheet.SetNumber(24, 18, Num2);
                        worksheet.SetNumber(25, 18, Num1);
                    }
                    worksheet.SetNumber(20, 10, 0.0);
                    worksheet.SetNumber(15, 29, densityModel.CalculationSettings.Distorsion ? 1.0 : 0.0);
                    worksheet.SetNumber(19, 29, densityModel.CalculationSettings.StiffForDefl.HasFlag(StiffnessesType.Deformation) ? 1.0 : 0.0);
                    // These three condition flags are written from the settings; cell (33,26) for
                    // C1 may be replaced later when the bay result has no struts.
                    worksheet.SetNumber(33, 26, densityModel.CalculationSettings.CheckedConditions.HasFlag(CheckedCond.C1) ? 1.0 : 0.0);
                    worksheet.SetNumber(34, 26, densityModel.CalculationSettings.CheckedConditions.HasFlag(CheckedCond.C2) ? 1.0 : 0.0);
                    worksheet.SetNumber(35, 26, densityModel.CalculationSettings.CheckedConditions.HasFlag(CheckedCond.C3) ? 1.0 : 0.0);
                    worksheet.SetNumber(17, 29, densityModel.CalculationSettings.SimpleButtBeam ? 1.0 : 0.0);
                    // The fire defaults, type code 3 and force 0, are written before the fire
                    // block so that they stay when there is no fire data or the fire type is 0.
                    worksheet.SetNumber(22, 10, 3.0);
                    worksheet.SetNumber(23, 10, 0.0);
                    if (densityModel.FireResistanceData != null)
                    {
                        // A fire type of 0 skips the whole block, including the method cell
                        // (25,24), which then keeps its template value.
                        if (densityModel.FireResistanceData.FireResistanceType != 0)
                        {
                            switch (densityModel.FireResistanceData.FireResistanceMethod)
                            {
                                case FireResistanceMethod.CriticalTemperature:
                                    worksheet.SetNumber(25, 24, 0.0);
                                    break;
                                case FireResistanceMethod.ResistanceDomain:
                                    worksheet.SetNumber(25, 24, 1.0);
                                    break;
                            }
                            // A constant normal force is coded 1 and a constant normal stress 2;
                            // both write NormalForce divided by 1000, so 25000 becomes 25.
                            switch (densityModel.FireResistanceData.FireResistanceType)
                            {
                                case FireResistanceType.WithConstantNormalForce:
                                    worksheet.SetNumber(22, 10, 1.0);
                                    worksheet.SetNumber(23, 10, densityModel.FireResistanceData.NormalForce / 1000.0);
                                    break;
                                case FireResistanceType.WithConstantNormalStress:
                                    worksheet.SetNumber(22, 10, 2.0);
                                    worksheet.SetNumber(23, 10, densityModel.FireResistanceData.NormalForce / 1000.0);
                                    break;
                            }
                        }
                    }
                    // The snow-slat flag is written only when SnowData exists; without it the
                    // template cell is left alone.
                    if (densityModel.SnowData != null)
                        worksheet.SetNumber(13, 24, densityModel.SnowData.IsSnowSlats ? 1.0 : 0.0);
                    // Any non-zero roof type is flattened to 1.
                    worksheet.SetNumber(11, 24, densityModel.RoofType != 0 ? 1.0 : 0.0);
                    // The roof angle is converted from radians to degrees, so 0.0873 rad is
                    // written as about 5.0.
                    worksheet.SetNumber(12, 24, densityModel.RoofAngle * 180.0 / Math.PI);
                    // The critical combinations are computed first because GetInputParams needs
                    // them. The loadings are requested with a null second argument, and all three
                    // values feed FillCombinationSheet for the output sheet.
                    IList<CombinationCritical> criticalCombinations = SameSpanController.GetCriticalCombinations(densityModel);
                    InputParams inputParams = SameSpanController.GetInputParams(densityModel, criticalCombinations);
                    IDictionary<TypeOfLoadCase, double> loadings = SameSpanController.GetLoadings(densityModel, null);
                    FillCombinationSheet(densityModel, outputSheet, criticalCombinations, inputParams, loadings);
                    // The result cells in row 30, columns 3 to 5 and 8 to 14, and in row 35,
                    // columns 8 to 14, are emptied, so a run without results does not leave
                    // numbers from an earlier run in them.
                    worksheet.Range[30, 3, 30, 5].Clear(ExcelClearOptions.ClearContent);
                    worksheet.Range[30, 8, 30, 14].Clear(ExcelClearOptions.ClearContent);
                    worksheet.Range[35, 8, 35, 14].Clear(ExcelClearOptions.ClearContent);
                    // Results are written only when Results implements both interfaces and
                    // GetBayResult returns a ProfileResult for this bay; otherwise cell (27,7)
                    // gets the NOT_EVALUATED text.
                    ISelectedResultsProvider provider = this.Results as ISelectedResultsProvider;
                    ISameSpanResults results = this.Results as ISameSpanResults;
                    if (results != null && provider?.GetBayResult(bay) is ProfileResult bayResult)
                    {
                        // GetBayResultIndex is a nullable delegate; when it is set, its value for
                        // argument 0 replaces the bay number written earlier in (11,10).
                        if (provider.GetBayResultIndex != null)
                        {
                            int Index = provider.GetBayResultIndex(0);
                            worksheet.SetNumber(11, 10, Index);
                        }
                        worksheet.SetNumber(10, 10, bayResult.StrutsCount);

                        // With C1 checked and zero struts, cell (33,26) is rewritten from the
                        // C1_0Struct flag instead of C1.
                        if (densityModel.CalculationSettings.CheckedConditions.HasFlag(CheckedCond.C1) && bayResult.StrutsCount == 0)
                            worksheet.SetNumber(33, 26, densityModel.CalculationSettings.CheckedConditions.HasFlag(CheckedCond.C1_0Struct) ? 1.0 : 0.0);
                        worksheet.SetText(14, 10, bayResult.Profile);
                        // Only the first entry of LoadingResults is reported, so that list must
                        // hold at least one element here.
                        worksheet.SetNumber(30, 3, convertLoad(results.LoadingResults[0].Sls));
                        worksheet.SetNumber(30, 4, convertLoad(results.LoadingResults[0].UlsDownload));
                        worksheet.SetNumber(30, 5, convertLoad(results.LoadingResults[0].UlsUplift));
                        worksheet.SetNumber(30, 8, bayResult.C1D);
                        worksheet.SetNumber(30, 9, bayResult.C2D);
                        worksheet.SetNumber(30, 10, bayResult.C3D);
                        worksheet.SetNumber(30, 11, bayResult.C4D);
                        worksheet.SetNumber(30, 12, bayResult.C5D);
                        // The deflection is multiplied by 1000, so 0.012 is written as 12. The
                        // next cell holds the absolute utilisation, so -0.012 against a limit of
                        // 0.02 gives 0.6.
                        worksheet.SetNumber(30, 13, bayResult.DeflectionD * 1000.0);
                        worksheet.SetNumber(30, 14, Math.Abs(bayResult.DeflectionD / bayResult.LimitDeflectionD));
                        // Cell (30,23) holds the panel's K when a sandwich panel result exists,
                        // and the resource text otherwise.
                        if (bayResult.SandwichPanel != null)
                            worksheet.SetNumber(30, 23, bayResult.SandwichPanel.K);
                        else
                            worksheet.SetText(30, 23, SpanFormResources.Test_VvRd_STAND);
                        worksheet.SetNumber(35, 8, bayResult.C1U);
                        worksheet.SetNumber(35, 9, bayResult.C2U);
                        worksheet.SetNumber(35, 10, bayResult.C3U);
                        worksheet.SetNumber(35, 11, bayResult.C4U);
                        worksheet.SetNumber(35, 12, bayResult.C5U);
                        // The uplift row combines the DeflectionU and Deflection2 cases through
                        // MathHelper.MaxAbs, both for the scaled deflection and for the ratio to
                        // each case's own limit; the ratio is then made non-negative.
                        worksheet.SetNumber(35, 13, MathHelper.MaxAbs(bayResult.DeflectionU * 1000.0, bayResult.Deflection2 * 1000.0));
                        worksheet.SetNumber(35, 14, Math.Abs(MathHelper.MaxAbs(bayResult.DeflectionU / bayResult.LimitDeflectionU, bayResult.Deflection2 / bayResult.LimitDeflection2)));

                        if (bayResult.FireResistance != null)
                        {
                            // The method choice is read from the input model, not from the result,
                            // so the critical-temperature method fills the fire block in columns 8 to 12 and
                            // every other method fills columns 17 to 22.
                            if (densityModel.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                            {
                                worksheet.SetNumber(42, 8, bayResult.FireResistance.ProfileResult.C1D);
                                worksheet.SetNumber(42, 9, bayResult.FireResistance.ProfileResult.C2D);
                                worksheet.SetNumber(42, 10, bayResult.FireResistance.ProfileResult.C3D);
                                worksheet.SetNumber(42, 11, bayResult.FireResistance.ProfileResult.C4D);
                                worksheet.SetNumber(42, 12, bayResult.FireResistance.ProfileResult.C5D);
                                worksheet.SetNumber(47, 8, bayResult.FireResistance.ProfileResult.C1U);
                                worksheet.SetNumber(47, 9, bayResult.FireResistance.ProfileResult.C2U);
                                worksheet.SetNumber(47, 10, bayResult.FireResistance.ProfileResult.C3U);
                                worksheet.SetNumber(47, 11, bayResult.FireResistance.ProfileResult.C4U);
                                worksheet.SetNumber(47, 12, bayResult.FireResistance.ProfileResult.C5U);
                            }
                            else
                            {
                                worksheet.SetNumber(42, 17, bayResult.FireResistance.ProfileResult.C1D);
                                worksheet.SetNumber(42, 18, bayResult.FireResistance.ProfileResult.C2D);
                                worksheet.SetNumber(42, 19, bayResult.FireResistance.ProfileResult.C3D);
                                worksheet.SetNumber(42, 20, bayResult.FireResistance.ProfileResult.C4D);
                                // Column 22 is written only for SelsalixPlus, so for other systems
                                // it keeps whatever the template holds.
                                if (densityModel.System == TalvedexSystem.SelsalixPlus)
                                    worksheet.SetNumber(42, 22, bayResult.FireResistance.ProfileResult.C5D);
                                worksheet.SetNumber(47, 17, bayResult.FireResistance.ProfileResult.C1U);
                                worksheet.SetNumber(47, 18, bayResult.FireResistance.ProfileResult.C2U);
                                worksheet.SetNumber(47, 19, bayResult.FireResistance.ProfileResult.C3U);
                                worksheet.SetNumber(47, 20, bayResult.FireResistance.ProfileResult.C4U);
                                if (densityModel.System == TalvedexSystem.SelsalixPlus)
                                    worksheet.SetNumber(47, 22, bayResult.FireResistance.ProfileResult.C5U);
                            }

                            // The critical temperatures, θ_m and the fire times are written for
                            // every method into columns 13 to 15. θ_m goes to both rows, and the
                            // times are divided by 60, so 1800 becomes 30.
                            worksheet.SetNumber(42, 13, bayResult.FireResistance.θ_critDownLoad);
                            worksheet.SetNumber(47, 13, bayResult.FireResistance.θ_critUplift);
                            worksheet.SetNumber(42, 14, bayResult.FireResistance.θ_m);
                            worksheet.SetNumber(47, 14, bayResult.FireResistance.θ_m);
                            worksheet.SetNumber(42, 15, bayResult.FireResistance.FR_timeDownLoad / 60.0);
                            worksheet.SetNumber(47, 15, bayResult.FireResistance.FR_timeUplift / 60.0);
                        }
                        // The connection stiffness cells are written last, and only when a bay
                        // result exists.
                        this.WriteConnectionStiffness(bayResult, densityModel, worksheet);

                    }
                    else
                        worksheet.SetText(27, 7, SpanFormResources.NOT_EVALUATED);
                    // PUR panel data fills column 18, rows 8 to 19, with the flag 0 in row 8. Ecc,
                    // Ect and the tensile strength are divided by 1e6, lengths are multiplied by
                    // 1000 (a thickness of 0.1 becomes 100), and Ck2 is written only for four
                    // bolts, otherwise 0.
                    if (densityModel.PurlinStability == StabilityRestriction.LiteSandwichPanel)
                    {

                        worksheet.SetNumber(8, 18, 0d);
                        worksheet.SetNumber(9, 18, densityModel.SandwichPanelDataPUR.Ecc / 1e6);
                        worksheet.SetNumber(10, 18, densityModel.SandwichPanelDataPUR.Ect / 1e6);
                        worksheet.SetNumber(11, 18, densityModel.SandwichPanelDataPUR.ThicknessOfPanel * 1000d);
                        worksheet.SetNumber(12, 18, densityModel.SandwichPanelDataPUR.WidthOfpanel * 1000d);
                        worksheet.SetNumber(13, 18, densityModel.SandwichPanelDataPUR.ThicknessOfPlate * 1000d);
                        worksheet.SetNumber(14, 18, densityModel.SandwichPanelDataPUR.TensileStrenghtOfInternalfaceSheet / 1e6);
                        worksheet.SetNumber(15, 18, densityModel.SandwichPanelDataPUR.DiameterOfBoltsd1 * 1000d);
                        worksheet.SetNumber(16, 18, densityModel.SandwichPanelDataPUR.NumberOfBolts);
                        worksheet.SetNumber(17, 18, densityModel.SandwichPanelDataPUR.DistanceOfBoltsCk1 * 1000d);
                        worksheet.SetNumber(18, 18, densityModel.SandwichPanelDataPUR.NumberOfBolts == 4 ? densityModel.SandwichPanelDataPUR.DistanceOfBoltsCk2 * 1000d : 0d);
                        worksheet.SetNumber(19, 18, densityModel.SandwichPanelDataPUR.WaveMore30 ? 1d : 0d);
                    }

                    // Mineral-wool panel data uses the same cells, with the flag 1 in row 8. Only
                    // one of the two blocks runs, because the stability has a single value.
                    if (densityModel.PurlinStability == StabilityRestriction.HighSandwihPanel)
                    {

                        worksheet.SetNumber(8, 18, 1d);
                        worksheet.SetNumber(9, 18, densityModel.SandwichPanelDataMW.Ecc / 1e6);
                        worksheet.SetNumber(10, 18, densityModel.SandwichPanelDataMW.Ect / 1e6);
                        worksheet.SetNumber(11, 18, densityModel.SandwichPanelDataMW.ThicknessOfPanel * 1000d);
                        worksheet.SetNumber(12, 18, densityModel.SandwichPanelDataMW.WidthOfpanel * 1000d);
                        worksheet.SetNumber(13, 18, densityModel.SandwichPanelDataMW.ThicknessOfPlate * 1000d);
                        worksheet.SetNumber(14, 18, densityModel.SandwichPanelDataMW.TensileStrenghtOfInternalfaceSheet / 1e6);
                        worksheet.SetNumber(15, 18, densityModel.SandwichPanelDataMW.DiameterOfBoltsd1 * 1000d);
                        worksheet.SetNumber(16, 18, densityModel.SandwichPanelDataMW.NumberOfBolts);
                        worksheet.SetNumber(17, 18, densityModel.SandwichPanelDataMW.DistanceOfBoltsCk1 * 1000d);
                        worksheet.SetNumber(18, 18, densityModel.SandwichPanelDataMW.NumberOfBolts == 4 ? densityModel.SandwichPanelDataMW.DistanceOfBoltsCk2 * 1000d : 0d);
                        worksheet.SetNumber(19, 18, densityModel.SandwichPanelDataMW.WaveMore30 ? 1d : 0d);
                    }
                    // The workbook is saved over the same file and closed before Process.Start
                    // hands the path to the system, so the opened copy already contains every
                    // value written above.
                    workbook.Save();
                    workbook.Close();
                    Process.Start(file);
                }
            }
            catch (Exception ex)
            {
                Pelvilor.Common.MessageBox.Show(ex.Message, SpanFormResources.ERROR);
            }
        }

    }
}
