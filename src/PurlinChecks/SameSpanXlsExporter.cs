/*
 * Writes finite-element results for purlin same-span and variable-span calculations into one
 * worksheet of an Excel workbook, and can blank those cells again. The workbook path comes from
 * the application settings, and the sheet is found by the name stored in text resource 5564. Each
 * export opens the workbook and loops over three spans. For each span it splits the critical
 * combinations into five groups, and each group gets its own column block. Per-row helpers match
 * each critical to a dangerous combination, fetch its results, and write the description, forces,
 * deflections and a 0/1 flag. Any exception is shown in a message box rather than thrown.
 */
using System;
using System.Linq;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Purlins;
using PurlinChecks;
using Syncfusion.XlsIO;
using System.IO;
using System.Windows;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common;
using CommonServiceLocator;
using System.Collections.Generic;
using GALVENO.Services.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;


namespace PurlinChecks
{
        /// <summary>
        /// Stateless. Every method opens the workbook itself, so calls share nothing but the file
        /// on disk. The per-span layout is fixed: span i starts at column 66 + i * 28, so spans 0,
        /// 1 and 2 start at columns 66, 94 and 122.
        /// </summary>
        internal static class SameSpanXlsExporter
    {
        
        /// <summary>
        /// Entry point for same-span results. It does nothing unless the calculation settings ask
        /// for an Excel export, then picks the layout by purlin system.
        /// </summary>
        internal static void ExportSameSpanToXls(Pelvilor.DataModel.Purlins.SameSpanData sameSpanData, GALVENO.Services.Common.IServiceInputParam inputParam, Pelvilor.CalcController.IFemResultsService femResultsService, IList<Pelvilor.CalcController.IDangerousCombinationUlsSls> dangerousCombinations, IList<CombinationCritical> combinationCriticals)
        {
            // This flag check is the only guard before the workbook on disk is opened and
            // overwritten.
            if (!sameSpanData.CalculationSettings.ExportIntoXLS)
            {
                return;
            }
            // Only PSR_OMEGA, Sleeved (written through the Sigma layout) and Xzb are exported
            // here. Any other system value falls through and writes nothing.
            switch (sameSpanData.System)
            {
                case TalvedexSystem.PSR_OMEGA:
                    ExportOmega(sameSpanData, inputParam, femResultsService, dangerousCombinations, combinationCriticals);
                    return;
                case TalvedexSystem.Sleeved:
                    ExportSigma(sameSpanData, inputParam, femResultsService, dangerousCombinations, combinationCriticals);
                    return;
                case TalvedexSystem.Xzb:
                    ExportXzb(sameSpanData, inputParam, femResultsService, dangerousCombinations, combinationCriticals);
                    return;
            }
        }
        
        /// <summary>
        /// Blanks the cells that an export for the given system fills. It has the same enable check
        /// as the exports, but the caller passes the flag in directly.
        /// </summary>
        internal static void ClearExportRanges(TalvedexSystem purlinSystem, bool exportEnabled)
        {
            if (!exportEnabled)
            {
                return;
            }
            // SpannerMF has a clear routine here but no case in ExportSameSpanToXls. Its rows
            // 88–106 are written by ExportVariableSpanRows. Systems not listed are ignored.
            switch (purlinSystem)
            {
                case TalvedexSystem.PSR_OMEGA:
                    ClearOmegaRanges();
                    return;
                case TalvedexSystem.Sleeved:
                    ClearSigmaRanges();
                    return;
                case TalvedexSystem.Xzb:
                    ClearXzbRanges();
                    return;
                case TalvedexSystem.SpannerMF:
                    ClearSpannerRanges();
                    return;
            }
        }
        
        /// <summary>
        /// Omega export. Results for each of the three spans go into separate 28-column blocks on
        /// the same sheet, and the workbook is saved once after all spans are written.
        /// </summary>
        private static void ExportOmega(SameSpanData sameSpanData, IServiceInputParam inputParam, Pelvilor.CalcController.IFemResultsService femResultsService, IList<Pelvilor.CalcController.IDangerousCombinationUlsSls> dangerousCombinations, IList<CombinationCritical> combinationCriticals)
        {
            try
            {
                // Without a service locator the settings cannot be read, so the method quietly
                // does nothing.
                if (ServiceLocator.IsLocationProviderSet)
                {
                    IApplicationSettings settings = ServiceLocator.Current.GetInstance<IApplicationSettings>();
                    // The export only ever writes into an existing workbook. A missing file means
                    // no export and no message.
                    if (File.Exists(settings.SameSpanExcelTestFile))
                    {
                        string fileName = settings.SameSpanExcelTestFile;
                        // ParseWorksheetsOnDemand lets Syncfusion load sheets lazily, so only the
                        // sheet that is used gets parsed.
                        IWorkbook workbook = new ExcelEngine().Excel.Workbooks.Open(fileName, ExcelOpenType.Automatic, ExcelParseOptions.ParseWorksheetsOnDemand);
                        // Sheets are matched by exact name against the localised text resource. If
                        // no sheet matches, the workbook is closed unsaved.
                        IWorksheet worksheet = workbook.Worksheets.OfType<IWorksheet>().FirstOrDefault((IWorksheet sheet) => sheet.Name == TextResources.GetText(5564));
                        if (worksheet == null)
                        {
                            workbook.Close();
                            return;
                        }
                        // i is the span index, passed to ExportOmegaRows as spanIndex. The bay
                        // index read from the FEM results is the same number.
                        for (int i = 0; i < 3; i++)
                        {
                            // First group: ULS criticals from the download (UDP) or uplift (WUPL) situations
                            // that use formula 6.10a or 6.10.2 with xi 0.85. The list is rebuilt
                            // on every span pass, but it does not depend on i.
                            List<CombinationCritical> criticals = (from critical in combinationCriticals
                                where critical.CombinationType == CombinationType.ULS && (critical.LoadSituation == LoadSituationType.UDP || critical.LoadSituation == LoadSituationType.WUPL) && (critical.CombinationFormula == CombinationFormula.FormulaOneULS || critical.CombinationFormula == CombinationFormula.FormulaTwoULS)
                                select critical).ToList();
                            // Group offsets within a span block are 0, 8, 11, 16 and 23, so the
                            // gaps leave 8, 3, 5 and 7 columns for the first four groups. For span
                            // 1, this group starts at column 66 + 28 = 94.
                            int startColumn = 66 + i * 28;
                            ExportOmegaRows(sameSpanData, inputParam, femResultsService, dangerousCombinations, worksheet, i, criticals, startColumn, CombinationType.ULS);
                            // This group keeps only FormulaTwoULS, so each of its criticals also
                            // appears in the first group and is written a second time, eight
                            // columns further right.
                            criticals = (from critical in combinationCriticals
                                where critical.CombinationType == CombinationType.ULS && (critical.LoadSituation == LoadSituationType.UDP || critical.LoadSituation == LoadSituationType.WUPL) && critical.CombinationFormula == CombinationFormula.FormulaTwoULS
                                select critical).ToList();
                            // Example: span 0 puts this group at column 74; span 2 puts it at 66 +
                            // 56 + 8 = 130.
                            startColumn = 66 + i * 28 + 8;
                            ExportOmegaRows(sameSpanData, inputParam, femResultsService, dangerousCombinations, worksheet, i, criticals, startColumn, CombinationType.ULS);
                            // SLS criticals are matched through their characteristic index, not
                            // the ULS one, which is why CombinationType.SLS is passed below.
                            criticals = (from critical in combinationCriticals
                                where critical.CombinationType == CombinationType.SLS
                                select critical).ToList();
                            // Example: span 1 puts the SLS group at 66 + 28 + 11 = 105.
                            startColumn = 66 + i * 28 + 8 + 3;
                            ExportOmegaRows(sameSpanData, inputParam, femResultsService, dangerousCombinations, worksheet, i, criticals, startColumn, CombinationType.SLS);
                            // The wind group filters on load situation only, with no check on
                            // combination type, but it is still looked up through the ULS index.
                            criticals = (from critical in combinationCriticals
                                where critical.LoadSituation == LoadSituationType.Wind1 || critical.LoadSituation == LoadSituationType.Wind2
                                select critical).ToList();
                            // Offset 16 follows the 5 columns left for the SLS group.
                            startColumn = 66 + i * 28 + 8 + 3 + 5;
                            ExportOmegaRows(sameSpanData, inputParam, femResultsService, dangerousCombinations, worksheet, i, criticals, startColumn, CombinationType.ULS);
                            // Like the wind group, the ACEXSF/ACEXSD group is chosen by load
                            // situation alone and matched as ULS.
                            criticals = (from critical in combinationCriticals
                                where critical.LoadSituation == LoadSituationType.ACEXSF || critical.LoadSituation == LoadSituationType.ACEXSD
                                select critical).ToList();
                            // Offset 23 is the last group. The clear routines blank 27 columns per
                            // span block, from the block start to start + 26.
                            startColumn = 66 + i * 28 + 8 + 3 + 5 + 7;
                            ExportOmegaRows(sameSpanData, inputParam, femResultsService, dangerousCombinations, worksheet, i, criticals, startColumn, CombinationType.ULS);
                        }
                        // Save runs only when every span wrote without an exception. Any throw
                        // skips straight to the catch, leaving the file on disk unchanged.
                        workbook.Save();
                        workbook.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported to the user and swallowed, so the calculation that called
                // the export carries on.
                Pelvilor.Common.MessageBox.Show(ex.Message, TextResources.GetText(5577));
            }
        }

        /// <summary>
        /// Writes one column per critical in the group, starting at startColumn. A critical with no
        /// matching dangerous combination still uses its column index but leaves it empty.
        /// </summary>
        private static void ExportOmegaRows(SameSpanData sameSpanData, IServiceInputParam inputParam, Pelvilor.CalcController.IFemResultsService femResultsService, IList<Pelvilor.CalcController.IDangerousCombinationUlsSls> dangerousCombinations, IWorksheet worksheet, int spanIndex, List<CombinationCritical> criticals, int startColumn, CombinationType combinationType)
        {
            // i is the column offset and also the index into criticals. The lambdas below run
            // inside FirstOrDefault straight away, so criticals[i] is read with the current i.
            for (int i = 0; i < criticals.Count; i++)
            {
                Pelvilor.CalcController.IDangerousCombinationUlsSls dangerousCombinationUlsSls = null;
                // ULS groups match on IndexOfCombinationCriticalUls and the SLS group on
                // IndexOfCombinationCriticalChar. The first match wins if several share an index.
                if (combinationType == CombinationType.ULS)
                {
                    // The search scans all dangerous combinations for every critical, so the cost
                    // grows with group size times list length.
                    dangerousCombinationUlsSls = dangerousCombinations.FirstOrDefault((Pelvilor.CalcController.IDangerousCombinationUlsSls combination) => combination.IndexOfCombinationCriticalUls == criticals[i].Index);
                }
                else
                {
                    dangerousCombinationUlsSls = dangerousCombinations.FirstOrDefault((Pelvilor.CalcController.IDangerousCombinationUlsSls combination) => combination.IndexOfCombinationCriticalChar == criticals[i].Index);
                }
                // Unmatched criticals are skipped, so the cells in their column keep whatever the
                // workbook already held.
                if (dangerousCombinationUlsSls != null)
                {
                    // The results must be SameSpanFemResultsService.SpanResults. Any other type
                    // makes the cast yield null, and the next access throws into ExportOmega's
                    // catch. Each Omega span maps to one FEM bay with the same index.
                    List<Pelvilor.CalcController.Purlins.SameSpanFemResultsService.SectionResult> sectionResults = (femResultsService.GetResults(dangerousCombinationUlsSls) as Pelvilor.CalcController.Purlins.SameSpanFemResultsService.SpanResults).Bays[spanIndex].Forces;
                    CI.StructModel.Loading.CombiDescription combiDescription = null;
                    // When both Uls and Char are set, Char is checked second and wins. When
                    // neither is set, combiDescription stays null and row 33 throws.
                    if (dangerousCombinationUlsSls.Uls != null)
                    {
                        combiDescription = dangerousCombinationUlsSls.Uls.CombiDescr;
                    }
                    // This overrides the ULS description when a characteristic part is present.
                    if (dangerousCombinationUlsSls.Char != null)
                    {
                        combiDescription = dangerousCombinationUlsSls.Char.CombiDescr;
                    }
                    // Row 33 carries the combination description as a column header for the rows
                    // beneath it.
                    worksheet.SetText(33, startColumn + i, combiDescription.Description);
                    // Row 35 is the absolute value of result component 4 at section 1, divided by
                    // 1000. Example: -12500 becomes 12.5. The division is single precision before
                    // widening to double.
                    worksheet.SetNumber(35, startColumn + i, (double)(Math.Abs(sectionResults[1].Values[4]) / 1000f));
                    // Row 36 takes the larger magnitude of component 2 at the two end sections, 0
                    // and 2. Example: -3000 and 4500 give 4.5.
                    worksheet.SetNumber(36, startColumn + i, (double)(Math.Max(Math.Abs(sectionResults[0].Values[2]), Math.Abs(sectionResults[2].Values[2])) / 1000f));
                    // Row 115 is 1 when the bay passes either standard-calculation check,
                    // otherwise 0. The second check is tied to this particular combination.
                    if (SameSpanController.CanCalculateBayAsStandard(spanIndex, inputParam, sameSpanData, Pelvilor.CalcController.Purlins.SameSpanController.WindValidationType.Both) || SameSpanController.CanCalculateBaysForCombi_AsStandard(spanIndex, dangerousCombinationUlsSls, inputParam, sameSpanData))
                    {
                        worksheet.SetNumber(115, startColumn + i, 1.0);
                    }
                    else
                    {
                        worksheet.SetNumber(115, startColumn + i, 0.0);
                    }
                    // Row 39 is the deflection magnitude from GetCheckDeflection for this bay,
                    // written without the 1000 scaling used for forces.
                    double spanValue = SameSpanController.GetCheckDeflection(dangerousCombinationUlsSls, femResultsService, spanIndex);
                    worksheet.SetNumber(39, startColumn + i, Math.Abs(spanValue));
                }
            }
        }

        /// <summary>
        /// Sigma layout, used for the Sleeved system. The grouping and column blocks are the same
        /// as the Omega export, but the row helper reads two FEM bays per span.
        /// </summary>
        private static void ExportSigma(SameSpanData sameSpanData, IServiceInputParam inputParam, Pelvilor.CalcController.IFemResultsService femResultsService, IList<Pelvilor.CalcController.IDangerousCombinationUlsSls> dangerousCombinations, IList<CombinationCritical> combinationCriticals)
        {
            try
            {
                if (ServiceLocator.IsLocationProviderSet)
                {
                    IApplicationSettings settings = ServiceLocator.Current.GetInstance<IApplicationSettings>();
                    if (File.Exists(settings.SameSpanExcelTestFile))
                    {
                        string fileName = settings.SameSpanExcelTestFile;
                        IWorkbook workbook = new ExcelEngine().Excel.Workbooks.Open(fileName, ExcelOpenType.Automatic, ExcelParseOptions.ParseWorksheetsOnDemand);
                        IWorksheet worksheet = workbook.Worksheets.OfType<IWorksheet>().FirstOrDefault((IWorksheet sheet) => sheet.Name == TextResources.GetText(5564));
                        if (worksheet == null)
                        {
                            workbook.Close();
                            return;
                        }
                        // i counts spans. ExportSigmaRows turns each span into FEM bays 2*i and
                        // 2*i+1.
                        for (int i = 0; i < 3; i++)
                        {
                            List<CombinationCritical> criticals = (from critical in combinationCriticals
                                where critical.CombinationType == CombinationType.ULS && (critical.LoadSituation == LoadSituationType.UDP || critical.LoadSituation == LoadSituationType.WUPL) && (critical.CombinationFormula == CombinationFormula.FormulaOneULS || critical.CombinationFormula == CombinationFormula.FormulaTwoULS)
                                select critical).ToList();
                            // The first group starts at the span block start, column 66 + i * 28.
                            int startColumn = 66 + i * 28;
                            ExportSigmaRows(sameSpanData, inputParam, femResultsService, dangerousCombinations, worksheet, i, criticals, startColumn, CombinationType.ULS);
                            criticals = (from critical in combinationCriticals
                                where critical.CombinationType == CombinationType.ULS && (critical.LoadSituation == LoadSituationType.UDP || critical.LoadSituation == LoadSituationType.WUPL) && critical.CombinationFormula == CombinationFormula.FormulaTwoULS
                                select critical).ToList();
                            startColumn = 66 + i * 28 + 8;
                            ExportSigmaRows(sameSpanData, inputParam, femResultsService, dangerousCombinations, worksheet, i, criticals, startColumn, CombinationType.ULS);
                            // SLS criticals again use the characteristic-index lookup.
                            criticals = (from critical in combinationCriticals
                                where critical.CombinationType == CombinationType.SLS
                                select critical).ToList();
                            startColumn = 66 + i * 28 + 8 + 3;
                            ExportSigmaRows(sameSpanData, inputParam, femResultsService, dangerousCombinations, worksheet, i, criticals, startColumn, CombinationType.SLS);
                            // The wind group uses offset 16 and is matched as ULS.
                            criticals = (from critical in combinationCriticals
                                where critical.LoadSituation == LoadSituationType.Wind1 || critical.LoadSituation == LoadSituationType.Wind2
                                select critical).ToList();
                            startColumn = 66 + i * 28 + 8 + 3 + 5;
                            ExportSigmaRows(sameSpanData, inputParam, femResultsService, dangerousCombinations, worksheet, i, criticals, startColumn, CombinationType.ULS);
                            // The accidental group uses offset 23.
                            criticals = (from critical in combinationCriticals
                                where critical.LoadSituation == LoadSituationType.ACEXSF || critical.LoadSituation == LoadSituationType.ACEXSD
                                select critical).ToList();
                            startColumn = 66 + i * 28 + 8 + 3 + 5 + 7;
                            ExportSigmaRows(sameSpanData, inputParam, femResultsService, dangerousCombinations, worksheet, i, criticals, startColumn, CombinationType.ULS);
                        }
                        // As with Omega, save and close happen once, after all three spans are
                        // written.
                        workbook.Save();
                        workbook.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxResult result = Pelvilor.Common.MessageBox.Show(ex.Message, TextResources.GetText(5577));
            }
        }
        
        /// <summary>
        /// Writes the forces of both FEM bays of span spanIndex into rows 47–58, the zero-moment
        /// distances into rows 110 and 111, the larger deflection into row 61, and the standard
        /// flag into row 115.
        /// </summary>
        private static void ExportSigmaRows(SameSpanData sameSpanData, IServiceInputParam inputParam, Pelvilor.CalcController.IFemResultsService femResultsService, IList<Pelvilor.CalcController.IDangerousCombinationUlsSls> dangerousCombinations, IWorksheet worksheet, int spanIndex, List<CombinationCritical> criticals, int startColumn, CombinationType combinationType)
        {
            // j is both the column offset and the index into criticals. The lambdas capture j and
            // run straight away.
            for (int j = 0; j < criticals.Count; j++)
            {
                Pelvilor.CalcController.IDangerousCombinationUlsSls dangerousCombinationUlsSls = null;
                if (combinationType == CombinationType.ULS)
                {
                    dangerousCombinationUlsSls = dangerousCombinations.FirstOrDefault((Pelvilor.CalcController.IDangerousCombinationUlsSls combination) => combination.IndexOfCombinationCriticalUls == criticals[j].Index);
                }
                else
                {
                    dangerousCombinationUlsSls = dangerousCombinations.FirstOrDefault((Pelvilor.CalcController.IDangerousCombinationUlsSls combination) => combination.IndexOfCombinationCriticalChar == criticals[j].Index);
                }
                if (dangerousCombinationUlsSls != null)
                {
                    // A null result from the cast makes the following Bays access throw, which
                    // ExportSigma catches and reports.
                    Pelvilor.CalcController.Purlins.SameSpanFemResultsService.SpanResults spanResults = femResultsService.GetResults(dangerousCombinationUlsSls) as Pelvilor.CalcController.Purlins.SameSpanFemResultsService.SpanResults;
                    // Span s covers bays 2s and 2s+1. Example: span 1 reads bays 2 and 3. Both
                    // bays need at least four sections (indices 0–3).
                    List<Pelvilor.CalcController.Purlins.SameSpanFemResultsService.SectionResult> firstResults = spanResults.Bays[spanIndex * 2].Forces;
                    List<Pelvilor.CalcController.Purlins.SameSpanFemResultsService.SectionResult> secondResults = spanResults.Bays[spanIndex * 2 + 1].Forces;
                    // When both Uls and Char are set, Char wins. A combination with neither makes
                    // row 33 throw.
                    CI.StructModel.Loading.CombiDescription combiDescription = null;
                    if (dangerousCombinationUlsSls.Uls != null)
                    {
                        combiDescription = dangerousCombinationUlsSls.Uls.CombiDescr;
                    }
                    if (dangerousCombinationUlsSls.Char != null)
                    {
                        combiDescription = dangerousCombinationUlsSls.Char.CombiDescr;
                    }
                    worksheet.SetText(33, startColumn + j, combiDescription.Description);
                    // Rows 47–52 alternate between the two bays' component 4 values, in section
                    // order 1/2, 2/1, 3/0. All are magnitudes divided by 1000.
                    worksheet.SetNumber(47, startColumn + j, (double)(Math.Abs(firstResults[1].Values[4]) / 1000f));
                    worksheet.SetNumber(48, startColumn + j, (double)(Math.Abs(secondResults[2].Values[4]) / 1000f));
                    worksheet.SetNumber(49, startColumn + j, (double)(Math.Abs(firstResults[2].Values[4]) / 1000f));
                    worksheet.SetNumber(50, startColumn + j, (double)(Math.Abs(secondResults[1].Values[4]) / 1000f));
                    worksheet.SetNumber(51, startColumn + j, (double)(Math.Abs(firstResults[3].Values[4]) / 1000f));
                    worksheet.SetNumber(52, startColumn + j, (double)(Math.Abs(secondResults[0].Values[4]) / 1000f));
                    // Rows 53–58 hold component 2 magnitudes, divided by 1000. Rows 53–55 come
                    // from bay 2s (sections 0, 3, 2) and rows 56–58 from bay 2s+1 (sections 3, 0,
                    // 1).
                    worksheet.SetNumber(53, startColumn + j, (double)(Math.Abs(firstResults[0].Values[2]) / 1000f));
                    worksheet.SetNumber(54, startColumn + j, (double)(Math.Abs(firstResults[3].Values[2]) / 1000f));
                    worksheet.SetNumber(55, startColumn + j, (double)(Math.Abs(firstResults[2].Values[2]) / 1000f));
                    worksheet.SetNumber(56, startColumn + j, (double)(Math.Abs(secondResults[3].Values[2]) / 1000f));
                    worksheet.SetNumber(57, startColumn + j, (double)(Math.Abs(secondResults[0].Values[2]) / 1000f));
                    worksheet.SetNumber(58, startColumn + j, (double)(Math.Abs(secondResults[1].Values[2]) / 1000f));
                    // Both values are set further down, just before row 61 is written.
                    double firstSpanValue;
                    double secondSpanValue;
                    // Row 110 is left untouched when the first bay has no negative-deflection
                    // data. When that data shows no negative deflection, 0.01 is written in its
                    // place.
                    if (spanResults.Bays[2 * spanIndex].NegativeDeflection != null)
                    {
                        if (spanResults.Bays[2 * spanIndex].NegativeDeflection.IsNegativeDeflection)
                        {
                            // With two or more zero-moment positions, the distance is the larger
                            // of the first position and the bay length minus the second.
                            // ZeroMomentDistance gives the same result.
                            if (spanResults.Bays[2 * spanIndex].NegativeDeflection.ZeroMomentPositions.Count() > 1)
                            {
                                // Example: BayLength 6.0 with positions 1.2 and 5.1 gives max(1.2,
                                // 0.9) = 1.2. The same BayLength is used for both bays.
                                double zeroMomentDistance = Pelvilor.Common.Helpers.MathHelper.Max(spanResults.Bays[2 * spanIndex].NegativeDeflection.ZeroMomentPositions[0], sameSpanData.BayLength - spanResults.Bays[2 * spanIndex].NegativeDeflection.ZeroMomentPositions[1]);
                                worksheet.SetNumber(110, startColumn + j, zeroMomentDistance);
                            }
                            else
                            {
                                worksheet.SetNumber(110, startColumn + j, spanResults.Bays[2 * spanIndex].NegativeDeflection.ZeroMomentPositions[0]);
                            }
                        }
                        else
                        {
                            // 0.01 marks "no negative deflection" while keeping the cell non-zero.
                            worksheet.SetNumber(110, startColumn + j, 0.01);
                        }
                    }
                    // The second bay of the span fills row 111 by the same rules as the first bay
                    // fills row 110.
                    if (spanResults.Bays[1 + 2 * spanIndex].NegativeDeflection != null)
                    {
                        if (spanResults.Bays[1 + 2 * spanIndex].NegativeDeflection.IsNegativeDeflection)
                        {
                            if (spanResults.Bays[1 + 2 * spanIndex].NegativeDeflection.ZeroMomentPositions.Count() > 1)
                            {
                                double zeroMomentDistance = Pelvilor.Common.Helpers.MathHelper.Max(spanResults.Bays[1 + 2 * spanIndex].NegativeDeflection.ZeroMomentPositions[0], sameSpanData.BayLength - spanResults.Bays[1 + 2 * spanIndex].NegativeDeflection.ZeroMomentPositions[1]);
                                worksheet.SetNumber(111, startColumn + j, zeroMomentDistance);
                            }
                            else
                            {
                                worksheet.SetNumber(111, startColumn + j, spanResults.Bays[1 + 2 * spanIndex].NegativeDeflection.ZeroMomentPositions[0]);
                            }
                        }
                        else
                        {
                            worksheet.SetNumber(111, startColumn + j, 0.01);
                        }
                    }
                    // Each bay's deflection is fetched by its own FEM bay index, 2s and 2s+1.
                    firstSpanValue = SameSpanController.GetCheckDeflection(dangerousCombinationUlsSls, femResultsService, spanIndex * 2);
                    secondSpanValue = SameSpanController.GetCheckDeflection(dangerousCombinationUlsSls, femResultsService, spanIndex * 2 + 1);
                    // Row 61 keeps the larger magnitude. Example: -8.3 and 6.1 give 8.3.
                    worksheet.SetNumber(61, startColumn + j, Pelvilor.Common.Helpers.MathHelper.Max(Math.Abs(firstSpanValue), Math.Abs(secondSpanValue)));
                    // Only the first bay of the span, 2s, decides the row 115 flag.
                    if (SameSpanController.CanCalculateBayAsStandard(spanIndex * 2, inputParam, sameSpanData, Pelvilor.CalcController.Purlins.SameSpanController.WindValidationType.Both) || SameSpanController.CanCalculateBaysForCombi_AsStandard(spanIndex * 2, dangerousCombinationUlsSls, inputParam, sameSpanData))
                    {
                        worksheet.SetNumber(115, startColumn + j, 1.0);
                    }
                    else
                    {
                        worksheet.SetNumber(115, startColumn + j, 0.0);
                    }
                }
            }
        }
        #region export xzb
        
        /// <summary>
        /// Xzb export. It differs from the other two only in returning early when the file is
        /// missing, and in delegating to ExportXzbRows.
        /// </summary>
        private static void ExportXzb(SameSpanData sameSpanData, IServiceInputParam inputParam, Pelvilor.CalcController.IFemResultsService femResultsService, IList<Pelvilor.CalcController.IDangerousCombinationUlsSls> dangerousCombinations, IList<CombinationCritical> combinationCriticals)
        {
            try
            {
                if (ServiceLocator.IsLocationProviderSet)
                {
                    IApplicationSettings settings = ServiceLocator.Current.GetInstance<IApplicationSettings>();
                    // A missing file returns before anything is opened, so no workbook is left to
                    // close.
                    if (!File.Exists(settings.SameSpanExcelTestFile))
                    {
                        return;
                    }
                    string fileName = settings.SameSpanExcelTestFile;
                    IWorkbook workbook = new ExcelEngine().Excel.Workbooks.Open(fileName, ExcelOpenType.Automatic, ExcelParseOptions.ParseWorksheetsOnDemand);
                    IWorksheet worksheet = workbook.Worksheets.OfType<IWorksheet>().FirstOrDefault((IWorksheet sheet) => sheet.Name == TextResources.GetText(5564));
                    if (worksheet == null)
                    {
                        workbook.Close();
                        return;
                    }
                    // Same three-span loop and same group column offsets (0, 8, 11, 16, 23) as the
                    // Omega and Sigma exports.
                    for (int i = 0; i < 3; i++)
                    {
                        List<CombinationCritical> criticals = (from critical in combinationCriticals
                            where critical.CombinationType == CombinationType.ULS && (critical.LoadSituation == LoadSituationType.UDP || critical.LoadSituation == LoadSituationType.WUPL) && (critical.CombinationFormula == CombinationFormula.FormulaOneULS || critical.CombinationFormula == CombinationFormula.FormulaTwoULS)
                            select critical).ToList();
                        int startColumn = 66 + i * 28;
                        ExportXzbRows(sameSpanData, inputParam, femResultsService, dangerousCombinations, worksheet, i, criticals, startColumn, CombinationType.ULS);
                        criticals = (from critical in combinationCriticals
                            where critical.CombinationType == CombinationType.ULS && (critical.LoadSituation == LoadSituationType.UDP || critical.LoadSituation == LoadSituationType.WUPL) && critical.CombinationFormula == CombinationFormula.FormulaTwoULS
                            select critical).ToList();
                        startColumn = 66 + i * 28 + 8;
                        ExportXzbRows(sameSpanData, inputParam, femResultsService, dangerousCombinations, worksheet, i, criticals, startColumn, CombinationType.ULS);
                        criticals = (from critical in combinationCriticals
                            where critical.CombinationType == CombinationType.SLS
                            select critical).ToList();
                        startColumn = 66 + i * 28 + 8 + 3;
                        ExportXzbRows(sameSpanData, inputParam, femResultsService, dangerousCombinations, worksheet, i, criticals, startColumn, CombinationType.SLS);
                        criticals = (from critical in combinationCriticals
                            where critical.LoadSituation == LoadSituationType.Wind1 || critical.LoadSituation == LoadSituationType.Wind2
                            select critical).ToList();
                        startColumn = 66 + i * 28 + 8 + 3 + 5;
                        ExportXzbRows(sameSpanData, inputParam, femResultsService, dangerousCombinations, worksheet, i, criticals, startColumn, CombinationType.ULS);
                        criticals = (from critical in combinationCriticals
                            where critical.LoadSituation == LoadSituationType.ACEXSF || critical.LoadSituation == LoadSituationType.ACEXSD
                            select critical).ToList();
                        startColumn = 66 + i * 28 + 8 + 3 + 5 + 7;
                        ExportXzbRows(sameSpanData, inputParam, femResultsService, dangerousCombinations, worksheet, i, criticals, startColumn, CombinationType.ULS);
                    }
                    workbook.Save();
                    workbook.Close();
                }
            }
            catch (Exception ex)
            {
                Pelvilor.Common.MessageBox.Show(ex.Message, TextResources.GetText(5577));
            }
        }

        
        /// <summary>
        /// Writes Xzb results with a row layout that depends on the span index. Each span maps to
        /// the FEM bay with the same index, and rows 69–77, 80, 110, 112 and 115 are filled.
        /// </summary>
        private static void ExportXzbRows(SameSpanData sameSpanData, IServiceInputParam inputParam, Pelvilor.CalcController.IFemResultsService femResultsService, IList<Pelvilor.CalcController.IDangerousCombinationUlsSls> dangerousCombinations, IWorksheet worksheet, int spanIndex, List<CombinationCritical> criticals, int startColumn, CombinationType combinationType)
        {
            for (int i = 0; i < criticals.Count; i++)
            {
                Pelvilor.CalcController.IDangerousCombinationUlsSls dangerousCombinationUlsSls = null;
                if (combinationType == CombinationType.ULS)
                {
                    dangerousCombinationUlsSls = dangerousCombinations.FirstOrDefault((Pelvilor.CalcController.IDangerousCombinationUlsSls combination) => combination.IndexOfCombinationCriticalUls == criticals[i].Index);
                }
                else
                {
                    dangerousCombinationUlsSls = dangerousCombinations.FirstOrDefault((Pelvilor.CalcController.IDangerousCombinationUlsSls combination) => combination.IndexOfCombinationCriticalChar == criticals[i].Index);
                }
                if (dangerousCombinationUlsSls != null)
                {
                    // A non-SpanResults result gives null here, and the following access throws
                    // into ExportXzb's catch.
                    Pelvilor.CalcController.Purlins.SameSpanFemResultsService.SpanResults spanResults = femResultsService.GetResults(dangerousCombinationUlsSls) as Pelvilor.CalcController.Purlins.SameSpanFemResultsService.SpanResults;
                    List<Pelvilor.CalcController.Purlins.SameSpanFemResultsService.SectionResult> sectionResults = spanResults.Bays[spanIndex].Forces;
                    CI.StructModel.Loading.CombiDescription combiDescription = null;
                    if (dangerousCombinationUlsSls.Uls != null)
                    {
                        combiDescription = dangerousCombinationUlsSls.Uls.CombiDescr;
                    }
                    if (dangerousCombinationUlsSls.Char != null)
                    {
                        combiDescription = dangerousCombinationUlsSls.Char.CombiDescr;
                    }
                    worksheet.SetText(33, startColumn + i, combiDescription.Description);
                    // Only span indices 0, 1 and 2 write force rows. The deflection (row 80) and
                    // flag (row 115) rows are still written for any index.
                    switch (spanIndex)
                    {
                        // Span 0 writes rows 69, 71 and 73 from component 4 at sections 1–3, and
                        // rows 74, 75 and 77 from component 2. Rows 70, 72 and 76 are left alone.
                        case 0:
                            worksheet.SetNumber(69, startColumn + i, (double)(Math.Abs(sectionResults[1].Values[4]) / 1000f));
                            worksheet.SetNumber(71, startColumn + i, (double)(Math.Abs(sectionResults[2].Values[4]) / 1000f));
                            worksheet.SetNumber(73, startColumn + i, (double)(Math.Abs(sectionResults[3].Values[4]) / 1000f));
                            worksheet.SetNumber(74, startColumn + i, (double)(Math.Abs(sectionResults[0].Values[2]) / 1000f));
                            worksheet.SetNumber(75, startColumn + i, (double)(Math.Abs(sectionResults[3].Values[2]) / 1000f));
                            worksheet.SetNumber(77, startColumn + i, (double)(Math.Abs(sectionResults[2].Values[2]) / 1000f));
                            if (spanResults.Bays[spanIndex].NegativeDeflection != null)
                            {
                                if (spanResults.Bays[spanIndex].NegativeDeflection.IsNegativeDeflection)
                                {
                                    // As in the Sigma path, ZeroMomentPositions[1] is read only
                                    // when there is more than one zero-moment position.
                                    double zeroMomentDistance = ZeroMomentDistance(spanResults.Bays[spanIndex].NegativeDeflection.ZeroMomentPositions, sameSpanData.BayLength);
                                    worksheet.SetNumber(110, startColumn + i, zeroMomentDistance);
                                }
                                else
                                {
                                    worksheet.SetNumber(110, startColumn + i, 0.01);
                                }
                            }
                            break;
                        // Span 1 adds row 70 (section 0, component 4) and row 76 (section 0,
                        // component 2). Rows 72 and 74 are left alone.
                        case 1:
                            worksheet.SetNumber(69, startColumn + i, (double)(Math.Abs(sectionResults[1].Values[4]) / 1000f));
                            worksheet.SetNumber(70, startColumn + i, (double)(Math.Abs(sectionResults[0].Values[4]) / 1000f));
                            worksheet.SetNumber(71, startColumn + i, (double)(Math.Abs(sectionResults[2].Values[4]) / 1000f));
                            worksheet.SetNumber(73, startColumn + i, (double)(Math.Abs(sectionResults[3].Values[4]) / 1000f));
                            worksheet.SetNumber(75, startColumn + i, (double)(Math.Abs(sectionResults[3].Values[2]) / 1000f));
                            worksheet.SetNumber(76, startColumn + i, (double)(Math.Abs(sectionResults[0].Values[2]) / 1000f));
                            worksheet.SetNumber(77, startColumn + i, (double)(Math.Abs(sectionResults[2].Values[2]) / 1000f));
                            if (spanResults.Bays[spanIndex].NegativeDeflection != null)
                            {
                                if (spanResults.Bays[spanIndex].NegativeDeflection.IsNegativeDeflection)
                                {
                                    double zeroMomentDistance = ZeroMomentDistance(spanResults.Bays[spanIndex].NegativeDeflection.ZeroMomentPositions, sameSpanData.BayLength);
                                    worksheet.SetNumber(110, startColumn + i, zeroMomentDistance);
                                    // Row 112 is written for span 1 only: the MedSupp magnitude
                                    // divided by 1000 in double precision. Example: -15000 gives
                                    // 15.
                                    worksheet.SetNumber(112, startColumn + i, Math.Abs(spanResults.Bays[spanIndex].NegativeDeflection.MedSupp / 1000.0));
                                }
                                else
                                {
                                    worksheet.SetNumber(110, startColumn + i, 0.01);
                                    worksheet.SetNumber(112, startColumn + i, 0.01);
                                }
                            }
                            break;
                        // Span 2 reads five sections (0–4), so its bay must hold at least five. It
                        // is the only span that fills every row from 69 to 77.
                        case 2:
                            worksheet.SetNumber(69, startColumn + i, (double)(Math.Abs(sectionResults[2].Values[4]) / 1000f));
                            worksheet.SetNumber(70, startColumn + i, (double)(Math.Abs(sectionResults[1].Values[4]) / 1000f));
                            worksheet.SetNumber(71, startColumn + i, (double)(Math.Abs(sectionResults[3].Values[4]) / 1000f));
                            worksheet.SetNumber(72, startColumn + i, (double)(Math.Abs(sectionResults[0].Values[4]) / 1000f));
                            // Section 4 feeds rows 73 and 75 here, where spans 0 and 1 use section
                            // 3 for those rows.
                            worksheet.SetNumber(73, startColumn + i, (double)(Math.Abs(sectionResults[4].Values[4]) / 1000f));
                            worksheet.SetNumber(74, startColumn + i, (double)(Math.Abs(sectionResults[0].Values[2]) / 1000f));
                            worksheet.SetNumber(75, startColumn + i, (double)(Math.Abs(sectionResults[4].Values[2]) / 1000f));
                            worksheet.SetNumber(76, startColumn + i, (double)(Math.Abs(sectionResults[1].Values[2]) / 1000f));
                            worksheet.SetNumber(77, startColumn + i, (double)(Math.Abs(sectionResults[3].Values[2]) / 1000f));
                            if (spanResults.Bays[spanIndex].NegativeDeflection != null)
                            {
                                if (spanResults.Bays[spanIndex].NegativeDeflection.IsNegativeDeflection)
                                {
                                    double zeroMomentDistance = ZeroMomentDistance(spanResults.Bays[spanIndex].NegativeDeflection.ZeroMomentPositions, sameSpanData.BayLength);
                                    worksheet.SetNumber(110, startColumn + i, zeroMomentDistance);
                                }
                                else
                                {
                                    worksheet.SetNumber(110, startColumn + i, 0.01);
                                }
                            }
                            break;
                    }
                    // Row 80 holds the deflection magnitude for this bay, unscaled.
                    double spanValue = SameSpanController.GetCheckDeflection(dangerousCombinationUlsSls, femResultsService, spanIndex);
                    worksheet.SetNumber(80, startColumn + i, Math.Abs(spanValue));
                    // Same 0/1 standard-calculation flag as the other layouts, written to row 115.
                    if (SameSpanController.CanCalculateBayAsStandard(spanIndex, inputParam, sameSpanData, Pelvilor.CalcController.Purlins.SameSpanController.WindValidationType.Both) || SameSpanController.CanCalculateBaysForCombi_AsStandard(spanIndex, dangerousCombinationUlsSls, inputParam, sameSpanData))
                    {
                        worksheet.SetNumber(115, startColumn + i, 1.0);
                    }
                    else
                    {
                        worksheet.SetNumber(115, startColumn + i, 0.0);
                    }
                }
            }
        }
        #endregion xzb
        
        /// <summary>
        /// Blanks the Xzb bands on each of the three span blocks, clearing contents only: row 67
        /// and rows 69–80, 27 columns per span.
        /// </summary>
        private static void ClearXzbRanges()
        {
            try
            {
                if (ServiceLocator.IsLocationProviderSet)
                {
                    IApplicationSettings settings = ServiceLocator.Current.GetInstance<IApplicationSettings>();
                    if (!File.Exists(settings.SameSpanExcelTestFile))
                    {
                        return;
                    }
                    string fileName = settings.SameSpanExcelTestFile;
                    IWorkbook workbook = new ExcelEngine().Excel.Workbooks.Open(fileName, ExcelOpenType.Automatic, ExcelParseOptions.ParseWorksheetsOnDemand);
                    IWorksheet worksheet = workbook.GetWorkSheet(TextResources.GetText(5564), Path.GetFileName(fileName), false);
                    // The sheet is found with GetWorkSheet instead of the name search the exports
                    // use. A null sheet throws on Range and ends up in the catch.
                    for (int i = 0; i < 3; i++)
                    {
                        // Columns run from 66 + i * 28 to that plus 26. Example: span 2 covers
                        // columns 122–148.
                        worksheet.Range[67, 66 + i * 28, 67, 66 + i * 28 + 26].Clear(ExcelClearOptions.ClearContent);
                        // Rows 69–80 cover the Xzb force rows 69–77 and the deflection row 80.
                        worksheet.Range[69, 66 + i * 28, 80, 66 + i * 28 + 26].Clear(ExcelClearOptions.ClearContent);
                    }
                    workbook.Save();
                    // Save is called before Close(true), so the cleared contents are on disk
                    // before the workbook is released.
                    workbook.Close(true);
                }
            }
            catch (Exception ex)
            {
                Pelvilor.Common.MessageBox.Show(ex.Message, TextResources.GetText(5577));
            }
        }
        
        /// <summary>
        /// Blanks the Omega bands: row 33 (descriptions) and rows 35–39 (forces and deflection) on
        /// each span block.
        /// </summary>
        private static void ClearOmegaRanges()
        {
            try
            {
                if (ServiceLocator.IsLocationProviderSet)
                {
                    IApplicationSettings settings = ServiceLocator.Current.GetInstance<IApplicationSettings>();
                    if (File.Exists(settings.SameSpanExcelTestFile))
                    {
                        string fileName = settings.SameSpanExcelTestFile;
                        IWorkbook workbook = new ExcelEngine().Excel.Workbooks.Open(fileName, ExcelOpenType.Automatic, ExcelParseOptions.ParseWorksheetsOnDemand);
                        IWorksheet worksheet = workbook.GetWorkSheet(TextResources.GetText(5564), Path.GetFileName(fileName), false);
                        for (int i = 0; i < 3; i++)
                        {
                            // Clearing row 33 also removes the descriptions that the Sigma, Xzb
                            // and variable-span exports write, since they share that row.
                            worksheet.Range[33, 66 + i * 28, 33, 66 + i * 28 + 26].Clear(ExcelClearOptions.ClearContent);
                            worksheet.Range[35, 66 + i * 28, 39, 66 + i * 28 + 26].Clear(ExcelClearOptions.ClearContent);
                        }
                        workbook.Save();
                        workbook.Close(true);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxResult result = Pelvilor.Common.MessageBox.Show(ex.Message, TextResources.GetText(5577));
            }
        }
        
        /// <summary>
        /// Blanks the Sigma bands: row 45 and rows 47–58 on each span block. Rows 110, 111, 61 and
        /// 115, which ExportSigmaRows also writes, are not touched.
        /// </summary>
        private static void ClearSigmaRanges()
        {
            try
            {
                if (ServiceLocator.IsLocationProviderSet)
                {
                    IApplicationSettings settings = ServiceLocator.Current.GetInstance<IApplicationSettings>();
                    if (File.Exists(settings.SameSpanExcelTestFile))
                    {
                        string fileName = settings.SameSpanExcelTestFile;
                        IWorkbook workbook = new ExcelEngine().Excel.Workbooks.Open(fileName, ExcelOpenType.Automatic, ExcelParseOptions.ParseWorksheetsOnDemand);
                        IWorksheet worksheet = workbook.GetWorkSheet(TextResources.GetText(5564), Path.GetFileName(fileName), false);
                        for (int i = 0; i < 3; i++)
                        {
                            // Same column range per span, from 66 + i * 28 to 66 + i * 28 + 26.
                            worksheet.Range[45, 66 + i * 28, 45, 66 + i * 28 + 26].Clear(ExcelClearOptions.ClearContent);
                            worksheet.Range[47, 66 + i * 28, 58, 66 + i * 28 + 26].Clear(ExcelClearOptions.ClearContent);
                        }
                        workbook.Save();
                        workbook.Close(true);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxResult result = Pelvilor.Common.MessageBox.Show(ex.Message, TextResources.GetText(5577));
            }
        }
        
        /// <summary>
        /// Blanks the Spanner bands. Three fixed areas outside the span blocks go first, then row
        /// 86 and rows 88–107 on each span block.
        /// </summary>
        private static void ClearSpannerRanges()
        {
            try
            {
                if (ServiceLocator.IsLocationProviderSet)
                {
                    IApplicationSettings settings = ServiceLocator.Current.GetInstance<IApplicationSettings>();
                    if (File.Exists(settings.SameSpanExcelTestFile))
                    {
                        string fileName = settings.SameSpanExcelTestFile;
                        IWorkbook workbook = new ExcelEngine().Excel.Workbooks.Open(fileName, ExcelOpenType.Automatic, ExcelParseOptions.ParseWorksheetsOnDemand);
                        IWorksheet worksheet = workbook.GetWorkSheet(TextResources.GetText(5564), Path.GetFileName(fileName), false);
                        // The fixed areas are rows 12–30 in column 21, rows 12–30 in columns
                        // 35–36, and row 10 in columns 37–41. They are cleared once, not per span.
                        worksheet.Range[12, 21, 30, 21].Clear(ExcelClearOptions.ClearContent);
                        worksheet.Range[12, 35, 30, 36].Clear(ExcelClearOptions.ClearContent);
                        worksheet.Range[10, 37, 10, 41].Clear(ExcelClearOptions.ClearContent);
                        for (int i = 0; i < 3; i++)
                        {
                            // Rows 88–107 include the rows 88–106 that ExportVariableSpanRows
                            // writes.
                            worksheet.Range[86, 66 + i * 28, 86, 66 + i * 28 + 26].Clear(ExcelClearOptions.ClearContent);
                            worksheet.Range[88, 66 + i * 28, 107, 66 + i * 28 + 26].Clear(ExcelClearOptions.ClearContent);
                        }
                        workbook.Save();
                        workbook.Close(true);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxResult result = Pelvilor.Common.MessageBox.Show(ex.Message, TextResources.GetText(5577));
            }
        }
        
        /// <summary>
        /// Variable-span export. It has the same opening, three-span loop and five groups as the
        /// same-span exports, but its results come from VariableSpanFemResultsService and are
        /// written into rows 88–106. The export flag is still read from sameSpanData.
        /// </summary>
        public static void ExportVariableSpanToXls(Pelvilor.DataModel.Purlins.SameSpanData sameSpanData, Pelvilor.CalcController.Purlins.VariableSpanFemResultsService femResultsService, IList<Pelvilor.CalcController.IDangerousCombinationUlsSls> dangerousCombinations, IList<CombinationCritical> combinationCriticals, VariableSpanData variableSpanData)
        {
            // The variable-span data does not decide whether to export; only the same-span
            // settings flag does.
            if (!sameSpanData.CalculationSettings.ExportIntoXLS)
            {
                return;
            }
            try
            {
                if (ServiceLocator.IsLocationProviderSet)
                {
                    IApplicationSettings settings = ServiceLocator.Current.GetInstance<IApplicationSettings>();
                    // A missing file returns before the workbook is opened.
                    if (!File.Exists(settings.SameSpanExcelTestFile))
                    {
                        return;
                    }
                    string fileName = settings.SameSpanExcelTestFile;
                    IWorkbook workbook = new ExcelEngine().Excel.Workbooks.Open(fileName, ExcelOpenType.Automatic, ExcelParseOptions.ParseWorksheetsOnDemand);
                    IWorksheet worksheet = workbook.Worksheets.OfType<IWorksheet>().FirstOrDefault((IWorksheet sheet) => sheet.Name == TextResources.GetText(5564));
                    if (worksheet == null)
                    {
                        workbook.Close();
                        return;
                    }
                    // i is passed as spanIndex, but ExportVariableSpanRows only uses it for the
                    // row 115 flag. The forces it writes do not depend on the span.
                    for (int i = 0; i < 3; i++)
                    {
                        List<CombinationCritical> criticals = (from critical in combinationCriticals
                            where critical.CombinationType == CombinationType.ULS && (critical.LoadSituation == LoadSituationType.UDP || critical.LoadSituation == LoadSituationType.WUPL) && (critical.CombinationFormula == CombinationFormula.FormulaOneULS || critical.CombinationFormula == CombinationFormula.FormulaTwoULS)
                            select critical).ToList();
                        int startColumn = 66 + i * 28;
                        ExportVariableSpanRows(sameSpanData, variableSpanData, femResultsService, dangerousCombinations, worksheet, i, criticals, startColumn, CombinationType.ULS);
                        criticals = (from critical in combinationCriticals
                            where critical.CombinationType == CombinationType.ULS && (critical.LoadSituation == LoadSituationType.UDP || critical.LoadSituation == LoadSituationType.WUPL) && critical.CombinationFormula == CombinationFormula.FormulaTwoULS
                            select critical).ToList();
                        startColumn = 66 + i * 28 + 8;
                        ExportVariableSpanRows(sameSpanData, variableSpanData, femResultsService, dangerousCombinations, worksheet, i, criticals, startColumn, CombinationType.ULS);
                        criticals = (from critical in combinationCriticals
                            where critical.CombinationType == CombinationType.SLS
                            select critical).ToList();
                        startColumn = 66 + i * 28 + 8 + 3;
                        ExportVariableSpanRows(sameSpanData, variableSpanData, femResultsService, dangerousCombinations, worksheet, i, criticals, startColumn, CombinationType.SLS);
                        criticals = (from critical in combinationCriticals
                            where critical.LoadSituation == LoadSituationType.Wind1 || critical.LoadSituation == LoadSituationType.Wind2
                            select critical).ToList();
                        startColumn = 66 + i * 28 + 8 + 3 + 5;
                        ExportVariableSpanRows(sameSpanData, variableSpanData, femResultsService, dangerousCombinations, worksheet, i, criticals, startColumn, CombinationType.ULS);
                        criticals = (from critical in combinationCriticals
                            where critical.LoadSituation == LoadSituationType.ACEXSF || critical.LoadSituation == LoadSituationType.ACEXSD
                            select critical).ToList();
                        startColumn = 66 + i * 28 + 8 + 3 + 5 + 7;
                        ExportVariableSpanRows(sameSpanData, variableSpanData, femResultsService, dangerousCombinations, worksheet, i, criticals, startColumn, CombinationType.ULS);
                    }
                    workbook.Save();
                    workbook.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBoxResult result = Pelvilor.Common.MessageBox.Show(ex.Message, TextResources.GetText(5577));
            }
        }
        
        /// <summary>
        /// Writes one column per matched critical. The values come from the section forces and
        /// flange forces built for the whole variable-span model, rather than from a bay indexed by
        /// span.
        /// </summary>
        private static void ExportVariableSpanRows(SameSpanData sameSpanData, VariableSpanData variableSpanData, Pelvilor.CalcController.Purlins.VariableSpanFemResultsService femResultsService, IList<Pelvilor.CalcController.IDangerousCombinationUlsSls> dangerousCombinations, IWorksheet worksheet, int spanIndex, List<CombinationCritical> criticals, int startColumn, CombinationType combinationType)
        {
            for (int i = 0; i < criticals.Count; i++)
            {
                Pelvilor.CalcController.IDangerousCombinationUlsSls dangerousCombinationUlsSls = null;
                if (combinationType == CombinationType.ULS)
                {
                    dangerousCombinationUlsSls = dangerousCombinations.FirstOrDefault((Pelvilor.CalcController.IDangerousCombinationUlsSls combination) => combination.IndexOfCombinationCriticalUls == criticals[i].Index);
                }
                else
                {
                    dangerousCombinationUlsSls = dangerousCombinations.FirstOrDefault((Pelvilor.CalcController.IDangerousCombinationUlsSls combination) => combination.IndexOfCombinationCriticalChar == criticals[i].Index);
                }
                if (dangerousCombinationUlsSls != null)
                {
                    // The returned results are never read. The values written below come from
                    // BuildSectionForcesAndDeflections and GetResultInPosition instead.
                    object variableSpanResults = femResultsService.GetResults(dangerousCombinationUlsSls);
                    CI.StructModel.Loading.CombiDescription combiDescription = null;
                    if (dangerousCombinationUlsSls.Uls != null)
                    {
                        combiDescription = dangerousCombinationUlsSls.Uls.CombiDescr;
                    }
                    if (dangerousCombinationUlsSls.Char != null)
                    {
                        combiDescription = dangerousCombinationUlsSls.Char.CombiDescr;
                    }
                    worksheet.SetText(33, startColumn + i, combiDescription.Description);
                    // Item1 holds the section forces and Item2 the negative-deflection data. The
                    // rows below read sectionForces indices 0–8 and 10, so Item1 must hold at
                    // least 11 entries.
                    System.ValueTuple<IList<SectionForces>, IList<NegativeDeflectionInfo>> forcesAndDeflections = Pelvilor.CalcController.Purlins.SameSpanController.BuildSectionForcesAndDeflections(dangerousCombinationUlsSls, femResultsService, variableSpanData, null);
                    // Both lists go through SetNormalForce with the same-span normal force before
                    // any value is read.
                    IList<SectionForces> sectionForces = SectionForcesHelper.SetNormalForce(forcesAndDeflections.Item1, sameSpanData.NormalForce);
                    // CreateFlangeSectionForces returns null when the combination has neither a
                    // Uls nor a Char part. The null checks below then skip rows 88–90.
                    IList<SectionForces> flangeForces = SectionForcesHelper.SetNormalForce(CreateFlangeSectionForces(dangerousCombinationUlsSls, femResultsService), sameSpanData.NormalForce);
                    // Rows 88, 89 and 90 take the M magnitude of the three flange positions 0, 1
                    // and 2, divided by 1000.
                    if (flangeForces != null)
                    {
                        worksheet.SetNumber(88, startColumn + i, Math.Abs(flangeForces[0].M) / 1000.0);
                    }
                    if (flangeForces != null)
                    {
                        worksheet.SetNumber(89, startColumn + i, Math.Abs(flangeForces[1].M) / 1000.0);
                    }
                    if (flangeForces != null)
                    {
                        worksheet.SetNumber(90, startColumn + i, Math.Abs(flangeForces[2].M) / 1000.0);
                    }
                    // Rows 91–97 take M magnitudes from sections 0, 2, 3, 8, 1, 4 and 10, in that
                    // order, each divided by 1000. Example: M = -24000 gives 24.
                    worksheet.SetNumber(91, startColumn + i, Math.Abs(sectionForces[0].M) / 1000.0);
                    worksheet.SetNumber(92, startColumn + i, Math.Abs(sectionForces[2].M) / 1000.0);
                    worksheet.SetNumber(93, startColumn + i, Math.Abs(sectionForces[3].M) / 1000.0);
                    worksheet.SetNumber(94, startColumn + i, Math.Abs(sectionForces[8].M) / 1000.0);
                    worksheet.SetNumber(95, startColumn + i, Math.Abs(sectionForces[1].M) / 1000.0);
                    worksheet.SetNumber(96, startColumn + i, Math.Abs(sectionForces[4].M) / 1000.0);
                    worksheet.SetNumber(97, startColumn + i, Math.Abs(sectionForces[10].M) / 1000.0);
                    // Rows 98–101 take V magnitudes from sections 0, 2, 3 and 8.
                    worksheet.SetNumber(98, startColumn + i, Math.Abs(sectionForces[0].V) / 1000.0);
                    worksheet.SetNumber(99, startColumn + i, Math.Abs(sectionForces[2].V) / 1000.0);
                    worksheet.SetNumber(100, startColumn + i, Math.Abs(sectionForces[3].V) / 1000.0);
                    worksheet.SetNumber(101, startColumn + i, Math.Abs(sectionForces[8].V) / 1000.0);
                    // Rows 102–104 take M from sections 5–7, and rows 105–106 take V from sections
                    // 5–6.
                    worksheet.SetNumber(102, startColumn + i, Math.Abs(sectionForces[5].M) / 1000.0);
                    worksheet.SetNumber(103, startColumn + i, Math.Abs(sectionForces[6].M) / 1000.0);
                    worksheet.SetNumber(104, startColumn + i, Math.Abs(sectionForces[7].M) / 1000.0);
                    worksheet.SetNumber(105, startColumn + i, Math.Abs(sectionForces[5].V) / 1000.0);
                    worksheet.SetNumber(106, startColumn + i, Math.Abs(sectionForces[6].V) / 1000.0);
                    // When the deflection list is present it must have at least three entries,
                    // because indices 0–2 are read unconditionally.
                    if (forcesAndDeflections.Item2 != null)
                    {
                        // All three entries write to the same cell in row 110, so the last
                        // negative one in order 0, 1, 2 wins. Example: if entries 0 and 2 are
                        // negative, entry 2's distance stays.
                        if (forcesAndDeflections.Item2[0].IsNegativeDeflection)
                        {
                            double zeroMomentDistance = ZeroMomentDistance(forcesAndDeflections.Item2[0].ZeroMomentPositions, sameSpanData.BayLength);
                            worksheet.SetNumber(110, startColumn + i, zeroMomentDistance);
                        }
                        // If no entry is negative, row 110 is left untouched. The same-span
                        // layouts would write 0.01 in that case.
                        if (forcesAndDeflections.Item2[1].IsNegativeDeflection)
                        {
                            double zeroMomentDistance = ZeroMomentDistance(forcesAndDeflections.Item2[1].ZeroMomentPositions, sameSpanData.BayLength);
                            worksheet.SetNumber(110, startColumn + i, zeroMomentDistance);
                        }
                        if (forcesAndDeflections.Item2[2].IsNegativeDeflection)
                        {
                            double zeroMomentDistance = ZeroMomentDistance(forcesAndDeflections.Item2[2].ZeroMomentPositions, sameSpanData.BayLength);
                            worksheet.SetNumber(110, startColumn + i, zeroMomentDistance);
                        }
                    }
                    // The input parameters come from the results service, not a separate argument.
                    // The flag rule is the same as in the same-span layouts.
                    if (SameSpanController.CanCalculateBayAsStandard(spanIndex, femResultsService.ServiceInputParam, sameSpanData, Pelvilor.CalcController.Purlins.SameSpanController.WindValidationType.Both) || SameSpanController.CanCalculateBaysForCombi_AsStandard(spanIndex, dangerousCombinationUlsSls, femResultsService.ServiceInputParam, sameSpanData))
                    {
                        worksheet.SetNumber(115, startColumn + i, 1.0);
                    }
                    else
                    {
                        worksheet.SetNumber(115, startColumn + i, 0.0);
                    }
                }
            }
        }
        
        /// <summary>
        /// Builds three SectionForces at positions 0, 1 and 2 from GetResultInPosition with
        /// lastSection set, reading result components 4 and 2. The remaining two constructor values
        /// are zero.
        /// </summary>
        private static IList<SectionForces> CreateFlangeSectionForces(Pelvilor.CalcController.IDangerousCombinationUlsSls dangerousCombination, Pelvilor.CalcController.Purlins.VariableSpanFemResultsService femResultsService)
        {
            CI.StructModel.Loading.CombiDescription combiDescription = null;
            // This method takes the Uls description first and uses Char only when Uls is missing.
            // The row writers do the reverse and let Char override.
            if (dangerousCombination.Uls != null)
            {
                combiDescription = dangerousCombination.Uls.CombiDescr;
            }
            else if (dangerousCombination.Char != null)
            {
                combiDescription = dangerousCombination.Char.CombiDescr;
            }
            // Returning null here lets ExportVariableSpanRows skip the flange rows instead of
            // querying with no description.
            if (combiDescription == null)
            {
                return null;
            }
            // Each position is queried twice, once per component, giving six service calls per
            // combination.
            return new SectionForces[3]
            {
                new SectionForces(0.0, true, true, femResultsService.GetResultInPosition(0, lastSection: true, combiDescription, 4), femResultsService.GetResultInPosition(0, lastSection: true, combiDescription, 2), 0.0, 0.0),
                new SectionForces(1.0, true, true, femResultsService.GetResultInPosition(1, lastSection: true, combiDescription, 4), femResultsService.GetResultInPosition(1, lastSection: true, combiDescription, 2), 0.0, 0.0),
                new SectionForces(2.0, true, true, femResultsService.GetResultInPosition(2, lastSection: true, combiDescription, 4), femResultsService.GetResultInPosition(2, lastSection: true, combiDescription, 2), 0.0, 0.0)
            };
        }

        /// <summary>
        /// With more than one zero-moment position, the larger of the first position and the
        /// distance from the second position to the end of the bay; with one, that position.
        /// </summary>
        private static double ZeroMomentDistance(IList<double> zeroMomentPositions, double bayLength)
        {
            // Example: positions [0.8, 5.5] with bayLength 6.0 give max(0.8, 0.5) = 0.8; a single
            // position [2.3] gives 2.3. An empty list throws on index 0.
            return zeroMomentPositions.Count > 1 ? Pelvilor.Common.Helpers.MathHelper.Max(zeroMomentPositions[0], bayLength - zeroMomentPositions[1]) : zeroMomentPositions[0];
        }
    }
}
