/*
 * Copies the inputs and results of one bay type into a spreadsheet template at
 * AppSettings.UniversalModulExcelTestFile, and does nothing if that file does not exist. The
 * workbook is opened through the OpenXml engine. Converted loads, settings, material constants and
 * fire flags go to the input sheet, and combination data goes to the combination sheet through
 * FillCombinationsToExcel. When level results exist for the bay, each member's results are rebuilt
 * with UniversalModuleController, and its checks, wall forces, fire results, load zones, stability
 * segments, anchorage reactions and point forces are written into fixed per-member blocks. The
 * workbook is then saved over the template and opened, and any exception ends in a message box.
 */
using CI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Pelvilor.CalcController.Universal;
using Pelvilor.Common;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Results;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using Pelvilor.Spreadsheet;

#pragma warning disable 1591

namespace Pelvilor.Universal.ViewModels
{
    internal partial class TrimmerViewModel : AbstractUniversalViewModel, IProfileTypeSettings
    {
        /// <summary>
        /// Writes each member i into fixed blocks on the input sheet (all cells given as the (a, b)
        /// pairs the calls use): a line at a = 8 + i, up to three zone lines from 32 + i * 7, up to
        /// eight segment lines from 37 + i * 11, point-force lines from 115 + i * 11, and five
        /// lines from 15 + i * 9 on the wall sheet. For i = 2 these start at 10, 46, 59, 137 and
        /// 33.
        /// </summary>
        private void OnExportResults(BayType bayType)
        {
            // An exception thrown anywhere below ends in the catch at the bottom. The workbook's
            // using declaration disposes it while the exception leaves the if block, before the
            // message box is shown.
            try
            {
                // When the template path does not exist, the method returns without writing
                // anything and without any message.
                if (File.Exists(AppSettings.UniversalModulExcelTestFile))
                {
                    // The same path is read here and overwritten by SaveAs at the end. A later
                    // export therefore starts from the previous export's content, which is why so
                    // many blocks are cleared before they are written.
                    string fileName = AppSettings.UniversalModulExcelTestFile;
                    var model = GetModel();
                    using ISpreadsheetWorkbook workbook = new Spreadsheet.OpenXml.OpenXmlSpreadsheetEngine().Open(fileName);
                    // The anonymous object only gives the surface-load converter a short name.
                    // Every load below passes through ConvertFromSi4 before it is written.
                    var tmp = new
                    {
                        surfaceLoadConv = UnitConverters.SurfaceLoadConverter,
                    };

                    // The three sheets are looked up by the names they carry in the template.
                    var worksheetEnter = workbook.GetWorksheet("Zadání");
                    var worksheetWall = workbook.GetWorksheet("Stěna");
                    var worksheetCombi = workbook.GetWorksheet("Kombinace");
                    // test is only a second reference to the input sheet, so the version text
                    // lands on that sheet.
                    var test = worksheetEnter;
                    // The executing assembly's version follows a fixed text prefix.
                    test.SetValue(5, 5, $"ZalveVan {Assembly.GetExecutingAssembly().GetName().Version}");
                    // Date and time are passed as formatted strings ("dd.MM.yyyy", "HH:mm:ss")
                    // through SetValue rather than as numbers.
                    worksheetEnter.SetValue(5, 6, DateTime.Now.ToString("dd.MM.yyyy"));
                    worksheetEnter.SetValue(5, 7, DateTime.Now.ToString("HH:mm:ss"));
                    // Each system writes a selector to (15, 4): 0 for roof, 1 for wall, 2 for
                    // floor. Its loads go under its own b: 5 and 6 for roof, 12 and 13 for wall,
                    // 19 and 20 for floor. Any other UniversalDataSystem value writes neither, and
                    // those cells keep what the file held.
                    switch (model.UniversalDataSystem)
                    {
                        case UniversalDataSystem.Roof:
                            worksheetEnter.SetNumber(15, 4, 0);
                            // Roof loads fill a = 6, 7 and 9 to 12 under b = 5. Cell (8, 5) is not
                            // written.
                            worksheetEnter.SetNumber(6, 5, tmp.surfaceLoadConv.ConvertFromSi4(model.Load.DeadLoad)); // zatížení

                            worksheetEnter.SetNumber(7, 5, tmp.surfaceLoadConv.ConvertFromSi4(model.Load.SupplementaryLoad));
                            worksheetEnter.SetNumber(9, 5, tmp.surfaceLoadConv.ConvertFromSi4(model.Load.SnowLoad));
                            worksheetEnter.SetNumber(10, 5, tmp.surfaceLoadConv.ConvertFromSi4(model.Load.WindPressure));
                            worksheetEnter.SetNumber(11, 5, tmp.surfaceLoadConv.ConvertFromSi4(model.Load.WindUplift));
                            worksheetEnter.SetNumber(12, 5, tmp.surfaceLoadConv.ConvertFromSi4(model.Load.ImposedLoad));
                            // Only the Slovak country code writes ImposedLoad2 to (13, 5). For
                            // other codes that cell keeps its earlier content.
                            if (model.CountryCode == CountryCode.Sk)
                            {
                                worksheetEnter.SetNumber(13, 5, tmp.surfaceLoadConv.ConvertFromSi4(model.Load.ImposedLoad2));
                            }

                            // With a second load set, a second group of values goes under b = 6 at
                            // the same a positions as the primary ones at b = 5. (13, 6) is again
                            // only written for the Slovak code.
                            if (model.IsLoads2)
                            {
                                worksheetEnter.SetNumber(6, 6, tmp.surfaceLoadConv.ConvertFromSi4(model.Load2.DeadLoad));
                                worksheetEnter.SetNumber(7, 6, tmp.surfaceLoadConv.ConvertFromSi4(model.Load2.SupplementaryLoad));
                                worksheetEnter.SetNumber(9, 6, tmp.surfaceLoadConv.ConvertFromSi4(model.Load2.SnowLoad));
                                worksheetEnter.SetNumber(10, 6, tmp.surfaceLoadConv.ConvertFromSi4(model.Load.WindPressure));
                                worksheetEnter.SetNumber(11, 6, tmp.surfaceLoadConv.ConvertFromSi4(model.Load.WindUplift));
                                worksheetEnter.SetNumber(12, 6, tmp.surfaceLoadConv.ConvertFromSi4(model.Load2.ImposedLoad));
                                if (model.CountryCode == CountryCode.Sk)
                                {
                                    worksheetEnter.SetNumber(13, 6, tmp.surfaceLoadConv.ConvertFromSi4(model.Load2.ImposedLoad2));
                                }
                            }

                            break;

                        case UniversalDataSystem.Wall:
                            worksheetEnter.SetNumber(15, 4, 1); //zvoleno zatížení climaload
                            // A wall writes only wind pressure, wind uplift and cladding weight
                            // under b = 12. IsLoads2 adds only the second cladding weight, at (6,
                            // 13).
                            worksheetEnter.SetNumber(9, 12, tmp.surfaceLoadConv.ConvertFromSi4(model.Load.WindPressure));
                            worksheetEnter.SetNumber(10, 12, tmp.surfaceLoadConv.ConvertFromSi4(model.Load.WindUplift));
                            worksheetEnter.SetNumber(6, 12, tmp.surfaceLoadConv.ConvertFromSi4(model.Load.CladdingWeight));
                            if (model.IsLoads2)
                            {
                                worksheetEnter.SetNumber(6, 13, tmp.surfaceLoadConv.ConvertFromSi4(model.Load2.CladdingWeight));
                            }
                            break;

                        case UniversalDataSystem.Floor:

                            worksheetEnter.SetNumber(15, 4, 2); //zvoleno hull zatížení
                            // Floor writes dead, supplementary and live load under b = 19, then
                            // the loading-area code at (10, 19), and the second set under b = 20.
                            worksheetEnter.SetNumber(6, 19, tmp.surfaceLoadConv.ConvertFromSi4(model.Load.DeadLoad)); // zatížení
                            worksheetEnter.SetNumber(7, 19, tmp.surfaceLoadConv.ConvertFromSi4(model.Load.SupplementaryLoad));
                            worksheetEnter.SetNumber(9, 19, tmp.surfaceLoadConv.ConvertFromSi4(model.Load.LiveLoad));

                            // The loading area is written as 0 for living, 1 for shopping and 2 for
                            // storage areas. Any other value leaves (10,19) as it was in the template.
                            switch (model.LoadingArea)
                            {
                                case LoadingArea.LivingArea:
                                    worksheetEnter.SetNumber(10, 19, 0);
                                    break;

                                case LoadingArea.ShoppingArea:
                                    worksheetEnter.SetNumber(10, 19, 1);
                                    break;

                                case LoadingArea.StorageArea:
                                    worksheetEnter.SetNumber(10, 19, 2);
                                    break;
                            }

                            if (model.IsLoads2)
                            {
                                worksheetEnter.SetNumber(6, 20, tmp.surfaceLoadConv.ConvertFromSi4(model.Load2.DeadLoad));
                                worksheetEnter.SetNumber(7, 20, tmp.surfaceLoadConv.ConvertFromSi4(model.Load2.SupplementaryLoad));
                                worksheetEnter.SetNumber(9, 20, tmp.surfaceLoadConv.ConvertFromSi4(model.Load2.LiveLoad));
                            }

                            break;
                    }
                    // Both deflection limits are multiplied by 1000 and then passed through the
                    // same surface-load converter as the loads.
                    worksheetEnter.SetNumber(19, 4, tmp.surfaceLoadConv.ConvertFromSi4(model.Other.DeflectionLimit * 1000)); // limit prohybu
                    worksheetEnter.SetNumber(19, 5, tmp.surfaceLoadConv.ConvertFromSi4(model.Other.DeflectionLimit2 * 1000)); // druhý limit prohybu

                    // The country code is written as its integer enum value, so the template's
                    // reading of (20, 10) depends on the order of the CountryCode members.
                    worksheetEnter.SetNumber(20, 10, (int)model.CountryCode); // národní příloha

                    // Material constants come from the country's Z-profile table and are divided
                    // by 1000000: an Fy of 350000000 is written as 350.
                    var profilesZ = ProfilesZ.GetInstance(model.CountryCode);
                    worksheetEnter.SetNumber(18, 10, profilesZ.Fy / 1000000); // yield strength

                    worksheetEnter.SetNumber(19, 10, profilesZ.E / 1000000); // young modulus

                    // The single Distorsion flag becomes 1 or 0.
                    worksheetEnter.SetNumber(15, 32, model.CalculationSettings.Distorsion ? 1 : 0); // Nepoužít: Rotační únik; Zisk tuhosti při defomaci; Zisk pevnosti při deformaci

                    // Both fire cells are reset to 0 first. A model without fire data, or with
                    // type None, therefore exports 0 rather than a value left from an earlier
                    // export. (22, 10) is only ever reset here.
                    worksheetEnter.SetNumber(21, 10, 0);
                    worksheetEnter.SetNumber(22, 10, 0);
                    // Protected surfaces write 1 and unprotected surfaces write 2 to (21, 10).
                    if (model.FireResistanceData != null && model.FireResistanceData.FireResistanceType != FireResistanceType.None)
                    {
                        switch (model.FireResistanceData.FireResistanceType)
                        {
                            case FireResistanceType.ProtectedSurface:
                                worksheetEnter.SetNumber(21, 10, 1);
                                break;

                            case FireResistanceType.UnprotectedSurface:
                                worksheetEnter.SetNumber(21, 10, 2);
                                break;

                            case FireResistanceType.None:
                                break;
                        }

                        // The method cell defaults to 0 and becomes 1 only for ResistanceDomain.
                        // Without fire data, (23, 16) is not touched at all.
                        worksheetEnter.SetNumber(23, 16, 0); // metoda 4.2
                        if (model.FireResistanceData.FireResistanceMethod == FireResistanceMethod.ResistanceDomain)
                        {
                            worksheetEnter.SetNumber(23, 16, 1); // metoda eft
                        }
                    }
                    // Critical combinations are computed once and reused. The input parameters are
                    // built for the first member only, or for null when the geometry has no
                    // members.
                    var criticalCombinations = UniversalModuleController.GetCriticalCombinations(model);
                    var inputParams = UniversalModuleController.GetInputParams(model, model.Geometry.Members.FirstOrDefault(), criticalCombinations);
                    var loadings = UniversalModuleController.GetLoadings(model);
                    var loadingsZ = UniversalModuleController.GetLoadingsZ(model);
                    FillCombinationsToExcel(model, worksheetCombi, criticalCombinations, inputParams, loadings, loadingsZ);

                    // vymazání již nepoužitých listů
                    worksheetEnter.ClearContent(8, 24, 19, 43);

                    // results is null when Results is not an IUniversalModuleResults, when
                    // SelectedResults is null, or when the bay result is not a LevelResults. Any
                    // of these leads to the text-only branch at the end.
                    var selectedResults = SelectedResults;
                    var results = Results is IUniversalModuleResults ? selectedResults?.GetBayResult(bayType) as LevelResults : null;
                    if (results != null)
                    {
                        // GetCrossSectionCheckList fills this dictionary through ref. Its keys are
                        // later matched against each member's first profile-result name.
                        IDictionary<string, double> countryCodeTest = new Dictionary<string, double>();
                        UniversalModuleController.GetCrossSectionCheckList(model, ref countryCodeTest);

                        // allResults and memberPoints grow together. When member k is computed,
                        // memberPoints holds members 0 to k only. Dictionary.Add throws if two
                        // members share an Id, and that exception reaches the catch.
                        var allResults = new List<BeamResults>();
                        var memberPoints = new Dictionary<int, List<MemberImportantPoint>>();
                        foreach (var member in model.Geometry.Members)
                        {
                            var points = MemberDataHelper.GetMemberImportantPoints(model, member);
                            memberPoints.Add(member.Id, points);

                            // The check is found by member name and its first ProfileResult's Name
                            // selects the dictionary value. If no check has that name, Find
                            // returns null and the chained access throws. A name missing from the
                            // dictionary throws KeyNotFoundException. Both end in the message box.
                            var result = UniversalModuleController.GetAllResultsForLoadcases(model, member, memberPoints, countryCodeTest[results.BeamChecks.Find(x => x.Name == member.Name).ProfileResult[0].Name]);
                            allResults.Add(result);
                        }

                        // Reactions are updated only after the loop, when allResults and
                        // memberPoints hold every member.
                        UniversalModuleController.UpdateAllResultsByReactions(model, allResults, memberPoints);

                        //zmazání destiček při opakovaném vypočítání
                        for (int i = 0; i < 7; i++)
                        {
                            worksheetEnter.ClearContent(37 + i * 11, 23, 37 + i * 11 + 7, 36);
                            worksheetEnter.ClearContent(115 + i * 11, 23, 115 + i * 11 + 7, 28);
                        }

                        // These clears empty the fire-result and force area (b 50 to 83) and the
                        // stability area (b 44 to 49) for a = 8 to 19.
                        worksheetEnter.ClearContent(8, 50, 19, 83);
                        worksheetEnter.ClearContent(8, 44, 19, 49);

                        // Each checked-condition flag, and the post-stress stiffness flag, is
                        // written as 1 when set and 0 otherwise.
                        worksheetEnter.SetNumber(13, 16, model.CalculationSettings.CheckedConditions.HasFlag(CheckedCond.DeflectionActive) ? 1 : 0);
                        worksheetEnter.SetNumber(14, 16, model.CalculationSettings.CheckedConditions.HasFlag(CheckedCond.WindowDeflectionActive) ? 1 : 0);
                        worksheetEnter.SetNumber(15, 16, model.CalculationSettings.CheckedConditions.HasFlag(CheckedCond.ProfileUsageActive) ? 1 : 0);
                        worksheetEnter.SetNumber(12, 16, model.CalculationSettings.StiffForDefl.HasFlag(StiffnessesType.postStressPhase) ? 1 : 0);
                        // i indexes model.Geometry.Members and also sets every sheet position for
                        // that member, so member order decides the layout.
                        for (int i = 0; i < model.Geometry.Members.Count; i++)
                        {
                            //Walls
                            worksheetWall.ClearContent((15 + i * 9), 3, (19 + i * 9), 31); //vymazání výsledků z předchozího výpočtu
                            var m1 = model.Geometry.Members[i];
                            // Endpoint positions are relative, so X is scaled by Width and Y by
                            // Length. An X1 position of 0.5 with Width 12 gives X = 6.
                            var p1 = new DataModel.Universal.Point { X = m1.X1.Position * model.Geometry.Width, Y = m1.Y1.Position * model.Geometry.Length };
                            var p2 = new DataModel.Universal.Point { X = m1.X2.Position * model.Geometry.Width, Y = m1.Y2.Position * model.Geometry.Length };
                            // horizontal picks the axis MemberDataHelper.GetPosition reads when
                            // zone distances are computed below.
                            var horizontal = MemberDataHelper.IsHorizontal(p1, p2);
                            // Every per-member value below comes from the first ProfileResult of
                            // the check with this member's name.
                            var testResult = results.BeamChecks.Find(x => x.Name == m1.Name);
                            var profileResult = testResult.ProfileResult[0];
                            // The left load width is the zone starting at position 0 within
                            // Precision16. pomer is its Distance times the left width from
                            // MemberDataHelper. The type code goes to b 25 and the value to b 24.
                            // With no such zone both cells stay cleared. A LoadAreaType outside
                            // the three cases leaves b 25 empty.
                            var lzLeft = m1.LoadWidthLeft.Find(x => Math.Abs(x.BeginPoint.Position) < GlobalConstants.Precision16);
                            if (lzLeft != null)
                            {
                                var pomer = lzLeft.Distance * MemberDataHelper.GetLeftLoadWidth(model, m1, lzLeft);
                                switch (LoadAreasCenterTestProvider.GetLoadAreaType(model.LoadAreas, model.Geometry.Width, model.Geometry.Length, p1, p2, pomer, true))
                                {
                                    case LoadAreaType.ZeroValue:
                                        worksheetEnter.SetNumber(8 + i, 25, 0);
                                        break;

                                    case LoadAreaType.Load1:
                                        worksheetEnter.SetNumber(8 + i, 25, 1);
                                        break;

                                    case LoadAreaType.Load2:
                                        worksheetEnter.SetNumber(8 + i, 25, 2);
                                        break;
                                }
                                worksheetEnter.SetNumber(8 + i, 24, pomer);
                            }
                            // The right side uses the zone ending at position 1 and mirrors the
                            // left side: the value goes to b 26 and the type code to b 27.
                            var lzRight = m1.LoadWidthRight.Find(x => Math.Abs(1 - x.EndPoint.Position) < GlobalConstants.Precision16);
                            if (lzRight != null)
                            {
                                var pomer = lzRight.Distance * MemberDataHelper.GetRightLoadWidth(model, m1, lzRight);
                                worksheetEnter.SetNumber(8 + i, 26, pomer);
                                switch (LoadAreasCenterTestProvider.GetLoadAreaType(model.LoadAreas, model.Geometry.Width, model.Geometry.Length, p1, p2, pomer, false))
                                {
                                    case LoadAreaType.ZeroValue:
                                        worksheetEnter.SetNumber(8 + i, 27, 0);
                                        break;

                                    case LoadAreaType.Load1:
                                        worksheetEnter.SetNumber(8 + i, 27, 1);
                                        break;

                                    case LoadAreaType.Load2:
                                        worksheetEnter.SetNumber(8 + i, 27, 2);
                                        break;
                                }
                            }
                            // length is in the model's own unit and is written unscaled here,
                            // while the distances written later are multiplied by 1000.
                            var length = GetBayLength(model, m1);
                            worksheetEnter.SetNumber(8 + i, 28, length);

                            worksheetEnter.SetText(8 + i, 29, profileResult.Profile);

                            // b 45 is always 1. b 44 is 2 for top stability and 1 otherwise. b 46
                            // is 0 for a double profile and 1 for a single one.
                            worksheetEnter.SetNumber(8 + i, 45, 1);
                            if (m1.PurlinStability == StabilityRestriction.Top)
                            {
                                worksheetEnter.SetNumber(8 + i, 44, 2);
                            }
                            else
                            {
                                worksheetEnter.SetNumber(8 + i, 44, 1);
                            }
                            if (m1.DoubleProfile)
                            {
                                worksheetEnter.SetNumber(8 + i, 46, 0);
                            }
                            else
                            {
                                worksheetEnter.SetNumber(8 + i, 46, 1);
                            }
                            // The normal force is divided by 1000, so 2500 is written as 2.5.
                            worksheetEnter.SetNumber(8 + i, 47, m1.NormalForce / 1000);
                            worksheetEnter.SetNumber(8 + i, 48, m1.Distorsion ? 1 : 0);

                            // Down-load checks C1D, C2D, C3D, C4D, C6D and C7D fill b 30 to 35.
                            // The deflection times 1000 goes to b 36, and its absolute ratio to
                            // the limit to b 37. That ratio is a double division, so a zero limit
                            // gives infinity or NaN rather than an exception.
                            worksheetEnter.SetNumber(8 + i, 30, profileResult.C1D); //odp

                            worksheetEnter.SetNumber(8 + i, 31, profileResult.C2D);
                            worksheetEnter.SetNumber(8 + i, 32, profileResult.C3D);
                            worksheetEnter.SetNumber(8 + i, 33, profileResult.C4D);
                            worksheetEnter.SetNumber(8 + i, 34, profileResult.C6D);
                            worksheetEnter.SetNumber(8 + i, 35, profileResult.C7D);
                            worksheetEnter.SetNumber(8 + i, 36, profileResult.DeflectionD * 1000);
                            worksheetEnter.SetNumber(8 + i, 37, Math.Abs(profileResult.DeflectionD / profileResult.LimitDeflectionD));
                            // Uplift checks C1U to C4U fill b 38 to 41. b 42 and 43 combine
                            // DeflectionU with Deflection2 through MathHelper.MaxAbs. Both ratios
                            // are made non-negative before they are compared.
                            worksheetEnter.SetNumber(8 + i, 38, profileResult.C1U); //vzd

                            worksheetEnter.SetNumber(8 + i, 39, profileResult.C2U);
                            worksheetEnter.SetNumber(8 + i, 40, profileResult.C3U);
                            worksheetEnter.SetNumber(8 + i, 41, profileResult.C4U);
                            worksheetEnter.SetNumber(8 + i, 42, Math.Abs(MathHelper.MaxAbs(profileResult.DeflectionU, profileResult.Deflection2) * 1000));
                            worksheetEnter.SetNumber(8 + i, 43, MathHelper.MaxAbs(Math.Abs(profileResult.DeflectionU / profileResult.LimitDeflectionU), Math.Abs(profileResult.Deflection2 / profileResult.LimitDeflection2)));
                            // The largest down-load and uplift My and Vz values are divided by
                            // 1000 into b 80 to 83.
                            worksheetEnter.SetNumber(8 + i, 80, testResult.maxMyD / 1000);
                            worksheetEnter.SetNumber(8 + i, 81, testResult.maxVzD / 1000);
                            worksheetEnter.SetNumber(8 + i, 82, testResult.maxMyU / 1000);
                            worksheetEnter.SetNumber(8 + i, 83, testResult.maxVzU / 1000);

                            // Wall forces are written only for walls. Each list fills at most
                            // the rows from 15 + i * 9, so a list longer than nine entries spills
                            // into the next member's block. Lcrz from all four lists shares column
                            // 31, so the last list written wins.
                            if (model.UniversalDataSystem == UniversalDataSystem.Wall)
                            {
                                // Each of the four lists uses seven b positions: down load 3 to 9,
                                // uplift 10 to 16, fire down load 17 to 23, fire uplift 24 to 30.
                                // Forces are divided by 1000 and Lcrz is multiplied by 1000. For i
                                // = 2, j = 1, the line is 34.
                                for (int j = 0; j < testResult.ExtremesWallForces.DownLoadForces.Count; j++)
                                {
                                    worksheetWall.SetNumber(15 + i * 9 + j, 3,
                                        testResult.ExtremesWallForces.DownLoadForces[j].maxN / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 4,
                                        testResult.ExtremesWallForces.DownLoadForces[j].maxVy / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 5,
                                        testResult.ExtremesWallForces.DownLoadForces[j].maxMy / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 6,
                                        testResult.ExtremesWallForces.DownLoadForces[j].odpMz / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 7,
                                        testResult.ExtremesWallForces.DownLoadForces[j].odpMy / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 8,
                                        testResult.ExtremesWallForces.DownLoadForces[j].maxMz / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 9,
                                        testResult.ExtremesWallForces.DownLoadForces[j].Qdd / 1000);

                                    worksheetWall.SetNumber(15 + i * 9 + j, 31,
                                        testResult.ExtremesWallForces.DownLoadForces[j].Lcrz * 1000);
                                }

                                for (int j = 0; j < testResult.ExtremesWallForces.UpliftForces.Count; j++)
                                {
                                    worksheetWall.SetNumber(15 + i * 9 + j, 10,
                                        testResult.ExtremesWallForces.UpliftForces[j].maxN / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 11,
                                        testResult.ExtremesWallForces.UpliftForces[j].maxVy / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 12,
                                        testResult.ExtremesWallForces.UpliftForces[j].maxMy / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 13,
                                        testResult.ExtremesWallForces.UpliftForces[j].odpMz / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 14,
                                        testResult.ExtremesWallForces.UpliftForces[j].odpMy / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 15,
                                        testResult.ExtremesWallForces.UpliftForces[j].maxMz / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 16,
                                        testResult.ExtremesWallForces.UpliftForces[j].Qdd / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 31,
                                        testResult.ExtremesWallForces.UpliftForces[j].Lcrz * 1000);
                                }

                                for (int j = 0; j < testResult.ExtremesWallForces.DownLoadForcesFR.Count; j++)
                                {
                                    worksheetWall.SetNumber(15 + i * 9 + j, 17,
                                        testResult.ExtremesWallForces.DownLoadForcesFR[j].maxN / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 18,
                                        testResult.ExtremesWallForces.DownLoadForcesFR[j].maxVy / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 19,
                                        testResult.ExtremesWallForces.DownLoadForcesFR[j].maxMy / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 20,
                                        testResult.ExtremesWallForces.DownLoadForcesFR[j].odpMz / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 21,
                                        testResult.ExtremesWallForces.DownLoadForcesFR[j].odpMy / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 22,
                                        testResult.ExtremesWallForces.DownLoadForcesFR[j].maxMz / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 23,
                                        testResult.ExtremesWallForces.DownLoadForcesFR[j].Qdd / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 31,
                                        testResult.ExtremesWallForces.DownLoadForcesFR[j].Lcrz * 1000);
                                }

                                for (int j = 0; j < testResult.ExtremesWallForces.UpliftForcesFR.Count; j++)
                                {
                                    worksheetWall.SetNumber(15 + i * 9 + j, 24,
                                        testResult.ExtremesWallForces.UpliftForcesFR[j].maxN / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 25,
                                        testResult.ExtremesWallForces.UpliftForcesFR[j].maxVy / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 26,
                                        testResult.ExtremesWallForces.UpliftForcesFR[j].maxMy / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 27,
                                        testResult.ExtremesWallForces.UpliftForcesFR[j].odpMz / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 28,
                                        testResult.ExtremesWallForces.UpliftForcesFR[j].odpMy / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 29,
                                        testResult.ExtremesWallForces.UpliftForcesFR[j].maxMz / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 30,
                                        testResult.ExtremesWallForces.UpliftForcesFR[j].Qdd / 1000);
                                    worksheetWall.SetNumber(15 + i * 9 + j, 31,
                                        testResult.ExtremesWallForces.UpliftForcesFR[j].Lcrz * 1000);
                                }
                            }

                            //Požární odolnost

                            var FireResistanceMethod = model.FireResistanceData != null ? model.FireResistanceData.FireResistanceMethod : default;
                            // A member restrained at the bottom is always exported with the
                            // temperature reduction (EFT) layout, whatever method the model
                            // selects. Without FireResistanceData the method is the default value.
                            if (m1.PurlinStability == StabilityRestriction.Bottom)
                            {
                                FireResistanceMethod = FireResistanceMethod.ResistanceDomain;
                            }

                            // When the profile has no fire result, or that result has no
                            // ProfileResult, nothing is written and b 50 to 77 stay as cleared
                            // above.
                            if (profileResult.FireResistance != null && profileResult.FireResistance.ProfileResult != null)
                            {
                                // The critical-temperature layout writes five checks plus the
                                // critical temperature, θ_m and the time divided by 60 (1800
                                // becomes 30): down load at b 50 to 57, uplift at b 64 to 71.
                                // Every other method, ResistanceDomain included, uses the
                                // six-check layout at b 58 to 63 and 72 to 77.
                                if (FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                                {
                                    worksheetEnter.SetNumber(8 + i, 50, profileResult.FireResistance.ProfileResult.C1D);
                                    worksheetEnter.SetNumber(8 + i, 51, profileResult.FireResistance.ProfileResult.C2D);
                                    worksheetEnter.SetNumber(8 + i, 52, profileResult.FireResistance.ProfileResult.C6D);
                                    worksheetEnter.SetNumber(8 + i, 53, profileResult.FireResistance.ProfileResult.C7D);
                                    worksheetEnter.SetNumber(8 + i, 54, profileResult.FireResistance.ProfileResult.C4D);
                                    worksheetEnter.SetNumber(8 + i, 55, profileResult.FireResistance.θ_critDownLoad);
                                    worksheetEnter.SetNumber(8 + i, 56, profileResult.FireResistance.θ_m);
                                    worksheetEnter.SetNumber(8 + i, 57, profileResult.FireResistance.FR_timeDownLoad / 60);

                                    worksheetEnter.SetNumber(8 + i, 64, profileResult.FireResistance.ProfileResult.C1U);
                                    worksheetEnter.SetNumber(8 + i, 65, profileResult.FireResistance.ProfileResult.C2U);
                                    worksheetEnter.SetNumber(8 + i, 66, profileResult.FireResistance.ProfileResult.C6U);
                                    worksheetEnter.SetNumber(8 + i, 67, profileResult.FireResistance.ProfileResult.C7U);
                                    worksheetEnter.SetNumber(8 + i, 68, profileResult.FireResistance.ProfileResult.C4U);
                                    worksheetEnter.SetNumber(8 + i, 69, profileResult.FireResistance.θ_critUplift);
                                    worksheetEnter.SetNumber(8 + i, 70, profileResult.FireResistance.θ_m);
                                    worksheetEnter.SetNumber(8 + i, 71, profileResult.FireResistance.FR_timeUplift / 60);
                                }
                                else //EFT
                                {
                                    worksheetEnter.SetNumber(8 + i, 58, profileResult.FireResistance.ProfileResult.C1D);
                                    worksheetEnter.SetNumber(8 + i, 59, profileResult.FireResistance.ProfileResult.C2D);
                                    worksheetEnter.SetNumber(8 + i, 60, profileResult.FireResistance.ProfileResult.C3D);
                                    worksheetEnter.SetNumber(8 + i, 61, profileResult.FireResistance.ProfileResult.C4D);
                                    worksheetEnter.SetNumber(8 + i, 62, profileResult.FireResistance.ProfileResult.C6D);
                                    worksheetEnter.SetNumber(8 + i, 63, profileResult.FireResistance.ProfileResult.C7D);

                                    worksheetEnter.SetNumber(8 + i, 72, profileResult.FireResistance.ProfileResult.C1U);
                                    worksheetEnter.SetNumber(8 + i, 73, profileResult.FireResistance.ProfileResult.C2U);
                                    worksheetEnter.SetNumber(8 + i, 74, profileResult.FireResistance.ProfileResult.C3U);
                                    worksheetEnter.SetNumber(8 + i, 75, profileResult.FireResistance.ProfileResult.C4U);
                                    worksheetEnter.SetNumber(8 + i, 76, profileResult.FireResistance.ProfileResult.C6U);
                                    worksheetEnter.SetNumber(8 + i, 77, profileResult.FireResistance.ProfileResult.C7U);
                                }
                            }

                            // The clear covers three zone lines per member: for i = 1, a = 39 to
                            // 41, b 39 to 45.
                            worksheetEnter.ClearContent(32 + i * 7, 39, 32 + i * 7 + 2, 45);
                            // Left zones whose start lies below Precision16 are taken. This
                            // includes the zone already exported on the member line.
                            var zoneList = m1.LoadWidthLeft.Where(x => x.BeginPoint.Position < GlobalConstants.Precision16).ToList();
                            // secondCounter also advances for zones that are skipped, so zone j
                            // always sits at 32 + i * 7 + j.
                            int secondCounter = 0;

                            double d1;
                            double d2;
                            double d3;
                            for (int j = 0; j < zoneList.Count; j++)
                            {
                                var zone = zoneList[j];
                                // d1 is the zone's offset from the member start, d2 its length and
                                // d3 the remainder. If GetPosition returns 0 and 0.5 for a member
                                // of length 6, then d1 = 0, d2 = 3 and d3 = 3.
                                d1 = MemberDataHelper.GetPosition(horizontal, m1, zone.BeginPoint.Position) * length;
                                d2 = (MemberDataHelper.GetPosition(horizontal, m1, zone.EndPoint.Position) - MemberDataHelper.GetPosition(horizontal, m1, zone.BeginPoint.Position)) * length;
                                d3 = length - (d2 + d1);

                                // A zone covering the whole member gives d1 + d3 = 0 within
                                // Precision10 and writes nothing here. For example, length 6 with
                                // d1 0 and d2 6 leaves d3 0.
                                if (!(d1 + d3).IsEqual(0, GlobalConstants.Precision10))
                                {
                                    // b 42 is first set to 1 and then overwritten by the switch,
                                    // so a LoadAreaType outside the three cases exports 1.
                                    worksheetEnter.SetNumber(32 + i * 7 + secondCounter, 42, 1);

                                    var pomer = zone.Distance * MemberDataHelper.GetLeftLoadWidth(model, m1, zone);
                                    switch (LoadAreasCenterTestProvider.GetLoadAreaType(model.LoadAreas, model.Geometry.Width, model.Geometry.Length, p1, p2, pomer, true))
                                    {
                                        case LoadAreaType.ZeroValue:
                                            worksheetEnter.SetNumber(32 + i * 7 + secondCounter, 42, 0);
                                            break;

                                        case LoadAreaType.Load1:
                                            worksheetEnter.SetNumber(32 + i * 7 + secondCounter, 42, 1);
                                            break;

                                        case LoadAreaType.Load2:
                                            worksheetEnter.SetNumber(32 + i * 7 + secondCounter, 42, 2);
                                            break;
                                    }
                                    worksheetEnter.SetNumber(32 + i * 7 + secondCounter, 43, pomer);

                                    // The three distances are multiplied by 1000, so the d1 0, d2
                                    // 3, d3 3 example writes 0, 3000 and 3000.
                                    worksheetEnter.SetNumber(32 + i * 7 + secondCounter, 39, d1 * 1000);
                                    worksheetEnter.SetNumber(32 + i * 7 + secondCounter, 40, d2 * 1000);
                                    worksheetEnter.SetNumber(32 + i * 7 + secondCounter, 41, d3 * 1000);
                                }

                                secondCounter++;
                            }

                            // Right zones are those ending within Precision16 of position 1 or
                            // beyond it. Their type and value go to b 44 and 45, but their
                            // distances use the same b 39 to 41 as left zones. On any line j that
                            // both lists reach, the right zone's distances replace the left
                            // zone's.
                            zoneList = m1.LoadWidthRight.Where(x => (1 - x.EndPoint.Position) < GlobalConstants.Precision16).ToList();
                            secondCounter = 0;
                            for (int j = 0; j < zoneList.Count; j++)
                            {
                                var zone = zoneList[j];
                                d1 = MemberDataHelper.GetPosition(horizontal, m1, zone.BeginPoint.Position) * length;
                                d2 = (MemberDataHelper.GetPosition(horizontal, m1, zone.EndPoint.Position) - MemberDataHelper.GetPosition(horizontal, m1, zone.BeginPoint.Position)) * length;
                                d3 = length - (d2 + d1);

                                if (!(d1 + d3).IsEqual(0, GlobalConstants.Precision10))
                                {
                                    worksheetEnter.SetNumber(32 + i * 7 + secondCounter, 44, 1);

                                    var pomer = zone.Distance * MemberDataHelper.GetRightLoadWidth(model, m1, zone);
                                    switch (LoadAreasCenterTestProvider.GetLoadAreaType(model.LoadAreas, model.Geometry.Width, model.Geometry.Length, p1, p2, pomer, false))
                                    {
                                        case LoadAreaType.ZeroValue:
                                            worksheetEnter.SetNumber(32 + i * 7 + secondCounter, 44, 0);
                                            break;

                                        case LoadAreaType.Load1:
                                            worksheetEnter.SetNumber(32 + i * 7 + secondCounter, 44, 1);
                                            break;

                                        case LoadAreaType.Load2:
                                            worksheetEnter.SetNumber(32 + i * 7 + secondCounter, 44, 2);
                                            break;
                                    }
                                    worksheetEnter.SetNumber(32 + i * 7 + secondCounter, 45, pomer);

                                    worksheetEnter.SetNumber(32 + i * 7 + secondCounter, 39, d1 * 1000);
                                    worksheetEnter.SetNumber(32 + i * 7 + secondCounter, 40, d2 * 1000);
                                    worksheetEnter.SetNumber(32 + i * 7 + secondCounter, 41, d3 * 1000);
                                }

                                secondCounter++;
                            }
                            // These points were computed and stored before
                            // GetAllResultsForLoadcases ran for this member.
                            var pointList = memberPoints[m1.Id];
                            // Only points that carry a connected member count as anchorages, meaning
                            // crossings where another member starts on this one.
                            var anchorageList = MemberDataHelper.GetMemberImportantPoints(model, m1).Where(x => x.MemberData != null).ToList();
                            secondCounter = 0;
                            // b 49 is reset to 0 and set only when there are fewer than two
                            // segments.
                            worksheetEnter.SetNumber(8 + i, 49, 0);
                            // Points are deduplicated by relative position (BeginPos / length)
                            // within Precision5 and kept only between 0 and 1 with that tolerance.
                            // Only then are they turned into segments. Each segment is used as a
                            // start (Item1), an end (Item2) and a flag (Item3).
                            var segments = UniversalModuleController.GetSegments(pointList.Distinct((x, y) => (x.BeginPos / length).IsEqual(y.BeginPos / length, GlobalConstants.Precision5)).Where(x => x.BeginPos / length > -GlobalConstants.Precision5 && x.BeginPos / length <= 1 + GlobalConstants.Precision5).ToList(), m1);
                            // With fewer than two segments, the whole length times 1000 is
                            // exported, so a length of 6 writes 6000.
                            if (segments.Count < 2)
                            {
                                worksheetEnter.SetNumber(8 + i, 49, length * 1000);
                            }

                            // The last segment is never the current one, so segments[j + 1] always
                            // exists. The current segment either starts at an anchorage or does
                            // not.
                            for (int j = 0; j < segments.Count - 1; j++)
                            {
                                var segment = segments[j];
                                // A segment starts at an anchorage when an anchorage lies at Item1
                                // within Precision5.
                                if (anchorageList.Find(x => x.BeginPos.IsEqual(segment.Item1, GlobalConstants.Precision5)) == null)
                                {
                                    var segNext = segments[j + 1];
                                    // Only a pair of flagged neighbours writes a line. For a
                                    // segment from 0 to 1.5 followed by one ending at 3, b 23 and
                                    // 34 get 1500, b 35 gets 1500, and b 36 gets type code 0.
                                    if (segment.Item3 && segNext.Item3)
                                    {
                                        //stlačené pasy
                                        worksheetEnter.SetNumber(37 + i * 11 + secondCounter, 23, segment.Item2 * 1000 - segment.Item1 * 1000);
                                        worksheetEnter.SetNumber(37 + i * 11 + secondCounter, 34, segment.Item2 * 1000 - segment.Item1 * 1000);
                                        worksheetEnter.SetNumber(37 + i * 11 + secondCounter, 35, segNext.Item2 * 1000 - segment.Item2 * 1000);
                                        worksheetEnter.SetNumber(37 + i * 11 + secondCounter, 36, 0);
                                        secondCounter++;
                                    }
                                }
                                else
                                {
                                    // načtení reakcí
                                    var anchorages = anchorageList.Where(x => x.BeginPos > segment.Item1 - GlobalConstants.Precision4 && x.BeginPos < segment.Item2 + GlobalConstants.Precision4).ToList();
                                    // dPomExArray keeps the previous anchorage's offset, so b 23
                                    // holds the gap between consecutive anchorages. With prev 0
                                    // and anchorages at 1.0 and 2.5, b 23 receives 1000 and then
                                    // 1500, while b 34 receives 1000 and 2500.
                                    double dPomExArray = 0;
                                    for (int k = 0; k < anchorages.Count; k++)
                                    {
                                        var anchorage = anchorages[k];

                                        double prev;
                                        double next;
                                        // IndexOf compares tuples by value, giving the segment's
                                        // own index. The first segment measures from its own
                                        // start, and later ones from the previous segment's end.
                                        int indexOf = segments.IndexOf(segment);
                                        if (indexOf == 0)
                                        {
                                            prev = segment.Item1;
                                            next = segments[indexOf + 1].Item2;
                                        }
                                        else
                                        {
                                            prev = segments[indexOf - 1].Item2;
                                            next = segments[indexOf + 1].Item2;
                                        }
                                        // Type code 2 marks an anchorage line. It is written again
                                        // after the reactions.
                                        worksheetEnter.SetNumber(37 + i * 11 + secondCounter, 36, 2);
                                        worksheetEnter.SetNumber(37 + i * 11 + secondCounter, 23, anchorage.BeginPos * 1000 - prev * 1000 - dPomExArray);
                                        worksheetEnter.SetNumber(37 + i * 11 + secondCounter, 34, anchorage.BeginPos * 1000 - prev * 1000);
                                        worksheetEnter.SetNumber(37 + i * 11 + secondCounter, 35, next * 1000 - anchorage.BeginPos * 1000);
                                        dPomExArray = anchorage.BeginPos * 1000 - prev * 1000;
                                        // Reactions come from the results of the member that
                                        // anchors here. Each pair of load cases is converted
                                        // through GetReactionInCrossPoint using Rz1 and Rz2.
                                        var lcResults = allResults.Find(x => x.BeamId == anchorage.MemberData.Id);
                                        var lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.VyzivaHG);
                                        double reaction = UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                        // For a wall the dead-load and transfer reactions are
                                        // written as 0.
                                        if (model.UniversalDataSystem == UniversalDataSystem.Wall)
                                        {
                                            reaction = 0;
                                        }

                                        // If PrevedeniZatizeni is missing, reaction still holds
                                        // the value just written to b 27, and that is what b 28
                                        // receives unless the system is a wall.
                                        worksheetEnter.SetNumber(37 + i * 11 + secondCounter, 27, reaction);
                                        lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.PrevedeniZatizeni);
                                        if (lcResult != null)
                                        {
                                            reaction = UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                            lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.PrevedeniDotvarek);
                                            if (lcResult != null)
                                            {
                                                reaction += UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                            }
                                        }

                                        if (model.UniversalDataSystem == UniversalDataSystem.Wall)
                                        {
                                            reaction = 0;
                                        }

                                        worksheetEnter.SetNumber(37 + i * 11 + secondCounter, 28, reaction);
                                        // b 29 is written only when the SO case exists. It then
                                        // holds SO plus PrevedeniDotvarekCisty.
                                        lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.SO);
                                        if (lcResult != null)
                                        {
                                            reaction = UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                            lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.PrevedeniDotvarekCisty);
                                            if (lcResult != null)
                                            {
                                                reaction += UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                            }
                                            worksheetEnter.SetNumber(37 + i * 11 + secondCounter, 29, reaction);
                                        }

                                        // Several cases write b 30 one after another, so the last
                                        // one present wins: Vitr300 (outside Slovakia), then
                                        // VyzivaVitrMin, VyzivaVitrMin1 and VyzivaVitrMin2, each
                                        // with its local case added when present.
                                        if (model.CountryCode != CountryCode.Sk)
                                        {
                                            lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.Vitr300);
                                            if (lcResult != null)
                                            {
                                                reaction = UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                                lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.Vitr300Misto);
                                                if (lcResult != null)
                                                {
                                                    reaction += UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                                }
                                                worksheetEnter.SetNumber(37 + i * 11 + secondCounter, 30, reaction);
                                            }
                                        }

                                        lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.VyzivaVitrMin);
                                        if (lcResult != null)
                                        {
                                            reaction = UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                            lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.VyzivaVitrMinMisto);
                                            if (lcResult != null)
                                            {
                                                reaction += UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                            }
                                            worksheetEnter.SetNumber(37 + i * 11 + secondCounter, 30, reaction);
                                        }

                                        lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.VyzivaVitrMin1);
                                        if (lcResult != null)
                                        {
                                            reaction = UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                            lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.VyzivaVitrMin1Misto);
                                            if (lcResult != null)
                                            {
                                                reaction += UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                            }
                                            worksheetEnter.SetNumber(37 + i * 11 + secondCounter, 30, reaction);
                                        }

                                        lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.VyzivaVitrMin2);
                                        if (lcResult != null)
                                        {
                                            reaction = UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                            lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.VyzivaVitrMin2Misto);
                                            if (lcResult != null)
                                            {
                                                reaction += UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                            }
                                            worksheetEnter.SetNumber(37 + i * 11 + secondCounter, 30, reaction);
                                        }

                                        // Outside Slovakia, b 31 is first written from Vitr600 and
                                        // then overwritten by VyzivaVitrMaj1 if that case exists.
                                        // For the Slovak code it holds Vitr300 plus
                                        // VyzivaVitrP300.
                                        if (model.CountryCode != CountryCode.Sk)
                                        {
                                            lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.Vitr600);
                                            if (lcResult != null)
                                            {
                                                reaction = UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                                lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.Vitr600Misto);
                                                if (lcResult != null)
                                                {
                                                    reaction += UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                                }
                                                worksheetEnter.SetNumber(37 + i * 11 + secondCounter, 31, reaction);
                                            }
                                            lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.VyzivaVitrMaj1);
                                            if (lcResult != null)
                                            {
                                                reaction = UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                                lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.Vitr600Misto);
                                                if (lcResult != null)
                                                {
                                                    reaction += UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                                }
                                                worksheetEnter.SetNumber(37 + i * 11 + secondCounter, 31, reaction);
                                            }
                                        }
                                        else
                                        {
                                            lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.Vitr300);
                                            if (lcResult != null)
                                            {
                                                reaction = UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                                lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.VyzivaVitrP300);
                                                if (lcResult != null)
                                                {
                                                    reaction += UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                                }
                                                worksheetEnter.SetNumber(37 + i * 11 + secondCounter, 31, reaction);
                                            }
                                        }

                                        // b 32 holds Z plus MistniZ and b 33 holds YMin plus
                                        // MistniYMin, each only when the base case exists.
                                        lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.Z);
                                        if (lcResult != null)
                                        {
                                            reaction = UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                            lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.MistniZ);
                                            if (lcResult != null)
                                            {
                                                reaction += UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                            }
                                            worksheetEnter.SetNumber(37 + i * 11 + secondCounter, 32, reaction);
                                        }

                                        lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.YMin);
                                        if (lcResult != null)
                                        {
                                            reaction = UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                            lcResult = GetLoadCaseResults(lcResults, TypeOfLoadCase.MistniYMin);
                                            if (lcResult != null)
                                            {
                                                reaction += UniversalModuleController.GetReactionInCrossPoint(m1, anchorage.MemberData, lcResult.Rz1, lcResult.Rz2);
                                            }
                                            worksheetEnter.SetNumber(37 + i * 11 + secondCounter, 33, reaction);
                                        }
                                        worksheetEnter.SetNumber(37 + i * 11 + secondCounter, 36, 2);
                                        // Each anchorage gets its own line, so several anchorages
                                        // in one segment use consecutive lines.
                                        secondCounter++;
                                    }
                                }
                            }
                            // Point forces are exported only when the list exists and IsLoadForces
                            // is set, and only for forces placed on this member.
                            if (model.PointForces != null)
                            {
                                if (model.IsLoadForces)
                                {
                                    // Only the forces placed on this member are included.
                                    IEnumerable<PointForce> forces = model.PointForces.Where(x => x.MemberId == m1.Id);
                                    secondCounter = 0;
                                    // The clear runs from this member's block down to a = 200. For
                                    // i = 0 it covers 115 to 200, which includes later members'
                                    // blocks before they are written.
                                    worksheetEnter.ClearContent(115 + i * 11, 23, 200, 28); //vymazání výsledků z předchozího výpočtu
                                    // Forces are positioned cumulatively: each DistanceToPrevious
                                    // adds to dactualPos, so list order defines the positions.
                                    var dactualPos = 0.0;
                                    foreach (var force in forces)
                                    {
                                        // Each non-zero value is divided by 1000 and written. A
                                        // zero value leaves its cell empty.
                                        if (!force.Value.IsEqual(0, GlobalConstants.Precision10))
                                        {
                                            worksheetEnter.SetNumber(115 + i * 11 + secondCounter, 24, force.Value / 1000);
                                        }
                                        if (!force.Value2.IsEqual(0, GlobalConstants.Precision10))
                                        {
                                            worksheetEnter.SetNumber(115 + i * 11 + secondCounter, 25, force.Value2 / 1000);
                                        }

                                        //vychozi udaje
                                        dactualPos += force.DistanceToPrevious;
                                        double posPrev = dactualPos;
                                        double posNext = length - dactualPos;
                                        // posPrev and posNext measure from the force to the
                                        // nearest segment ends on either side, ignoring ends
                                        // within 0.0001 of it. They default to the distances to
                                        // the member start and end. With length 6, segment ends 2,
                                        // 4 and 6, and a force at 3, both become 1.
                                        for (int j = 0; j < segments.Count; j++)
                                        {
                                            var segment = segments[j];
                                            if (segment.Item2 < dactualPos - 0.0001)
                                            {
                                                posPrev = dactualPos - segment.Item2;
                                            }
                                            if (segment.Item2 > dactualPos + 0.0001)
                                            {
                                                posNext = (segment.Item2 - dactualPos);
                                                break;
                                            }
                                        }

                                        // A force with both values zero still advances dactualPos
                                        // but takes no line, so the next force reuses this line.
                                        if (!force.Value.IsEqual(0, GlobalConstants.Precision10) || !force.Value2.IsEqual(0, GlobalConstants.Precision10))
                                        {
                                            if (force.LocalEffect)
                                            {
                                                worksheetEnter.SetNumber(115 + i * 11 + secondCounter, 26, 1);
                                            }
                                            // b 23 holds the step from the previous force, not the
                                            // absolute position.
                                            worksheetEnter.SetNumber(115 + i * 11 + secondCounter, 23, force.DistanceToPrevious * 1000);
                                            worksheetEnter.SetNumber(115 + i * 11 + secondCounter, 27, posPrev * 1000);
                                            worksheetEnter.SetNumber(115 + i * 11 + secondCounter, 28, posNext * 1000);
                                            secondCounter++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without results only this text is written, and the workbook is still
                        // saved and opened.
                        worksheetEnter.SetText(14, 2, "Nenašel jsem žádné výsledky. Je příklad spočítaný?");
                    }

                    workbook.SaveAs(fileName);
                    // UseShellExecute lets the operating system open the file with its associated
                    // program rather than trying to start it as an executable.
                    Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
                }
            }
            catch (Exception ex)
            {
                // Only the exception message reaches the user, and the workbook is not saved when
                // the exception happens before SaveAs.
                MessageBox.Show(ex.Message, "Export to XLS failed");
            }
        }
    }
}
