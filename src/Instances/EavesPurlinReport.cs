/*
 * Builds the HTML calculation report for one eaves beam and saves it through the base report
 * builder. BuildReport is the entry point. It stores the beam data in _Purlin and then appends
 * chapters to a single StringBuilder in a fixed order: input data with a rendered scene, a
 * dimensions and loads table, optional sandwich panel data, a picture of the caller's UI element,
 * profile utilization, optional fire resistance, load data, combinations, reactions and notes.
 * Several helpers and the WriteNotes override read _Purlin, so they only give meaningful output
 * while BuildReport is running. The utilization chapter fills a list of critical combination
 * indices that the fire resistance and combination chapters read afterwards, so that order of
 * steps must be kept.
 */
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.Common;
using Pelvilor.Common.Converters;
using Pelvilor.Common.Html;
using Pelvilor.Common.Profiles;
using Pelvilor.Common.Report;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Purlins.Report;
using R = Pelvilor.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;

namespace Instances
{
    /// <summary>
    /// Report builder for a single eaves beam. The base class supplies the shared chapter writers
    /// (combinations, reactions, fire resistance, notes), the formatting helpers, image generation
    /// and Save, all of which are used here.
    /// </summary>
    internal class EavesPurlinReport : PurlinsReportBuilderBase
    {
        private const string c_eaveWIndBean = "EavesBeam.png";
        private const string c_eaveWindDetail1 = "EavesDetail.png";
        private const string _CriteriaChapterId = "Criteria";
        private const string _CombiDescriptionChapterId = "CombiDescription";
        private const string _ProfileUtilizationUlsSlsChapterId = "ProfileUtilizationUlsSls";
        private const string _ProfileUtilizationUlsSlsTableChapterId = "ProfileUtilizationUlsSlsTable";
        private const string _SumEavesChapterId = "SumEaves";
        private const string _SumEavesTableChapterId = "SumEavesTable";
        private const string _SumSendwichPanelId = "SendwichPanel";
        /// <summary>
        /// The beam being reported. BuildReport assigns it first, and WriteSandwichPanelTable,
        /// WriteProfileUtilizationHeader, CriteriaValueRow, GenerateEaveDataImage and WriteNotes
        /// read it without taking it as a parameter.
        /// </summary>
        private EavesData _Purlin;
        private const string c_dimensionsImage1 = "Dimensions";
        private const string c_sameSpanDataSimpleImage = "SameSpanDataSimple.png";
        /// <summary>
        /// Format template for an img element. Its src is the same file name that was passed to
        /// GenerateImage, so the rendered file and its HTML reference have to use identical names.
        /// </summary>
        private const string _ImgTemplate = "<img src=\"{0}\" />";
        /// <summary>
        /// Fixed file name for the eaves picture. WriteEavesPicture passes it to the image renderer
        /// and also writes it into the img tag.
        /// </summary>
        private const string ImageEave01TempFileName = "Eave01.png";
        /// <summary>
        /// Fixed file name for the scene image written in the input data chapter.
        /// GenerateEaveDataImage uses it both for rendering and in the img tag.
        /// </summary>
        private const string SameSpanData04TempFileName = "SameSpanData04.png";
    
        /// <summary>
        /// Passes the output file name and the culture to the base builder. That culture is later
        /// exposed as Culture and used for chapter headers and for number formatting in the load
        /// data table.
        /// </summary>
        public EavesPurlinReport(string eaveFileName, System.Globalization.CultureInfo culture)
            : base(eaveFileName, culture)
        {
        }

        /// <summary>
        /// The report view's refresh: hands back the page this builder last saved (it keeps no
        /// inputs to build it again).
        /// </summary>
        public void GetReportCommands(DateTime date, ReportActionType actionType, Action<string> onCompleted) =>
            onCompleted?.Invoke(System.IO.Path.Combine(OutputDir, OutputFileName));

        /// <summary>
        /// Assembles the whole report and returns whatever Save returns for the finished HTML text.
        /// Each pair in criticalCombinations holds a critical and a second critical combination.
        /// The whole list goes to the extreme combination lookup, but the reactions chapter
        /// receives only the first item of each pair. The results object is read as
        /// ISameSpanResults to get the reactions.
        /// </summary>
        public string BuildReport(EavesData purlin, IList<TypeOfLoadCase> loadCases, IList<(CombinationCritical CriticalComb, CombinationCritical SecondCriticalComb)> criticalCombinations,
            IUserInfo userInfo, ProjectInfo projectInfo, IProject project, ICheckResults results, ProfileResult profileResult, UIElement image)
        {
            // This has to be set before any helper below runs, because those helpers read the beam
            // through the field rather than through a parameter.
            _Purlin = purlin;
            StringBuilder fullReport = new StringBuilder();
            // The document is opened in layers: html, head with the eaves menu title, body, and
            // then a header/footer table that holds the project header. The matching End calls at
            // the end of the method close them in reverse order.
            fullReport.AppendLine(HtmlHelper.BeginHtml());
            fullReport.AppendLine(HtmlHelper.Head(R.Strings.MenuEaves, Culture));
            fullReport.AppendLine(HtmlHelper.BeginBody());
            string header = CreateHeader(userInfo, projectInfo, project, purlin.ProjectNote);
            fullReport.AppendLine(HtmlHelper.BeginHeaderFooterTable(header));
            var fr = "";
            // The title suffix is added only when fire resistance data exists and its type is not
            // None. In that case the heading reads as the caption followed by " - " and the fire
            // resistance type text. Otherwise fr stays empty.
            if (purlin.FireResistanceData != null)
            {
                if (purlin.FireResistanceData.FireResistanceType != FireResistanceType.None)
                {
                    fr = " - " + GetFR_Type(purlin.FireResistanceData);

                }
            }
            fullReport.AppendLine(HtmlHelper.Header1(GetString(R.Strings.CaptionDataGE) + fr));
            // The country code is written before any chapter. Many later values, such as labels,
            // material text and the load table layout, depend on purlin.CountryCode.
            WriteCountryCode(purlin.CountryCode, fullReport);
            // Each chapter is enclosed in a StartBlockNoBreak/EndBlockNoBreak pair, and every
            // Start has its matching End before the next chapter begins.
            fullReport.AppendLine(HtmlHelper.StartBlockNoBreak);
            // Only the profile name from the result is passed here. The chapter writes captions
            // and the rendered eaves scene.
            WriteSameSpanDataChapter(purlin, profileResult.Profile, fullReport);
            fullReport.AppendLine(HtmlHelper.EndBlockNoBreak);
            fullReport.AppendLine(HtmlHelper.StartBlockNoBreak);
            fullReport.AppendLine(HtmlHelper.ChapterHeader(2,
                GetString(R.Strings.EavesProfileDimensions) + " - ",
                "Dimensions",
                false, false, this.Culture));
            fullReport.AppendLine(HtmlHelper.BeginChapterContent("Dimensions", false));
            // The struts count from the profile result becomes the count value in the dimensions
            // table.
            int numberOfStutunals = profileResult.StrutsCount;
            GenerateEavesTableReport(purlin, numberOfStutunals, fullReport);
            fullReport.AppendLine(HtmlHelper.EndChapterContent());
            fullReport.AppendLine(HtmlHelper.EndChapter());
            fullReport.AppendLine(HtmlHelper.EndBlockNoBreak);
            // This adds output only when the beam is stabilized by PUR/PIR or MW panels. For every
            // other stability setting nothing is written.
            WriteSandwichPanelChapter(purlin, profileResult, fullReport);

            // Picture - Eaves
            fullReport.AppendLine(HtmlHelper.BeginChapter(""));
            // Renders the UI element supplied by the caller into an image file and places it in an
            // untitled chapter.
            WriteEavesPicture(image, fullReport);
            fullReport.AppendLine(HtmlHelper.EndChapter());
            fullReport.AppendLine(HtmlHelper.NewLine);
            // Profile Utilization By Eaves
            fullReport.AppendLine(HtmlHelper.StartBlockNoBreak);
            fullReport.AppendLine(HtmlHelper.ChapterHeader(2,
                GetString(R.Strings.EaveResults) + " - ",
                "ProfileUtilizationUlsSlsTable",
               false, false, this.Culture));
            fullReport.AppendLine(HtmlHelper.BeginChapterContent("ProfileUtilizationUlsSlsTable", false));
            // Starts empty. GenerateProfilesReport fills it through AddCriticalCombinationsIndex,
            // and the fire resistance and combination chapters below then read the same list
            // instance, so it must be filled before they run.
            IList<int> criticalCombinationsIndex = new List<int>();
            GenerateProfilesReport(purlin, profileResult, fullReport, criticalCombinationsIndex);

            fullReport.AppendLine(HtmlHelper.EndChapterContent());
            fullReport.AppendLine(HtmlHelper.EndChapter());
            fullReport.AppendLine(HtmlHelper.EndBlockNoBreak);

            fullReport.AppendLine(HtmlHelper.PageBreak);
            // The fire resistance chapter is written only when the fire data reports
            // IsFireResistance. It receives a single result entry, the list of critical indices
            // gathered above, and three visibility flags.
            if (_Purlin.FireResistanceData.IsFireResistance())
            {
                // A single tuple: this beam's profile result, the results caption, and an empty
                // third string.
                var profileResults = new List<(ProfileResult, string, string)>
                {
                    (profileResult, this.GetString(R.Strings.CaptionResultsGE),  string.Empty)
                };

                // Three flags in a fixed position order. Their meaning is defined by
                // WriteFireResistanceChapter, which consumes them together with profileResults.
                var visibilities = new List<bool>
                {
                    true,
                    true,
                    false
                };

                this.WriteFireResistanceChapter(fullReport, criticalCombinationsIndex,
                    purlin.FireResistanceData, purlin.CountryCode, profileResults, visibilities);
            }

            fullReport.AppendLine(HtmlHelper.NewLine);
            WriteLoadData(fullReport);
            fullReport.AppendLine(HtmlHelper.NewLine);
            fullReport.AppendLine(HtmlHelper.StartBlockNoBreak);
            // With extended input, either accidental snow case 1 or case 2 marks the design as
            // accidental. Otherwise only case 1 counts. For example, IsExtendedInput false, Acc1
            // false and Acc2 true gives false.
            bool accidental = false;
            if (purlin.IsExtendedInput)
                accidental = purlin.IsSnowLoadAcc1 || purlin.IsSnowLoadAcc2;
            else
                accidental = purlin.IsSnowLoadAcc1;
            // Because && binds tighter than ||, IsAccidental is accidental OR (fire data present
            // AND fire type not None). So a fire resistance type alone also makes the combinations
            // accidental. The extreme combinations are looked up from the full pair list together
            // with the indices collected above.
            WriteCombiDescriptionChapter(purlin.CountryCode, new CriticalCombinationsReport
            {
                IsAccidental = accidental || purlin.FireResistanceData != null && purlin.FireResistanceData.FireResistanceType != FireResistanceType.None,
                Altitude = purlin.SnowData.Altitude,
                CriticalCombinationsIndex = criticalCombinationsIndex,
                CriticalCombinationsDouble = CriticalCombinationsReport.GetExtremeCombinationCriticals(purlin.CombinationsAndLoadCases, criticalCombinations, criticalCombinationsIndex)
            }, purlin.CombinationsAndLoadCases, loadCases, fullReport, false);
            // The reactions chapter is written only when reactions exist and they carry
            // per-load-case reactions. If either is null, the chapter is skipped.
            var sameSpanResults = results as ISameSpanResults;
            if (sameSpanResults.Reactions != null)
            {
                if (sameSpanResults.Reactions.ReactionsLoadCase != null)
                {
                    // The reactions chapter expects a map from profile number to name. With a
                    // single eaves profile, that is just key 1 mapped to this profile.
                    IDictionary<int, string> profiles = new Dictionary<int, string>();
                    profiles.Add(1, profileResult.Profile);
                    // Only the first critical combination of each pair is passed. The null
                    // argument leaves the parameter in that position unset for this report.
                    WriteReactionChapter(purlin.CountryCode, purlin.CombinationsAndLoadCases,
                        criticalCombinations.Select(c => c.CriticalComb).ToList(), loadCases,
                        sameSpanResults.Reactions.ReactionsLoadCase, null, profiles, fullReport, false);
                }
            }
            fullReport.AppendLine(HtmlHelper.EndBlockNoBreak);
            fullReport.AppendLine(HtmlHelper.NewLine);
            fullReport.AppendLine(HtmlHelper.StartBlockNoBreak);
            // The notes chapter comes from the base builder. The WriteNotes override below
            // supplies its eaves-specific list items.
            WriteNotesChapter(fullReport);
            fullReport.AppendLine(HtmlHelper.EndBlockNoBreak);
            // Closes the header/footer table, body and html in the reverse order of how they were
            // opened at the start.
            fullReport.AppendLine(HtmlHelper.EndHeaderFooterTable());
            fullReport.AppendLine(HtmlHelper.EndBody());
            fullReport.AppendLine(HtmlHelper.EndHtml());
            var reportContent = fullReport.ToString();
            // The report is saved under the OutputFileName property. GetReportCommands later
            // points back to this saved file in OutputDir.
            return Save(reportContent, OutputFileName);
        }

        /// <summary>
        /// Writes the sandwich panel chapter only for the two panel stability types. It picks the
        /// PUR/PIR data set or the MW data set to match the stability, and passes the single
        /// profile result as a one-element array.
        /// </summary>
        private void WriteSandwichPanelChapter(EavesData purlin, ProfileResult profileResult, StringBuilder sb)
        {
            if (purlin.PurlinStability == StabilityRestriction.PanelsPUR_PIR || purlin.PurlinStability == StabilityRestriction.PanelsMW)
            {
                sb.AppendLine(HtmlHelper.NewLine);
                sb.AppendLine(HtmlHelper.ChapterHeader(2,
                    GetString(StringTable.DecodeString(22037)),
                    StringTable.DecodeString(31957),
                    false, false, this.Culture));
                sb.AppendLine(HtmlHelper.BeginChapter(""));
                sb.AppendLine(HtmlHelper.BeginChapterContent(StringTable.DecodeString(31957), false));
                // Only the data set that matches the selected panel type is shown. The other set
                // on the beam is ignored.
                SandwichPanelData sandwichPanelData = purlin.PurlinStability == StabilityRestriction.PanelsPUR_PIR
                    ? purlin.SandwichPanelDataPUR
                    : purlin.SandwichPanelDataMW;
                WriteSandwichPanelData(sandwichPanelData, purlin.PurlinStability, sb, new[] { profileResult });
                sb.AppendLine(HtmlHelper.EndChapterContent());
                sb.AppendLine(HtmlHelper.EndChapter());
            }
        }

        /// <summary>
        /// Wraps the load data table in a titled chapter block. The table itself reads _Purlin, so
        /// this must run during BuildReport.
        /// </summary>
        private void WriteLoadData(StringBuilder sb)
        {
            sb.AppendLine(HtmlHelper.StartBlockNoBreak);
            sb.AppendLine(HtmlHelper.ChapterHeader(2,
                GetString(StringTable.DecodeString(23635)),
                StringTable.DecodeString(23672),
                false, false, this.Culture));
            sb.AppendLine(HtmlHelper.BeginChapter(""));
            sb.AppendLine(HtmlHelper.BeginChapterContent(StringTable.DecodeString(23672), false));
            WriteSandwichPanelTable(sb);
            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());
            sb.AppendLine(HtmlHelper.EndBlockNoBreak);
        }

        /// <summary>
        /// Writes a three-column table. Each body row holds a label part, a nested table with one
        /// formula line per inner row, and a value cell. The literal numbers 1 and 0.5 are
        /// formatted with Culture, so their decimal separator follows the report language. The last
        /// rows depend on the beam's stability and fire resistance method.
        /// </summary>
        protected void WriteSandwichPanelTable(StringBuilder sb)
        {
            sb.AppendLine(HtmlHelper.BeginTable());
            sb.AppendLine(HtmlHelper.BeginTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat(HtmlHelper.HeaderCell1Template, GetString(StringTable.DecodeString(23714)));
            sb.AppendFormat(HtmlHelper.HeaderCell1Template, GetString(StringTable.DecodeString(23731)));
            sb.AppendFormat(HtmlHelper.HeaderCell1Template, GetString(StringTable.DecodeString(23756)));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableBody());

            // The first three rows share one structure: an opening fragment, a nested table of
            // three lines, a closing fragment, and a localized value cell.
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.Append(StringTable.DecodeString(23787));
            sb.Append(StringTable.DecodeString(23810));
            sb.Append(HtmlHelper.BeginTable(StringTable.DecodeString(23819), null));
            sb.Append(HtmlHelper.BeginTableRow());
            // The first nested line is made by putting a formatted number between two text
            // fragments, rather than using a single template.
            sb.Append(StringTable.DecodeString(31984) + 1.ToString(StringTable.DecodeString(32396), Culture) + StringTable.DecodeString(24474));
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append(StringTable.DecodeString(27953));
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append(StringTable.DecodeString(32401));
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.EndTable());
            sb.Append(StringTable.DecodeString(24474));
            sb.AppendFormat(HtmlHelper.GetValueCell1(), GetString(StringTable.DecodeString(32669)));
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.Append(StringTable.DecodeString(24557));
            sb.Append(StringTable.DecodeString(23810));
            sb.Append(HtmlHelper.BeginTable(StringTable.DecodeString(23819), null));
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append(StringTable.DecodeString(32702) + 1.ToString(StringTable.DecodeString(32396), Culture) + StringTable.DecodeString(24474));
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append(StringTable.DecodeString(24752));
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append(StringTable.DecodeString(24819));
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.EndTable());
            sb.Append(StringTable.DecodeString(24474));
            sb.AppendFormat(HtmlHelper.GetValueCell1(), GetString(StringTable.DecodeString(32862)));
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.Append(StringTable.DecodeString(24939));
            sb.Append(StringTable.DecodeString(23810));
            sb.Append(HtmlHelper.BeginTable(StringTable.DecodeString(23819), null));
            sb.Append(HtmlHelper.BeginTableRow());
            // This line inserts two culture-formatted numbers, 1 and 0.5, between three text
            // fragments with string.Concat.
            sb.Append(string.Concat(
                StringTable.DecodeString(32897),
                1.ToString(StringTable.DecodeString(32396), Culture),
                StringTable.DecodeString(33517),
                0.5.ToString(StringTable.DecodeString(32396), Culture),
                StringTable.DecodeString(33590)));
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append(StringTable.DecodeString(25698));
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append(StringTable.DecodeString(25964));
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.EndTable());
            sb.Append(StringTable.DecodeString(24474));
            sb.AppendFormat(HtmlHelper.GetValueCell1(), GetString(StringTable.DecodeString(33635)));
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            // The fourth row depends on stability. NonRestrained and both panel types use the
            // nested-table form. Every other stability value gets a formula built with
            // FormulaBuilder instead.
            var stability = _Purlin.PurlinStability;
            bool isStabilizedOrNone = stability == StabilityRestriction.NonRestrained
                || stability == StabilityRestriction.PanelsPUR_PIR
                || stability == StabilityRestriction.PanelsMW;
            if (isStabilizedOrNone)
            {
                sb.Append(StringTable.DecodeString(26375));
                sb.Append(StringTable.DecodeString(23810));
                sb.Append(HtmlHelper.BeginTable(StringTable.DecodeString(23819), null));
                sb.Append(HtmlHelper.BeginTableRow());
                sb.Append(StringTable.DecodeString(33678) + 1.ToString(StringTable.DecodeString(32396), Culture) + StringTable.DecodeString(24474));
                sb.Append(HtmlHelper.EndTableRow());
                sb.Append(HtmlHelper.BeginTableRow());
                sb.Append(StringTable.DecodeString(34310));
                sb.Append(HtmlHelper.EndTableRow());
                sb.Append(HtmlHelper.BeginTableRow());
                sb.Append(StringTable.DecodeString(34642));
                sb.Append(HtmlHelper.EndTableRow());
                sb.Append(HtmlHelper.EndTable());
                sb.Append(StringTable.DecodeString(24474));
                sb.AppendFormat(HtmlHelper.GetValueCell1(), GetString(StringTable.DecodeString(35070)));
            }
            else
            {
                // The fluent calls add parts left to right. Each Fraction takes a numerator part
                // and a denominator part. A Chain places several parts side by side, and a
                // SubValue is a symbol with a subscript. WriteFormula renders the result into the
                // row template on the AppendFormat below.
                var formula = new FormulaBuilder()
                    .Fraction(
                        new SubValue(StringTable.DecodeString(27456), StringTable.DecodeString(27459)),
                        new Chain(new IFormulaPart[]
                        {
                            new SubValue(StringTable.DecodeString(35140), StringTable.DecodeString(35143)),
                            new SubValue(StringTable.DecodeString(27456), StringTable.DecodeString(35146)),
                            new Constant(StringTable.DecodeString(35151)),
                            new SubValue(StringTable.DecodeString(35154), StringTable.DecodeString(35157))
                        }))
                    .Constant(StringTable.DecodeString(27483))
                    .SubValue(StringTable.DecodeString(35162), StringTable.DecodeString(35165))
                    .Fraction(
                        new Chain(new IFormulaPart[]
                        {
                            new SubValue(StringTable.DecodeString(4144), StringTable.DecodeString(27486)),
                            new Constant(StringTable.DecodeString(27483)),
                            new Chain(new IFormulaPart[]
                            {
                                new SubValue(StringTable.DecodeString(35170), StringTable.DecodeString(27486))
                            })
                        }),
                        new Chain(new IFormulaPart[]
                        {
                            new SubValue(StringTable.DecodeString(35140), StringTable.DecodeString(35175)),
                            new SubValue(StringTable.DecodeString(4144), StringTable.DecodeString(35180)),
                            new Constant(StringTable.DecodeString(35151)),
                            new SubValue(StringTable.DecodeString(35154), StringTable.DecodeString(35157))
                        }))
                    .Constant(StringTable.DecodeString(27483))
                    .SubValue(StringTable.DecodeString(35162), StringTable.DecodeString(35165))
                    .Fraction(
                        new Chain(new IFormulaPart[]
                        {
                            new SubValue(StringTable.DecodeString(4144), StringTable.DecodeString(35189)),
                            new Constant(StringTable.DecodeString(27483)),
                            new Chain(new IFormulaPart[]
                            {
                                new SubValue(StringTable.DecodeString(35170), StringTable.DecodeString(35189))
                            })
                        }),
                        new Chain(new IFormulaPart[]
                        {
                            new SubValue(StringTable.DecodeString(4144), StringTable.DecodeString(35198)),
                            new Constant(StringTable.DecodeString(35151)),
                            new SubValue(StringTable.DecodeString(35154), StringTable.DecodeString(35157))
                        }))
                    .Constant(StringTable.DecodeString(27495))
                    .Constant(StringTable.DecodeString(27504));
                // The row template takes the localized label as argument 0 and the rendered
                // formula HTML as argument 1.
                sb.AppendFormat(StringTable.DecodeString(27323), GetString(StringTable.DecodeString(35113)), HtmlHelper.WriteFormula(formula));
            }
            sb.AppendLine(HtmlHelper.EndTableRow());

            // Fire rows are added only when fire resistance applies. The CriticalTemperature
            // method gets one row and the ResistanceDomain method another. Since the method has a
            // single value, at most one of them is written, and any other method adds no row.
            if (_Purlin.FireResistanceData.IsFireResistance())
            {
                if (_Purlin.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                {
                    sb.AppendLine(HtmlHelper.BeginTableRow());
                    sb.Append(StringTable.DecodeString(35207));
                    sb.Append(StringTable.DecodeString(23810));
                    sb.Append(HtmlHelper.BeginTable(StringTable.DecodeString(23819), null));
                    sb.Append(HtmlHelper.BeginTableRow());
                    sb.Append(StringTable.DecodeString(35230));
                    sb.Append(HtmlHelper.EndTableRow());
                    sb.Append(HtmlHelper.EndTable());
                    sb.Append(StringTable.DecodeString(24474));
                    sb.AppendFormat(HtmlHelper.GetValueCell1(), GetString(StringTable.DecodeString(35438)));
                    sb.AppendLine(HtmlHelper.EndTableRow());
                }
                if (_Purlin.FireResistanceData.FireResistanceMethod == FireResistanceMethod.ResistanceDomain)
                {
                    sb.AppendLine(HtmlHelper.BeginTableRow());
                    sb.Append(StringTable.DecodeString(35491));
                    sb.Append(StringTable.DecodeString(23810));
                    sb.Append(HtmlHelper.BeginTable(StringTable.DecodeString(23819), null));
                    sb.Append(HtmlHelper.BeginTableRow());
                    sb.Append(StringTable.DecodeString(35514));
                    sb.Append(HtmlHelper.EndTableRow());
                    sb.Append(HtmlHelper.EndTable());
                    sb.Append(StringTable.DecodeString(24474));
                    sb.AppendFormat(HtmlHelper.GetValueCell1(), GetString(StringTable.DecodeString(35438)));
                    sb.AppendLine(HtmlHelper.EndTableRow());
                }
            }
            // Closes the body and the outer table. The nested tables were already closed row by
            // row.
            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());
        }

        /// <summary>
        /// Renders the element at a fixed 600 by 350 into the eaves picture file, then references
        /// that same file name in an img tag.
        /// </summary>
        private void WriteEavesPicture(UIElement eavesPicture, StringBuilder fullReport)
        {
            GenerateImage(eavesPicture, 600, 350, ImageEave01TempFileName);
            fullReport.AppendFormat(_ImgTemplate, ImageEave01TempFileName);
        }

        /// <summary>
        /// Fills an eaves view model with the caption (the beam length formatted into the simple
        /// view caption resource), the up-only view, hidden snow drifts and placement, the profile
        /// name and the material text. The chapter headers below read its caption fields. The scene
        /// image is then rendered from _Purlin rather than from data.
        /// </summary>
        private void WriteSameSpanDataChapter(EavesData data, string profile, StringBuilder fullReport)
        { 
            var viewModel = CreateEaveDataViewModel();
            FillSameSpanDataSimpleViewModel(viewModel, string.Format(R.Strings.EavesSimpleViewCaption, data.BeamLength));
            FillUpOnly(viewModel);
            HideSnowDrifts(viewModel);
            HidePlacement(viewModel);
            FillProfileNameInSvg(viewModel, GetProfileNameInImage(profile,GetString(R.Strings.MenuEaves)));
            // The material text uses the yield strength Fy taken from the ProfilesZ instance for
            // the beam's country, cast to Profiles.
            FillMaterialText(viewModel, GetMaterialFullText(data.CountryCode, ((Profiles)ProfilesZ.GetInstance(data.CountryCode)).Fy));
            var v = viewModel;
            fullReport.AppendLine(HtmlHelper.ChapterHeader(2, v.CommonData.Caption,
                "SameSpanData",
                false, false, this.Culture, null));
            // The additional caption header is written only when one is set. The caption header
            // and the ProfileA header are always written.
            if (v.CommonData.AdditionalCaption != null)
                fullReport.AppendLine(HtmlHelper.ChapterHeader(2, v.CommonData.AdditionalCaption, "SameSpanData",
                    false, false, this.Culture, null));
            fullReport.AppendLine(HtmlHelper.ChapterHeader(2, v.CommonData.ProfileA, "SameSpanData",
                    false, false, this.Culture, null));
            var builder = new PurlinSceneBuilder();
            // The scene builder's CreateEavesView method is passed as a delegate, so the image is
            // created inside GenerateEaveDataImage using _Purlin.
            GenerateEaveDataImage(fullReport, builder.CreateEavesView, SameSpanData04TempFileName, 80);
        }
        /// <summary>
        /// Calls the image delegate with _Purlin, renders the result 700 wide at the given height,
        /// and references the file in an img tag. The height is truncated to an int, so 80.0
        /// becomes 80 and 80.9 would also become 80.
        /// </summary>
        private void GenerateEaveDataImage(StringBuilder fullReport, Func<EavesData, UIElement> getImage,
            string fileName, double height)
        {
            var image = getImage(_Purlin);
            var imageHeight = height;
            GenerateImage(image, 700, (int)imageHeight, fileName);
            fullReport.AppendFormat(_ImgTemplate, fileName);
        }

        /// <summary>
        /// Builds the dimensions table. In each row, a beam property pair comes first, then a roof
        /// load pair, then either a wall load pair, gutter data or padding cells. The roof and wall
        /// loads come from EavesDataTools. Some cells appear only for certain countries, for
        /// accidental snow or for gutters. A separate snow drift table follows when any drift case
        /// applies.
        /// </summary>
        private void GenerateEavesTableReport(EavesData purlin, int no, StringBuilder sb)
        {
            var roofLoad = EavesDataTools.GetRoofLoad(purlin);
            var wallLoad = EavesDataTools.GetWallLoad(purlin);
            sb.AppendLine(HtmlHelper.BeginTable());
            sb.AppendLine(HtmlHelper.BeginTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat(HtmlHelper.GetTableHeaderCell(), GetString(R.Strings.EavesProfileDimensionsProperty));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableBody());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat(HtmlHelper.GetTableCell(), GetString(R.Strings.PropertyLengthD));
            sb.AppendFormat(HtmlHelper.GetValueCell(), ToString(purlin.BeamLength, UnitConverters.GLConverter));
            sb.AppendFormat(HtmlHelper.GetTableCell(), GetString(R.Strings.PropertySelfWeight));
            sb.AppendFormat(HtmlHelper.GetValueCell(), ToString(roofLoad.DeadLoad, UnitConverters.SurfaceLoadConverter));
            // The accidental snow pair is written only when IsSnowLoadAcc1 is set. Without it the
            // first row has four cells and no padding.
            if (purlin.IsSnowLoadAcc1)
            {
                sb.AppendFormat(HtmlHelper.GetTableCell(), GetString(R.Strings.PropertyWeightOfSnowAccidental));
                sb.AppendFormat(HtmlHelper.GetValueCell(), ToString(purlin.SnowLoadAcc1, UnitConverters.SurfaceLoadConverter));
            }
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat(HtmlHelper.GetTableCell(), GetString(R.Strings.PropertyOutsideDistance));
            // The outside distance shown is half of Centres. For example, Centres of 1.2 in base
            // units is shown as 0.6 after the length converter.
            sb.AppendFormat(HtmlHelper.GetValueCell(), ToString(purlin.Centres / 2.0, UnitConverters.GLConverter));
            sb.AppendFormat(HtmlHelper.GetTableCell(), GetString(R.Strings.PropertySupplementaryLoad));
            sb.AppendFormat(HtmlHelper.GetValueCell(), ToString(roofLoad.SupplementaryLoad, UnitConverters.SurfaceLoadConverter));
            sb.AppendFormat(HtmlHelper.GetEmptyCell(2));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat(HtmlHelper.GetTableCell(), GetString(R.Strings.PropertyWindLoadWidthDw));
            sb.AppendFormat(HtmlHelper.GetValueCell(), ToString(EavesDataTools.GetWallWindLoadWidth(purlin), UnitConverters.GLConverter));
            // The label for the imposed load is chosen by country through GetImposedLoadName, so
            // it can differ from the fixed resource labels around it.
            sb.AppendFormat(HtmlHelper.GetTableCell(), GetImposedLoadName(purlin.CountryCode));
            sb.AppendFormat(HtmlHelper.GetValueCell(), ToString(roofLoad.ImposedLoad, UnitConverters.SurfaceLoadConverter));
            sb.AppendFormat(HtmlHelper.GetEmptyCell(2));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.BeginTableRow());

            sb.AppendFormat(HtmlHelper.GetTableCell(), GetString(R.Strings.PropertyRoofAngleAlpha));
            sb.AppendFormat(HtmlHelper.GetValueCell(), ToString(purlin.RoofAngle, UnitConverters.AngleConverter));
            // For every country except PL this row shows the roof snow load. For PL it shows the
            // second imposed load, ImposedLoad2, in the same position.
            if (purlin.CountryCode != CountryCode.PL)
            {
                sb.AppendFormat(HtmlHelper.GetTableCell(), GetString(R.Strings.PropertySnowLoadOccasional));
                sb.AppendFormat(HtmlHelper.GetValueCell(), ToString(roofLoad.SnowLoad, UnitConverters.SurfaceLoadConverter));
            }
            else
            {
                sb.AppendFormat(HtmlHelper.GetTableCell(), GetString(R.Strings.PropertyImposedLoad2Qarea2));
                sb.AppendFormat(HtmlHelper.GetValueCell(), ToString(roofLoad.ImposedLoad2, UnitConverters.SurfaceLoadConverter));
            }
            sb.AppendFormat(HtmlHelper.GetEmptyCell(2));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat(HtmlHelper.GetTableCell(), GetString(R.Strings.PropertyFlange));
            sb.AppendFormat(HtmlHelper.GetValueCell(), GetFlangeStability(purlin.PurlinStability));
            sb.AppendFormat(HtmlHelper.GetTableCell(), GetString(R.Strings.PropertyUpliftWind));
            sb.AppendFormat(HtmlHelper.GetValueCell(), ToString(roofLoad.WindUplift, UnitConverters.SurfaceLoadConverter));
            sb.AppendFormat(HtmlHelper.GetEmptyCell(2));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat(HtmlHelper.GetTableCell(), GetString(R.Strings.PropertyCladding));
            sb.AppendFormat(HtmlHelper.GetValueCell(), GetWallCladdingTypeNameCaption(purlin.CladdingType));
            sb.AppendFormat(HtmlHelper.GetTableCell(), GetString(R.Strings.PropertyPressureWind));
            sb.AppendFormat(HtmlHelper.GetValueCell(), ToString(roofLoad.WindPressure, UnitConverters.SurfaceLoadConverter));
            sb.AppendFormat(HtmlHelper.GetEmptyCell(2));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat(HtmlHelper.GetTableCell(), GetString(R.Strings.PurlPropertyNoSJO));
            // no is the struts count taken from the profile result in BuildReport. The decoded
            // template that follows combines two localized texts joined by a decoded separator.
            sb.AppendFormat(HtmlHelper.GetValueCell(), no);
            sb.AppendFormat(StringTable.DecodeString(36237),
                GetString(R.Strings.PropertyLBGcheckForTensionEntireJoint) + StringTable.DecodeString(36341) + GetString(R.Strings.PropertyJointSymbol1001));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat(HtmlHelper.GetTableCell(), GetString(R.Strings.PropertyWallLoadingWidthDwall));
            sb.AppendFormat(HtmlHelper.GetValueCell(), StringTable.DecodeString(36392));
            sb.AppendFormat(HtmlHelper.GetTableCell(), GetString(StringTable.DecodeString(36399)));
            sb.AppendFormat(HtmlHelper.GetValueCell(), ToString(wallLoad.DeadLoad, UnitConverters.SurfaceLoadConverter));
            // The gutter columns receive their label and value only when IsGutter is set.
            // Otherwise empty strings keep the cell count of the row the same.
            sb.AppendFormat(HtmlHelper.GetTableCell(), purlin.IsGutter ? GetString(StringTable.DecodeString(36434)) : string.Empty);
            sb.AppendFormat(StringTable.DecodeString(30828));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat(HtmlHelper.GetTableCell(), GetString(StringTable.DecodeString(36434)));
            sb.AppendFormat(HtmlHelper.GetValueCell(), GetBooleanValue(purlin.IsGutter));
            sb.AppendFormat(HtmlHelper.GetTableCell(), GetString(R.Strings.PropertyUpliftWind));
            sb.AppendFormat(HtmlHelper.GetValueCell(), ToString(wallLoad.WindUplift, UnitConverters.SurfaceLoadConverter));
            sb.AppendFormat(HtmlHelper.GetTableCell(), purlin.IsGutter ? GetString(StringTable.DecodeString(36453)) : string.Empty);
            // When there is a gutter, width and height are formatted with the length converter and
            // joined by a decoded separator. The width is formatted with the explicit unit
            // argument and the last flag set to false.
            sb.AppendFormat(HtmlHelper.GetValueCell(), purlin.IsGutter
                ? ToString(purlin.GutterWidth, UnitConverters.GLConverter, StringTable.DecodeString(12450), false) + StringTable.DecodeString(22534) + ToString(purlin.GutterHeight, UnitConverters.GLConverter)
                : string.Empty);
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat(HtmlHelper.GetTableCell(), GetString(R.Strings.PropertyVerticalDeflectionLimit));
            // The deflection limit is shown as a span ratio. A limit of 200 is printed as "L/"
            // followed by 200 formatted with the decoded format string.
            sb.AppendFormat(HtmlHelper.GetValueCell(), "L/" + ToString(purlin.VerticalDeflectionLimit, StringTable.DecodeString(22541)));
            sb.AppendFormat(HtmlHelper.GetTableCell(), GetString(R.Strings.PropertyPressureWind));
            sb.AppendFormat(HtmlHelper.GetValueCell(), ToString(wallLoad.WindPressure, UnitConverters.SurfaceLoadConverter));
            sb.AppendFormat(HtmlHelper.GetTableCell(), purlin.IsGutter? GetString(R.Strings.PropertyGutterSelfWeight) : string.Empty);
            sb.AppendFormat(HtmlHelper.GetValueCell(), purlin.IsGutter? ToString(purlin.GutterSelfWeight, UnitConverters.LineLoadConverter) : string.Empty);
            sb.AppendLine(HtmlHelper.EndTableRow());
            // Only PL and Cz get a second deflection limit. PL uses the main-limit label and Cz
            // the other label, and four empty cells follow.
            if (purlin.CountryCode == CountryCode.PL || purlin.CountryCode == CountryCode.Cz)
            {
                sb.AppendFormat(HtmlHelper.GetTableCell(), GetString(purlin.CountryCode == CountryCode.PL ? R.Strings.PropertyVerticalDeflectionLimitMain : R.Strings.PropertyVerticalDeflectionLimitStr));
                sb.AppendFormat(HtmlHelper.GetValueCell(), "L/" + ToString(purlin.VerticalDeflectionLimit2, StringTable.DecodeString(22541)));
                sb.AppendFormat(HtmlHelper.GetEmptyCell(4));
            }
            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());
            // The drift table is written when ordinary drifts are on, or when either accidental
            // case has its load flag, its drift flag and snow data that also flags that case.
            // These are the same conditions that guard the accidental rows below.
            if (purlin.IsSnowDrifts ||
                (purlin.IsSnowLoadAcc1 && (purlin.IsSnowDriftsAcc1 && purlin.SnowData != null && purlin.SnowData.IsSnowLoadAcc1)
                || purlin.IsSnowLoadAcc2 && purlin.IsSnowDriftsAcc2 && purlin.SnowData != null && purlin.SnowData.IsSnowLoadAcc2))
            {
                sb.AppendLine(HtmlHelper.NewLine);
                sb.AppendLine(HtmlHelper.BeginTable(R.Strings.CaptionSnowDrift));
                sb.AppendLine(HtmlHelper.BeginTableHeader());
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat(HtmlHelper.HeaderCell1Template, GetString(R.Strings.CaptionName));
                sb.AppendFormat(HtmlHelper.HeaderCell1Template, GetString(R.Strings.CaptionLoad));
                sb.AppendFormat(HtmlHelper.HeaderCell1Template, GetString(R.Strings.CaptionLength));
                sb.AppendLine(HtmlHelper.EndTableRow());
                sb.AppendLine(HtmlHelper.EndTableHeader());
                sb.AppendLine(HtmlHelper.BeginTableBody());
                sb.AppendLine(HtmlHelper.BeginTableRow());
                // The ordinary drift row is always the first body row of this table, whichever
                // condition opened it.
                sb.AppendFormat(HtmlHelper.GetValueCell1(), GetString(R.Strings.CaptionSnowDriftLocated));
                sb.AppendFormat(HtmlHelper.GetValueCell(), ToString(purlin.SnowDrifts.Value, UnitConverters.SurfaceLoadConverter));
                sb.AppendFormat(HtmlHelper.GetValueCell(), ToString(purlin.SnowDrifts.Length, UnitConverters.GLConverter));
                sb.AppendLine(HtmlHelper.EndTableRow());
                // Each accidental drift row needs all four checks: the beam's accidental snow
                // flag, its accidental drift flag, non-null SnowData, and the matching flag on
                // SnowData.
                if (purlin.IsSnowLoadAcc1)
                    if (purlin.IsSnowDriftsAcc1)
                        if (purlin.SnowData != null)
                            if (purlin.SnowData.IsSnowLoadAcc1)
                            {
                                sb.AppendLine(HtmlHelper.BeginTableRow());
                                sb.AppendFormat(HtmlHelper.GetValueCell1(), GetString(R.Strings.CaptionSnowDriftLocatedAcc));
                                sb.AppendFormat(HtmlHelper.GetValueCell(), ToString(purlin.SnowDriftsAcc1.Value, UnitConverters.SurfaceLoadConverter));
                                sb.AppendFormat(HtmlHelper.GetValueCell(), ToString(purlin.SnowDriftsAcc1.Length, UnitConverters.GLConverter));
                                sb.AppendLine(HtmlHelper.EndTableRow());
                            }
                if (purlin.IsSnowLoadAcc2)
                    if (purlin.IsSnowDriftsAcc2)
                        if (purlin.SnowData != null)
                            if (purlin.SnowData.IsSnowLoadAcc2)
                            {
                                sb.AppendLine(HtmlHelper.BeginTableRow());
                                sb.AppendFormat(HtmlHelper.GetValueCell1(), GetString(R.Strings.CaptionSnowDriftLocatedAcc2));
                                sb.AppendFormat(HtmlHelper.GetValueCell(), ToString(purlin.SnowDriftsAcc2.Value, UnitConverters.SurfaceLoadConverter));
                                sb.AppendFormat(HtmlHelper.GetValueCell(), ToString(purlin.SnowDriftsAcc2.Length, UnitConverters.GLConverter));
                                sb.AppendLine(HtmlHelper.EndTableRow());
                            }
                sb.AppendLine(HtmlHelper.EndTableBody());
                sb.AppendLine(HtmlHelper.EndTable());
            }
        }

        /// <summary>
        /// Maps the wall cladding type to its resource caption. Sheeting, SandwichWallPanel and No
        /// are supported. Any other value throws ArgumentOutOfRangeException instead of printing a
        /// blank cell.
        /// </summary>
        private string GetWallCladdingTypeNameCaption(WallCladdingType type)
        {
            var resourceId = type switch
            {
                WallCladdingType.Sheeting => R.Strings.CladdingTypeSheetCladding,
                WallCladdingType.SandwichWallPanel => R.Strings.CladdingTypeSandwichElements,
                WallCladdingType.No => R.Strings.MenuWindPressureCoefficientForNoCladding,
                _ => throw new ArgumentOutOfRangeException(nameof(type))
            };
            return GetString(resourceId);
        }

        /// <summary>
        /// Writes a one-row utilization table for the single profile. Before the row is formatted,
        /// AddCriticalCombinationsIndex adds this result's critical combination indices to the list
        /// that BuildReport passes on to later chapters. The header is built with accidental set to
        /// false, so no accidental snow column appears.
        /// </summary>
        private void GenerateProfilesReport(EavesData purlin, ProfileResult println, StringBuilder sb, IList<int> identifiedLoadCases)
        {
            sb.AppendLine(HtmlHelper.BeginTable());
            WriteProfileUtilizationHeader(sb, false);
            sb.AppendLine(HtmlHelper.BeginTableBody());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            var cap = string.Empty;
            println.AddCriticalCombinationsIndex(identifiedLoadCases);
            // An empty caption fills the row template's first placeholder, and no extreme value is
            // passed.
            sb.Append(CriteriaValueRow(println, cap));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());
        }
        /// <summary>
        /// Writes two header rows. The first row has the profile, self weight and snow columns, an
        /// optional accidental snow column, a criteria column (using the resistance template when
        /// fire resistance applies), then uplift and deflection. The second row is filled from a
        /// decoded template with three localized sub-headings and an optional fire cell.
        /// </summary>
        private void WriteProfileUtilizationHeader(StringBuilder sb, bool accidental)
        {
            sb.AppendLine(HtmlHelper.BeginTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat(HtmlHelper.TableHeaderCellTemplate, GetString(R.Strings.EavesCriteriaProfile));
            sb.AppendFormat(HtmlHelper.TableHeaderCellTemplate, GetString(R.Strings.EavesCriteriaSelfweighIncluded));
            sb.AppendFormat(HtmlHelper.TableHeaderCellTemplate, GetString(R.Strings.EavesCriteriaSnowLoad));
            if (accidental)
            {
                sb.AppendFormat(HtmlHelper.TableHeaderCellTemplate, GetString(R.Strings.EavesCriteriaSnowLoadAccidental));
            }
            if (_Purlin.FireResistanceData.IsFireResistance())
            {
                sb.AppendFormat(HtmlHelper.TableHeaderCellResistanceTemplate, GetString(R.Strings.EavesCriteria));
            }
            else
            {
                // Without fire resistance, the criteria header uses a decoded template instead of
                // HtmlHelper's resistance template.
                sb.AppendFormat(StringTable.DecodeString(31438), GetString(R.Strings.EavesCriteria));
            }
            sb.AppendFormat(HtmlHelper.TableHeaderCellTemplate, GetString(R.Strings.EavesCriteriaUpliftLoad));
            sb.AppendFormat(HtmlHelper.TableHeaderCellTemplate, GetString(R.Strings.CaptionDeflection));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            // Stays empty without fire resistance, so the template's fire placeholder renders
            // nothing and the sub-header row loses that cell.
            var fireResistanceCell = string.Empty;
            if (_Purlin.FireResistanceData.IsFireResistance())
            {
                fireResistanceCell = string.Format(HtmlHelper.HeaderCell1Template, GetString(StringTable.DecodeString(36824)));
            }
            sb.AppendFormat(StringTable.DecodeString(36839),
                GetString(StringTable.DecodeString(31623)),
                GetString(StringTable.DecodeString(31652)),
                fireResistanceCell,
                GetString(StringTable.DecodeString(31677)));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableHeader());
        }

        /// <summary>
        /// Formats one utilization row. Arguments are placed by fixed index: caption 0, profile 1,
        /// unit weight 2, download check 3, uplift check 4, deflection utilization 5, deflection 6,
        /// status 7, struts count 8, extreme value 9 and fire cell 10. The decoded templates decide
        /// which of these appear. When extremeValue is null, its extra template part is not added
        /// and index 9 formats as empty.
        /// </summary>
        private string CriteriaValueRow(ProfileResult profileResult, string caption, string extremeValue = null)
        {
            string rowTemplate = StringTable.DecodeString(36918);
            if (extremeValue != null)
            {
                rowTemplate += StringTable.DecodeString(37058);
            }
            string fireResistanceCell = string.Empty;
            if (_Purlin.FireResistanceData.IsFireResistance())
            {
                // CriticalTemperature uses the fire check computed by GetFireResistaneCheck. Every
                // other fire method shows the Check value of the fire resistance profile result
                // through CheckValueConverter.
                if (_Purlin.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                {
                    string check = GetFireResistaneCheck(profileResult);
                    fireResistanceCell = string.Format(HtmlHelper.GetValueCell(), check);
                }
                else
                {
                    fireResistanceCell = string.Format(HtmlHelper.GetValueCell(),
                        ToString(profileResult.FireResistance.ProfileResult.Check, CheckValueConverter.Instance));
                }
            }
            // A further decoded part is always appended to the row template, after the optional
            // extreme value part.
            return string.Format(rowTemplate + StringTable.DecodeString(37113),
                caption,
                profileResult.Profile,
                ToString(profileResult.UnitWeight, UnitConverters.LineWeightConverter, null, true),
                ToString(profileResult.DownloadCheck, CheckValueConverter.Instance),
                ToString(profileResult.UpliftCheck, CheckValueConverter.Instance),
                GetDeflectUtilizationFormatted(profileResult.Deflection, profileResult.DeflectionCheck, CheckValueConverter.Instance, StringTable.DecodeString(12450), true),
                ToString(profileResult.Deflection, UnitConverters.DeflectConverter),
                GetStatus(profileResult.Status),
                profileResult.StrutsCount,
                extremeValue,
                fireResistanceCell);
        }

        /// <summary>
        /// Formats the deflection utilization with the given converter, unit and tag. The
        /// placeholder "---" is returned unchanged. Otherwise the text is followed by a space and
        /// the arrow that GetDeflectionArrow picks from the deflection value.
        /// </summary>
        private object GetDeflectUtilizationFormatted(double value, double utilization, IValueConverter valueConverter, string unit, bool tag)
        {
            var valueS = ToString(utilization, valueConverter, unit, tag);
            if (valueS.ToString() == "---")
                return valueS;

            return string.Format("{0} {1}", valueS, GetDeflectionArrow(value));
        }

        /// <summary>
        /// Supplies the eaves-specific notes: a bold header opening a list, a note only for
        /// NonRestrained beams, a note that is always written, and a note only for the two panel
        /// stability types.
        /// </summary>
        protected override void WriteNotes(StringBuilder sb)
        {
            sb.AppendFormat("<b>{0}:</b><ul>", GetString(R.Strings.NotesHeader));
            // Only unstabilized beams get this snow load note. Panel-stabilized beams get the
            // panel note further down instead.
            if (_Purlin.PurlinStability == StabilityRestriction.NonRestrained)
            {
                sb.AppendFormat("<li>{0}</li>", GetString(R.Strings.EavesSnowLoadGEhl_NotStabilized));
            }
            // This note is written for every stability setting.
            sb.AppendFormat("<li>{0}</li>", GetString(R.Strings.EavesSnowLoadUpliftBreakingrmTorq));
            if (_Purlin.PurlinStability == StabilityRestriction.PanelsPUR_PIR || _Purlin.PurlinStability == StabilityRestriction.PanelsMW)
            {
                sb.AppendFormat("<li>{0}</li>", GetString(R.Strings.SPPBucklingLateralToRigidr));
            }
        }
    }
}
