/*
 * Checks purlin spans and can write the results into an existing Excel workbook named on the
 * command line. The constructor opens that workbook with Syncfusion XlsIO, gets or creates a sheet
 * named after the upper-cased TalvedexType, and reads an option string that turns report parts on
 * or off. Derived classes supply the combination and simple calculations. The helpers here build
 * ProfileResult records, add a normal-force utilization to C1D and turn load sets into calculator
 * check parameters. The writing methods append below the sheet's used range, and Dispose saves and
 * closes the workbook at most once.
 */
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PurlinChecks
{
    /// <summary>
    /// Derived classes must be disposed so that the workbook opened in the constructor is saved and
    /// released.
    /// </summary>
    internal abstract class PurlinReportBase : ProfileCheckBase, IDisposable
    {
        protected readonly SameSpanData SpanData;

        /// <summary>
        /// ReleaseResources clears all three sheet references together with the workbook, so none
        /// of them may be used after disposal.
        /// </summary>
        protected IWorksheet CalcSheet;

        protected IWorksheet SummarySheet;

        protected IWorksheet ReportSheet;

        /// <summary>
        /// Guards ReleaseResources so the workbook is closed and the engine disposed no more than
        /// once.
        /// </summary>
        private bool isDisposed;

        private ExcelEngine excelEngine;

        private IWorkbook workbook;

        /// <summary>
        /// The constructor reads this property, so a derived override runs before the derived
        /// constructor body and must not depend on fields set there.
        /// </summary>
        protected abstract TalvedexSystem TalvedexType { get; }

        internal abstract ProfileResult[] CalculateCombinations(ProfileCheckCalculator3 calculator, InputParams inputParams, InputParams inputParams2, CombinationCritical critical, FemResultsForcesAndDeformations femResults, ProfileChars profile, int strutCount);

        internal abstract ProfileResult[] CalculateSimple(ProfileCheckCalculator3 calculator, InputParams inputParams, InputParams inputParams2, CombinationCritical critical, ProfileChars profile, int strutCount);

        /// <summary>
        /// All five flags default to true and are replaced only when the options argument is
        /// present on the command line.
        /// </summary>
        protected bool IncludeC1Data = true;

        protected bool IncludeDetailSheet = true;

        protected bool IncludeSummary = true;

        protected bool IncludeDeflection = true;

        protected bool IncludeWeights = true;

        /// <summary>
        /// The profile catalogue passed to the base class is chosen by country code.
        /// </summary>
        protected PurlinReportBase(SameSpanData spanData, CountryCode countryCode) : base(ProfilesZ.GetInstance(countryCode))
        {
            this.SpanData = spanData;
            if (CommandLineArgs.Contains(TextResources.GetText(5157), out string workbookPath, true))
            {
                // If opening the file or getting the sheet throws, the exception is swallowed and
                // ReportSheet stays null, so both writing methods then do nothing.
                try
                {
                    OpenWorkbook(workbookPath);
                    string sheetName = TalvedexType.ToString().ToUpper();
                    ReportSheet = workbook.GetOrCreateWorkSheet(sheetName, Path.GetFileName(workbookPath), false);
                }
                catch
                {
                }
            }

            if (CommandLineArgs.Contains(TextResources.GetText(5180), out string options, false))
            {
                // Lower-casing the option text lets it match the tokens regardless of the user's
                // capitalisation, as long as the tokens themselves are lower case.
                options = options.ToLower();
                // Once options are given, a part is included only if its token appears. For
                // example, options holding just one token turn the other four flags off.
                IncludeC1Data = options.Contains(TextResources.GetText(5191));
                IncludeDetailSheet = options.Contains(TextResources.GetText(5196));
                IncludeSummary = options.Contains(TextResources.GetText(5201));
                IncludeDeflection = options.Contains(TextResources.GetText(5206));
                IncludeWeights = options.Contains(TextResources.GetText(5211));
            }
        }

        public void Dispose()
        {
            ReleaseResources(true);
        }

        /// <summary>
        /// Returns true only for isChecked false with isRequested true; the other three
        /// combinations return false.
        /// </summary>
        internal bool ShouldSkipCheck(bool isChecked, bool isRequested)
        {
            if (!isChecked & isRequested)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The unsigned cast makes codes below 5 wrap to large values, so only country codes 5 and
        /// 6 use DeflectionLimit2.
        /// </summary>
        internal static double GetDeflectionLimit(SameSpanData spanData)
        {
            if ((uint)(spanData.CountryCode - 5) <= 1u)
            {
                return spanData.DeflectionLimit2;
            }

            return spanData.DeflectionLimit;
        }

        /// <summary>
        /// Starts from the default shear parameters and overrides only the distortion setting taken
        /// from the span's calculation settings.
        /// </summary>
        protected ProfileCheckCalculator3.ShearCheckParameters CreateDistortionModel()
        {
            ProfileCheckCalculator3.ShearCheckParameters parameters = ProfileCheckCalculator3.ShearCheckParameters.Default;
            parameters.Distorsion = SpanData.CalculationSettings.Distorsion;
            return parameters;
        }

        /// <summary>
        /// Computes the axial utilization as N divided by the reduction factor times the section
        /// area times the yield strength. For example, factor 0.5, area 400 and yield 350 give a
        /// resistance of 70000, so N = 7000 adds 0.1 to C1D.
        /// </summary>
        internal void AddNormalForceResult(ProfileCheckCalculator3 calculator, SameSpanData spanData, ProfileChars profile, int strutCount, bool reversed, ProfileResult result, ProfileCheckCalculator3.BucklingParameters.EtaFunction etaFunction)
        {
            // Nothing is added when normal force is disabled or zero, which also avoids a
            // pointless buckling calculation.
            if (!spanData.IsNormalForce || spanData.NormalForce == 0.0)
            {
                return;
            }

            double normalForce = spanData.NormalForce;
            double yieldStrength = ProfilesZ.GetInstance(spanData.CountryCode).Fy;
            double area = ProfileCheckCalculator3.GetSectionArea(profile);
            ProfileCheckCalculator3.BucklingParameters bucklingParameters = new ProfileCheckCalculator3.BucklingParameters();
            bucklingParameters.Struts = strutCount;
            bucklingParameters.BayLength = spanData.BayLength;
            bucklingParameters.GetEta = etaFunction;
            double resistance = calculator.CalculateReductionFactor(profile, bucklingParameters, false, null, reversed);
            resistance = resistance * area * yieldStrength;
            double utilization = normalForce / resistance;
            // The utilization is added to the existing C1D rather than replacing it. With
            // IncludeC1Data off the calculation still runs, but it adds zero.
            result.C1D += (IncludeC1Data ? utilization : 0.0);
        }

        internal void WriteLoadNote(SameSpanData spanData, bool compact)
        {
            if (ReportSheet != null)
            {
                IWorksheet sheet = this.ReportSheet;
                // When the used range has no rows, the null propagates through "+ 1" and the note
                // goes to row 2; otherwise it goes on the row after the last used one.
                int row = sheet.UsedRange.Rows.LastOrDefault()?.LastRow + 1 ?? 2;
                // The note is merged across columns 1–9 in compact mode and across 1–16 otherwise.
                sheet.Range[row, 1, row, compact ? 9 : 16].Merge(true);
                sheet[row, 1].Value = string.Format(TextResources.GetText(4962), spanData.BayLength);
            }
        }

        /// <summary>
        /// Writes one row per profile, with profiles ordered by name. Row 1 holds the headers, and
        /// they are written only while the first profile is processed.
        /// </summary>
        internal void WriteGroupedResults(IList<PurlinReportBase.ProfileGroupItem> items)
        {
            if (ReportSheet != null)
            {
                // NaN is shown as a resource text; other values are written as their absolute
                // value, after the callers scale them by 0.001.
                Func<double, string> format = (double value) => (!double.IsNaN(value)) ? Math.Abs(value).ToString() : TextResources.GetText(878);
                IWorksheet sheet = this.ReportSheet;
                // Without used rows the data starts at row 3.
                int firstRow = sheet.UsedRange.Rows.LastOrDefault()?.LastRow + 1 ?? 3;
                IEnumerable<IGrouping<ProfileChars, PurlinReportBase.ProfileGroupItem>> groups = from item in items
                                                                                                 group item by item.Profile into profileGroup
                                                                                                 orderby profileGroup.Key.Name
                                                                                                 select profileGroup;
                int i = 0;
                foreach (IGrouping<ProfileChars, PurlinReportBase.ProfileGroupItem> profileGroup in groups)
                {
                    int row = firstRow + i;
                    if (i == 0)
                    {
                        sheet[1, 1].Value = TextResources.GetText(4983);
                        sheet[1, 2].Value = TextResources.GetText(4996);
                    }

                    sheet[row, 1].Value = profileGroup.Key.Name;
                    sheet[row, 2].Value = profileGroup.Key.Values[15].ToString();
                    int j = 0;
                    // Entries of a profile are processed in ascending strut count, so j == 0 marks
                    // the entry with the fewest struts.
                    foreach (PurlinReportBase.ProfileGroupItem entry in from groupItem in profileGroup
                                                                        orderby groupItem.Struts
                                                                        select groupItem)
                    {
                        for (int k = 0; k < entry.Param.Length; k++)
                        {
                            // The first parameter set gets one header suffix and every later set
                            // gets another.
                            string suffix = ((k != 0) ? TextResources.GetText(5027) : TextResources.GetText(5034));
                            if (j == 0)
                            {
                                // Only the lowest-strut entry fills the three leading blocks, each
                                // Param.Length columns wide, starting at column 3.
                                sheet[row, 3 + 0 + k].Value = format(entry.Param[k].Qdd * 0.001);
                                sheet[row, 3 + entry.Param.Length + k].Value = format(entry.Param[k].AdditionalDeflectionLoad * 0.001);
                                sheet[row, 3 + 2 * entry.Param.Length + k].Value = format(entry.Param[k].AdditionalDeflectionLoad * 0.001);
                                if (i == 0)
                                {
                                    sheet[1, 3 + 0 + k].Value = TextResources.GetText(5041) + suffix + TextResources.GetText(5050);
                                    sheet[1, 3 + entry.Param.Length + k].Value = TextResources.GetText(5065) + suffix + TextResources.GetText(5050);
                                    sheet[1, 3 + 2 * entry.Param.Length + k].Value = TextResources.GetText(5072) + suffix + TextResources.GetText(5050);
                                    sheet[1, 3 + 0 + k].AddComment().Text = string.Format(TextResources.GetText(5081), entry.Struts);
                                    sheet[1, 3 + entry.Param.Length + k].AddComment().Text = string.Format(TextResources.GetText(5081), entry.Struts);
                                    sheet[1, 3 + 2 * entry.Param.Length + k].AddComment().Text = string.Format(TextResources.GetText(5081), entry.Struts);
                                }
                            }

                            // Each strut count gets its own block after the leading ones. With two
                            // parameter sets and one strut, the block starts at 3 + 4 × 2 = 11 and
                            // covers columns 11 and 12; with zero struts it covers 9 and 10, right
                            // after the leading blocks in columns 3–8.
                            sheet[row, 3 + (3 + entry.Struts) * entry.Param.Length + k].Value = format(entry.Param[k].Qud * 0.001);
                            if (i == 0)
                            {
                                sheet[1, 3 + (3 + entry.Struts) * entry.Param.Length + k].Value = string.Format(TextResources.GetText(5132), entry.Struts, suffix);
                                sheet[1, 3 + (3 + entry.Struts) * entry.Param.Length + k].AddComment().Text = string.Format(TextResources.GetText(5081), entry.Struts);
                            }
                        }

                        j++;
                    }

                    i++;
                }
            }
        }

        /// <summary>
        /// The deflection limits are the bay length divided by the limit ratio; for example, bay
        /// 6000 and ratio 200 give 30. The D and U limits always use DeflectionLimit, while the
        /// third follows GetDeflectionLimit's country rule.
        /// </summary>
        protected static ProfileResult BuildProfileResult(SameSpanData spanData, ProfileChars profile, int strutCount, double height, double unitWeight, double totalWeight)
        {
            double bayLength = spanData.BayLength;
            return new ProfileResult
            {
                Profile = profile.Name,
                ProfileType = profile.Type,
                Name = profile.Name,
                ProfileHeight = height,
                UnitWeight = unitWeight,
                StrutsCount = strutCount,
                TotalWeight = totalWeight,
                LimitDeflectionD = bayLength / spanData.DeflectionLimit,
                LimitDeflectionU = bayLength / spanData.DeflectionLimit,
                LimitDeflection2 = bayLength / GetDeflectionLimit(spanData),
                StrutsType = ProfileCheckCalculator2.GetLabel(height, spanData.LoadWidth)
            };
        }

        /// <summary>
        /// Select is lazy, so the parameters are built each time the result is enumerated. Each
        /// load set becomes one check parameter object with the shared settings applied.
        /// </summary>
        internal static IEnumerable<ProfileCheckCalculator3.CheckParameters> ConvertRows(IEnumerable<PurlinReportBase.LoadSet> rows, ProfileChars profile, SameSpanDataCalculationSettings calcSettings, bool isReversed, ProfileCheckCalculator3.BetaFireResistanceFunc checkKind, int strutCount)
        {
            return rows.Select((PurlinReportBase.LoadSet row) =>
            {
                ProfileCheckCalculator3.CheckParameters parameters = new ProfileCheckCalculator3.CheckParameters();
                parameters.AlphaZg = calcSettings.AlphaZg;
                parameters.C1 = row.Moment;
                parameters.C2 = row.Shear;
                parameters.C3 = row.Axial;
                parameters.CheckedConditions = calcSettings.CheckedConditions;
                parameters.Psi = row.Reaction;
                // A reversed span flips the sign of this profile value.
                parameters.Zg = profile[(ProfileChar)14] * (isReversed ? (-1) : 1);
                parameters.Distorsion = calcSettings.Distorsion;
                parameters.GetBetaFireResistance = checkKind;
                parameters.Struts = strutCount;
                return parameters;
            });
        }

        /// <summary>
        /// Closes the workbook with saving, disposes the engine and clears every sheet reference.
        /// The flag is set even when no workbook was opened, so later calls return at once.
        /// </summary>
        protected virtual void ReleaseResources(bool disposing)
        {
            if (isDisposed)
            {
                return;
            }

            if (workbook != null)
            {
                workbook.Close(true);
                excelEngine.Dispose();
                workbook = null;
                excelEngine = null;
                CalcSheet = null;
                SummarySheet = null;
                ReportSheet = null;
            }

            isDisposed = true;
        }

        /// <summary>
        /// Creates the engine on first use and opens a file only when no workbook is open yet. A
        /// second call with another file name leaves the first workbook in place.
        /// </summary>
        private void OpenWorkbook(string fileName)
        {
            if (excelEngine == null)
            {
                excelEngine = new ExcelEngine();
            }

            if (workbook == null)
            {
                IApplication excel = excelEngine.Excel;
                workbook = excel.Workbooks.Open(fileName, (ExcelOpenType)6, (ExcelParseOptions)2);
            }
        }

        /// <summary>
        /// Pairs a profile and strut count with the input parameter sets whose loads
        /// WriteGroupedResults reports; items are grouped by Profile.
        /// </summary>
        internal sealed class ProfileGroupItem
        {
            private InputParams[] param;

            private ProfileChars profile;

            private int struts;

            public InputParams[] Param
            {
                get { return param; }
                set
                {
                    param = value;
                }
            }

            public ProfileChars Profile
            {
                get { return profile; }
                set
                {
                    profile = value;
                }
            }

            public int Struts
            {
                get { return struts; }
                set
                {
                    struts = value;
                }
            }
        }

        /// <summary>
        /// Forces for one load case: ConvertRows maps Moment to C1, Shear to C2, Axial to C3 and
        /// Reaction to Psi.
        /// </summary>
        internal struct LoadSet
        {
            public double Moment;

            public double Shear;

            public double Axial;

            public double Reaction;

            public LoadSet(double moment, double shear, double axial, double reaction)
            {
                Moment = moment;
                Shear = shear;
                Axial = axial;
                Reaction = reaction;
            }
        }
    }
}
