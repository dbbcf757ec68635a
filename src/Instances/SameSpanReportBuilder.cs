/*
 * Builds one HTML report for a same-span purlin calculation, writes it to a file through the
 * inherited Save and returns what Save returns. BuildReport is the only public entry. It stores
 * the input in the sameSpanData field and then appends the chapters to a single StringBuilder in a
 * fixed order: title, picture captions, input tables, the optional sandwich-panel chapter, check
 * results, the optional fire-resistance chapter, calculation settings, critical combinations,
 * reactions and notes. Several helpers, including the WriteNotes override, read that field rather
 * than a parameter, so they only work after BuildReport has set it. There are two input modes. The
 * single-input mode reads the two ProfileResult arguments r2x and r8w. The extended mode takes its
 * profile results from the ICheckResults object through GetSameSpanResultsExtended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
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
using Pelvilor.Purlins.Report.SameSpan;
using Pelvilor.Purlins.ViewModels;
using static Pelvilor.Common.UnitConverters;
using Resources = Pelvilor.Resources.Properties.Resources;

namespace Instances
{
    /// <summary>
    /// Relies on inherited helpers such as GetString, ToString with unit converters, Culture,
    /// OutputFileName and Save. One instance holds the data of one report at a time, because every
    /// BuildReport call overwrites the stored sameSpanData.
    /// </summary>
    internal class SameSpanReportBuilder : PurlinsReportBuilderBase
    {
        private const string SummaryChapter = "Criteria";
        private const string DimensionChapter = "Dimensions";
        private const string SandwichPanelChapter = "SendwichPanel";
        private const string CheckResultChapter = "CheckResults";
        private const string BeamPictureName = "Beam.png";
        private const string LoadZonesPictureName = "LoadZones.png";
        /// <summary>
        /// Assigned at the top of BuildReport and read by WritePdfPicture,
        /// UpdateStockBucklingFactor, WriteNotes, WriteCalculations and BeginTableHeaderResults.
        /// Until the first BuildReport call it is null, and those members would dereference it.
        /// </summary>
        private SameSpanData sameSpanData;
        private const string SameSpanDataSimplePictureName = "SameSpanDataSimple.png";
        private const string SameSpanDataSnowPictureName = "SameSpanDataSnow.png";
        private const string SameSpanDataWindUpPictureName = "SameSpanDataWindUp.png";
        private const string SameSpanDataWindPressPictureName = "SameSpanDataWindPress.png";
        private const string SameSpanDataPopinLoadsPictureName = "SameSpanDataPopinLoads.png";
        private const string Header1TextId = "SameSpanData";
        private const string HeaderCell = "<th>{0}</th>";
        private const string HeaderModelCell = "<th>{0}</th>";
        private const string OneColumnHeaderFormat = "<th>{0}</th>";
        private const string RowCellFormat = "<td>{0}</td>";
        private const string RowCellNormalBorderFormat = "<td>{0}</td>";
        /// <summary>
        /// The dash is also the filler for empty cells in the wind-zone tables and in the reinforce
        /// column. FormatDeflectionCheck compares a formatted check against it, and when they are
        /// equal it returns the value without adding a unit or an arrow.
        /// </summary>
        private const string ContinuousString = "-";
        /// <summary>
        /// Takes two arguments: {0} is the header text and {1} is the colspan. WriteInput passes 6
        /// when the load table has a third caption/value pair per row and 4 when it does not.
        /// </summary>
        private const string HeaderGLoand = "<th colspan='{1}'>{0}</th>";
        private const string HeaderMultlineCell = "<th>{0}</th>";
        /// <summary>
        /// Fills one cell with a label followed by a number. WriteTableText uses it for the
        /// numbered zone labels in its first column.
        /// </summary>
        private const string OneColumnFormat = "<td>{0} {1}</td>";

        public SameSpanReportBuilder(string outputFileName, System.Globalization.CultureInfo culture)
            : base(outputFileName, culture)
        {
        }

        /// <summary>
        /// The chapters must keep this order, because criticalCombinationsIndex is filled while the
        /// check-result table is written and is read afterwards by the fire-resistance and
        /// combination chapters. In single-input mode r2x must be non-null, since it is
        /// dereferenced without a check. In extended mode, results must be a shape that
        /// GetSameSpanResultsExtended accepts, otherwise that call throws.
        /// </summary>
        public string BuildReport(SameSpanData sameSpanData, IList<TypeOfLoadCase> loadCases, IList<CombinationCritical> criticalCombis, IUserInfo userInfo, ProjectInfo project, IProject iproject, ICheckResults results, ProfileResult r2x,
            ProfileResult r8w)
        {
            // The field has to be set before WritePicture runs, because WritePdfPicture passes the
            // field, not the parameter, to the view factories.
            this.sameSpanData = sameSpanData;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(HtmlHelper.BeginHtml());
            sb.AppendLine(HtmlHelper.Head(Resources.Purlin_Calculate_Report_Title, this.Culture));

            sb.AppendLine(HtmlHelper.BeginBody());
            // The header text becomes the repeating header of the header/footer table. Every later
            // chapter is written inside that table until EndHeaderFooterTable near the end.
            string projectText = this.CreateHeader(userInfo, project, iproject, sameSpanData.ProjectNote);

            sb.AppendLine(HtmlHelper.BeginHeaderFooterTable(projectText));

            // The reinforced-profile part of the title stays empty in extended mode and for a
            // single roof type. Otherwise it takes the Identical_z text.
            string reinforcedProfile = "";
            if (!sameSpanData.IsExtendedInput)
            {
                if (sameSpanData.RoofType == RoofType.Single)
                    reinforcedProfile = "";
                else
                    reinforcedProfile = this.GetString(Resources.Identical_z);
            }
            // Stays empty unless fire-resistance data exists and its type is not None. The same
            // two-level test appears again in BeginTableHeaderResults, UpdateStockBucklingFactor
            // and WriteCalculations, so the title and the fire columns appear together.
            string fireResistance = "";
            if (sameSpanData.FireResistanceData != null)
                if (sameSpanData.FireResistanceData.FireResistanceType != FireResistanceType.None)
                    fireResistance = this.GetFR_Type(sameSpanData.FireResistanceData);

            // Title format arguments, in order: the system name in upper case, the fire text, a
            // system label and the reinforced-profile text. The label uses the Talvedex resource
            // for TalveDex and the Selsalix resource for every other system value.
            string header = string.Format(
                this.GetString(Resources.Purlin_main_titleFormat),
                sameSpanData.System.ToString().ToUpper(), fireResistance,
                GetString(sameSpanData.System == TalvedexSystem.TalveDex ? Resources.Talvedex : Resources.Selsalix), reinforcedProfile);
            sb.AppendLine(HtmlHelper.Header1(header));

            this.WriteCountryCode(sameSpanData.CountryCode, sb);

            // Writes the profile captions as chapter headers. In single-input mode it also renders
            // the span image.
            this.WritePicture(sameSpanData, results, r2x, r8w, sb);

            // Header1TextId is used both as the chapter header id and as the content id, which
            // ties the heading to the block that follows it.
            sb.AppendLine(HtmlHelper.ChapterHeader(2, this.GetString(Resources.Input_values), Header1TextId, false, false, this.Culture, null));
            sb.AppendLine(HtmlHelper.BeginChapter(""));
            sb.AppendLine(HtmlHelper.BeginChapterContent(Header1TextId, false));
            this.WriteInput(sameSpanData, sb, r2x, r8w, results);
            sb.AppendLine(HtmlHelper.EndChapterContent());


            sb.AppendLine(HtmlHelper.EndChapter());

            IList<int> criticalCombinationsIndex;
            // The sandwich-panel chapter is written only when the stability restriction is one of
            // the panel kinds. In extended mode it starts on a new page.
            if (sameSpanData.PurlinStability.IsSandwichPanel())
            {
                if (sameSpanData.IsExtendedInput)
                    sb.AppendLine(HtmlHelper.PageBreak);

                sb.AppendLine(HtmlHelper.NewLine);
                sb.AppendLine(HtmlHelper.ChapterHeader(2, this.GetString(Resources.Sandwich_Panel_Data), Text(31957), false, false, this.Culture, null));
                sb.AppendLine(HtmlHelper.BeginChapter(""));
                sb.AppendLine(HtmlHelper.BeginChapterContent(Text(31957), false));

                // Keyed by profile Name, so results that share a name appear once and the first
                // one found wins. For example, three extended results named A, B, B give two
                // entries.
                IDictionary<string, ProfileResult> profileResultsTemp = new Dictionary<string, ProfileResult>();
                if (sameSpanData.IsExtendedInput)
                {
                    foreach (var profileResult in SameSpanReportBuilder.GetSameSpanResultsExtended(results).ProfileResults)
                    {
                        if (!profileResultsTemp.ContainsKey(profileResult.Name))
                            profileResultsTemp.Add(profileResult.Name, profileResult);
                    }
                }
                else
                {
                    // r2x is added without a null test, so single-input sandwich reports require
                    // it. r8w is added only when present and its name differs from r2x's.
                    profileResultsTemp.Add(r2x.Name, r2x);

                    if (r8w != null)
                    {
                        if (!profileResultsTemp.ContainsKey(r8w.Name))
                            profileResultsTemp.Add(r8w.Name, r8w);
                    }
                }

                // PanelsPUR_PIR selects the PUR panel data. Any other panel restriction that
                // reaches this branch uses the MW data.
                SandwichPanelData sandwichPanelDataStabilityAdapter = sameSpanData.PurlinStability ==
                                                                      StabilityRestriction.PanelsPUR_PIR
                    ? sameSpanData.SandwichPanelDataPUR
                    : sameSpanData.SandwichPanelDataMW;
                WriteSandwichPanelData(this, sandwichPanelDataStabilityAdapter, sameSpanData.PurlinStability, sb, profileResultsTemp.Values);
                sb.AppendLine(HtmlHelper.EndChapterContent());

                sb.AppendLine(HtmlHelper.EndChapter());
            }

            // Adds one line break, or two in extended mode.
            AddLineBreak(sameSpanData.IsExtendedInput, sb);
            sb.AppendLine(HtmlHelper.ChapterHeader(2, this.GetString(Resources.Check_Result), Text(22012), false, false, this.Culture, null));
            sb.AppendLine(HtmlHelper.BeginChapter(""));
            sb.AppendLine(HtmlHelper.BeginChapterContent(Text(22012), false));

            // Starts empty. The row writers below add each profile's critical combination indices
            // to it through AddCriticalCombinationsIndex.
            criticalCombinationsIndex = new List<int>();

            // Single input writes one row, or two for two-profile systems, from r2x and r8w.
            // Extended input writes one row per extended profile result.
            if (!sameSpanData.IsExtendedInput)
            {
                this.WriteResult(sameSpanData, r2x, r8w, sb, criticalCombinationsIndex);
            }
            else
            {
                this.WriteTableSleevedButt(sameSpanData, results, sb, criticalCombinationsIndex);
            }

            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());

            sb.AppendLine(HtmlHelper.NewLine);

            if (FireResistanceDataExtensions.IsFireResistance(sameSpanData.FireResistanceData))
            {
                // Each tuple holds a profile result, the buckling-factor caption and a suffix that
                // tells the rows apart in the fire-resistance chapter.
                List<(ProfileResult, string, string)> results2 = new List<(ProfileResult, string, string)>();
                // Selsalix and Metlapii carry two profiles, a tension web in r2x and a compression
                // web in r8w. The same test is repeated in WriteResult and in the reactions block.
                bool twoProfile = sameSpanData.System == TalvedexSystem.Selsalix || sameSpanData.System == TalvedexSystem.Metlapii;
                string factor = GetString(Resources.Buckling_reduction_factor);
                if (!sameSpanData.IsExtendedInput)
                {
                    if (twoProfile)
                    {
                        // Both web labels go through the same Web_Tension_Web format, so the two
                        // rows differ only in the inserted label.
                        results2.Add((r2x, factor, string.Format(Resources.Web_Tension_Web, GetString(Resources.Web_Tension))));
                        results2.Add((r8w, factor, string.Format(Resources.Web_Tension_Web, GetString(Resources.Web_Compression))));
                    }
                    else
                    {
                        results2.Add((r2x, factor, string.Empty));
                        results2.Add((r8w, factor, string.Empty));
                    }
                }
                else
                {
                    SameSpanResultsExtended data = GetSameSpanResultsExtended(results);
                    for (int i = 0; i < data.ProfileResults.Count; i++)
                    {
                        // The suffix is a space, the Text(31273) word, a space and a 1-based
                        // position. The first extended result, i equal to 0, ends in "1".
                        string postFix = " " + GetString(Text(31273)) + " " + (i + 1).ToString();
                        results2.Add((data.ProfileResults[i], factor, postFix));
                    }
                }

                // Because && binds tighter than ||, this reads (twoProfile && sandwich) ||
                // extended. An extended report always breaks the page here. A single-input report
                // breaks only when it is both two-profile and sandwich-panel.
                if (twoProfile && sameSpanData.PurlinStability.IsSandwichPanel() ||
                    sameSpanData.IsExtendedInput)
                    sb.AppendLine(HtmlHelper.PageBreak);
                this.WriteFireResistanceChapter(sb, criticalCombinationsIndex, sameSpanData.FireResistanceData, sameSpanData.CountryCode, results2, new List<bool>() { true, true, false });
            }

            AddLineBreak(sameSpanData.IsExtendedInput, sb);

            // The calculation-settings chapter starts on a new page whenever the report is
            // extended, uses sandwich panels or checks fire resistance. These are the cases in
            // which the earlier chapters add extra content.
            bool showCalcSettings = sameSpanData.IsExtendedInput
                                    || sameSpanData.PurlinStability.IsSandwichPanel() ||
                                    sameSpanData.FireResistanceData.IsFireResistance();

            bool addLineBreakForTitle = showCalcSettings;
            // isUnrestrained is true when there is no stability restriction or a sandwich-panel
            // restriction. That flag selects the plain row instead of a formula in the settings
            // table.
            WriteCheckResult(sb, addLineBreakForTitle, sameSpanData.PurlinStability == StabilityRestriction.None ||
                                            sameSpanData.PurlinStability.IsSandwichPanel());
            
            sb.AppendLine(HtmlHelper.NewLine); 

            // Extended input has two accidental snow flags and either one counts. Single input has
            // just the one flag.
            bool snowAccIsLoad = false;
            if (sameSpanData.IsExtendedInput)
            {
                snowAccIsLoad = sameSpanData.IsSnowLoadAcc_1 || sameSpanData.IsSnowLoadAcc_2;
            }
            else
            {
                snowAccIsLoad = sameSpanData.IsSnowLoadAc;
            }
            // The combinations count as accidental when there is accidental snow or an active
            // fire-resistance type. The list of critical combinations is picked from the stored
            // combinations using the indices collected while writing the check results.
            CriticalCombinationsReport criticalCombinations = new CriticalCombinationsReport
            {
                IsAccidental = snowAccIsLoad || sameSpanData.FireResistanceData != null && sameSpanData.FireResistanceData.FireResistanceType != FireResistanceType.None,
                Altitude = sameSpanData.SnowData.Altitude,
                CriticalCombinationsIndex = criticalCombinationsIndex,
                CriticalCombinationsSimple = CriticalCombinationsReport.GetExtremeCombinationCriticals(sameSpanData.CombinationsAndLoadCases, criticalCombis, criticalCombinationsIndex, true)
            };
            this.WriteCombiDescriptionChapter(sameSpanData.CountryCode, criticalCombinations, sameSpanData.CombinationsAndLoadCases, loadCases, sb, sameSpanData.IsExtendedInput);
            LoadCasesModelReaction3D reactionsLC = null;
            // In single-input mode, results must implement ISameSpanResults. The as-cast otherwise
            // yields null, and reading Reactions on it throws.
            if (!sameSpanData.IsExtendedInput)
            {
                reactionsLC = (results as ISameSpanResults).Reactions;
            }
            else
            {
                reactionsLC = SameSpanReportBuilder.GetSameSpanResultsExtended(results).Reactions;
            }

            // The reactions chapter is skipped when either the reactions object or its load-case
            // reactions are null.
            if (reactionsLC != null)
            {
                if (reactionsLC.ReactionsLoadCase != null)
                {
                    // Key 1 describes r2x. Key 2 describes r8w and is added only for two-profile
                    // systems, so single-profile reports list one model even when r8w is present.
                    IDictionary<int, string> profileDescription = new Dictionary<int, string>();
                    if (r2x != null)
                        profileDescription.Add(1, r2x.Profile);

                    bool twoProfile = sameSpanData.System == TalvedexSystem.Selsalix || sameSpanData.System == TalvedexSystem.Metlapii;
                    if (r8w != null)
                    {
                        if (twoProfile)
                            profileDescription.Add(2, r8w.Profile);
                    }
                    
                    // The model self-weight reaction is the first entry with ModelId 1.
                    // FirstOrDefault passes null when there is none.
                    this.WriteReactionChapter(sameSpanData.CountryCode, sameSpanData.CombinationsAndLoadCases, criticalCombis, loadCases, reactionsLC.ReactionsLoadCase, reactionsLC.ModelSWReaction3D.FirstOrDefault(r => r.ModelId == 1), profileDescription, sb,
                        addLineBreakForTitle);
                }
            }

            // The closing tags are appended in reverse order of the opening ones: header/footer
            // table, body, then html.
            AddLineBreak(sameSpanData.IsExtendedInput, sb);
            this.WriteNotesChapter(sb);
            sb.AppendLine(HtmlHelper.EndHeaderFooterTable());
            sb.AppendLine(HtmlHelper.EndBody());
            sb.AppendLine(HtmlHelper.EndHtml());
            string html = sb.ToString();
            // The finished HTML is saved under the file name given to the constructor, and the
            // value from Save is returned to the caller.
            return this.Save(html, this.OutputFileName);
        }

        /// <summary>
        /// Turns a numeric id into its text through StringTable. Every Text(...) call in this file
        /// resolves its markup or caption this way.
        /// </summary>
        private static string Text(int id)
        {
            return StringTable.DecodeString(id);
        }

        /// <summary>
        /// Renders each load image through WritePdfPicture and puts a caption before it. The
        /// snow-drift image is written for every country except CR. The wind uplift and pressure
        /// images are written under the condition below. A load-force image is added when load
        /// forces are enabled and present.
        /// </summary>
        private void WriteLoadZones(SameSpanData sameSpanData, StringBuilder sb)
        {
            var sceneBuilder = new PurlinSceneBuilder();
            if (sameSpanData.CountryCode != CountryCode.CR)
            {
                sb.AppendLine(GetString(Resources.SnowDrifts));
                sb.AppendLine(HtmlHelper.NewLine);
                WritePdfPicture(sb, sceneBuilder.CreateSnowDriftView, Text(38395), 80);
            }

            sb.AppendLine(HtmlHelper.NewLine);
            // Because && binds tighter than ||, the wind images appear when both second zone lists
            // are null, or when either calculate-wind flag is set. If a second list exists and
            // both flags are false, they are skipped.
            if (sameSpanData.WindZonesPressure2 == null && sameSpanData.WindZonesUplift2 == null
                || sameSpanData.CalculateWindLoad || sameSpanData.CalculateWindLoad2)
            {
                sb.AppendLine(GetString(Resources.WindU));
                WritePdfPicture(sb, sceneBuilder.CreateUpliftView, Text(38455), 80);
                sb.AppendLine(HtmlHelper.NewLine);
                sb.AppendLine(GetString(Resources.WindP));
                // The pressure image is 120 high, or 80 when a load-force image follows it. For
                // example, with two load forces enabled the image is rendered 700 by 80.
                double pressureHeight = 120;
                if (sameSpanData.IsLoadForces && sameSpanData.LoadForces.Any())
                {
                    pressureHeight = 80;
                }

                WritePdfPicture(sb, sceneBuilder.CreatePressureView, Text(38525), pressureHeight);
            }

            if (sameSpanData.IsLoadForces && sameSpanData.LoadForces.Any())
            {
                sb.AppendLine(HtmlHelper.NewLine);
                sb.AppendLine(GetString(Text(38576)));
                WritePdfPicture(sb, sceneBuilder.CreateLoadForceView, Text(38603), 120);
            }
        }

        /// <summary>
        /// The view is built from the stored field, not from a parameter. It is rendered to an
        /// image 700 wide, with the height truncated to an integer. Then the Text(23600) format is
        /// appended, filled with the same picture name given to GenerateImage.
        /// </summary>
        private void WritePdfPicture(StringBuilder sb, Func<SameSpanData, UIElement> createView, string pictureName, double height)
        {
            UIElement view = createView(this.sameSpanData);
            GenerateImage(view, 700, (int)height, pictureName);
            sb.AppendFormat(Text(23600), pictureName);
        }

        /// <summary>
        /// Collects the span, load width, span label, steel grade and profile captions into a
        /// SameSpanImageViewModel. Only the profile captions are written out here, as chapter
        /// headers. The second profile caption is written only when it was set. The rendered span
        /// image exists only in single-input mode.
        /// </summary>
        private void WritePicture(SameSpanData sameSpanData, ICheckResults results, ProfileResult r2x,
                                    ProfileResult r8w, StringBuilder sb)
        {
            SameSpanImageViewModel pictures = new SameSpanImageViewModel();

            WritePictureSpanLength(sameSpanData, pictures);
            WritePictureWidthLoad(sameSpanData, pictures);
            pictures.SpanText = string.Format(Text(38710), GetString(Resources.Span));
            WritePictureFy(sameSpanData, pictures);
            UpdateUpliftAndPressureLoadText(sameSpanData, results, r2x, r8w, pictures);
            sb.AppendLine(HtmlHelper.ChapterHeader(2, pictures.FirstPictureNamePicture, Header1TextId, false, false, this.Culture, null));
            if (pictures.FirstPictureNameText != null)
                sb.AppendLine(HtmlHelper.ChapterHeader(2, pictures.FirstPictureNameText, Header1TextId, false, false, this.Culture, null));
            sb.AppendLine(HtmlHelper.ChapterHeader(2, pictures.ZpicturePicturen, Header1TextId, false, false, this.Culture, null));
            if (!sameSpanData.IsExtendedInput)
            {
                var sceneBuilder = new PurlinSceneBuilder();
                WritePdfPicture(sb, sceneBuilder.CreateSameSpanView, Text(35846), 80);
            }
        }

        /// <summary>
        /// Always writes one NewLine, and writes a second one when the flag is true. BuildReport
        /// passes IsExtendedInput, so extended reports get wider gaps between chapters.
        /// </summary>
        private static void AddLineBreak(bool addLineBreakForTitle, StringBuilder sb)
        {
            sb.AppendLine(HtmlHelper.NewLine);
            if (addLineBreakForTitle)
            {
                sb.AppendLine(HtmlHelper.NewLine);
            }
        }

        private void WritePictureFy(SameSpanData sameSpanData, SameSpanImageViewModel pictures)
        {
            // The yield strength comes from the ProfilesZ instance for the report's country. The
            // explicit cast to Profiles throws InvalidCastException if that instance is of another
            // type.
            var material = GetMaterialFullText(sameSpanData.CountryCode, ((Profiles)ProfilesZ.GetInstance(sameSpanData.CountryCode)).Fy);
            pictures.FyText = material;
        }

        private void WritePictureWidthLoad(SameSpanData sameSpanData, SameSpanImageViewModel pictures)
        {
            string loadWidth = GetString(Text(38687));
            // Distance02 receives the load-width caption and the raw LoadWidth value, without a
            // unit converter.
            pictures.WidthLoadText = string.Format(Resources.Distance02, loadWidth, sameSpanData.LoadWidth);
        }

        private void WritePictureSpanLength(SameSpanData sameSpanData, SameSpanImageViewModel pictures)
        {
            pictures.LengthText = string.Format(Resources.Length1, sameSpanData.BayLength);
        }

        /// <summary>
        /// Sets the profile captions of the picture model, not any load text. In extended mode the
        /// captions are set only when there are at least three profile results. With two or fewer
        /// they stay unset, and WritePicture skips the optional second header.
        /// </summary>
        private void UpdateUpliftAndPressureLoadText(SameSpanData sameSpanData, ICheckResults results, ProfileResult r2x, ProfileResult r8w, SameSpanImageViewModel pictures)
        {
            if (sameSpanData.IsExtendedInput)
            {
                SameSpanResultsExtended resultExtended = GetSameSpanResultsExtended(results);

                // Indices 0, 1 and 2 are read below, so this test guarantees they exist.
                // ExtendedData must also hold entries 1 and 2 for the comparison further down.
                if (resultExtended.ProfileResults.Count > 2)
                {
                    string profile = resultExtended.ProfileResults[0].Profile;
                    if (sameSpanData.IsExtendedInput &&
                        sameSpanData.System == TalvedexSystem.Metlapii &&
                        sameSpanData.ReinforceProfile != null)
                    {
                        // For Metlapii with a reinforce profile, the first caption becomes the
                        // profile, the hyphen separator and the reinforce profile, for example P,
                        // hyphen, R. The picture model is also marked as reinforced.
                        profile = profile + Resources.HyphenSeparator + sameSpanData.ReinforceProfile;
                        pictures.HasDoubleApexProfileReinforced = true;
                    }

                    // SelsalixSleeved labels the first two captions Joint1 and Joint2. Every other
                    // system uses the Text(38877) label and the Joints label.
                    if (sameSpanData.System == TalvedexSystem.SelsalixSleeved)
                    {
                        pictures.FirstPictureNamePicture = this.GetProfileName(profile, GetString(Resources.Joint1), sameSpanData, 0);
                        pictures.FirstPictureNameText = this.GetProfileName(resultExtended.ProfileResults[1].Profile, GetString(Resources.Joint2), sameSpanData, 1);
                    }
                    else
                    {
                        pictures.FirstPictureNamePicture = this.GetProfileName(profile, GetString(Text(38877)), sameSpanData, 0);
                        pictures.FirstPictureNameText = this.GetProfileName(resultExtended.ProfileResults[1].Profile, GetString(Resources.Joints), sameSpanData, 1);
                    }

                    // If results 1 and 2 share the same profile and the same double-profile flag,
                    // the second caption names only result 1. If either differs, result 2 is
                    // appended after the Text(17665) separator. For example, Z200 and Z250 produce
                    // both names.
                    if (resultExtended.ProfileResults[2].Profile != resultExtended.ProfileResults[1].Profile ||
                        sameSpanData.ExtendedData[1].DoubleProfile != sameSpanData.ExtendedData[2].DoubleProfile)
                    {
                        pictures.FirstPictureNameText = pictures.FirstPictureNameText + Text(17665) + this.GetProfileName(resultExtended.ProfileResults[2].Profile, string.Empty, sameSpanData, 2);
                    }
                }

                return;
            }

            // Selsalix and Metlapii use the Text(38877) label. Other systems use Text(35786). The
            // r8w caption is set only when r8w exists.
            string profileType = sameSpanData.System == TalvedexSystem.Selsalix || sameSpanData.System == TalvedexSystem.Metlapii ? GetString(Text(38877)) : GetString(Text(35786));
            pictures.FirstPictureNamePicture = this.GetProfileName(r2x.Profile, profileType, sameSpanData);
            if (r8w != null)
                pictures.FirstPictureNameText = this.GetProfileName(r8w.Profile, GetString(Resources.Joints), sameSpanData);
        }

        /// <summary>
        /// Accepts a SameSpanResultsExtended directly, or an optimization result whose
        /// SelectedBeamResults index is inside BeamResults. In that case it returns the selected
        /// entry, which the as-cast turns into null if it is another type. Any other input,
        /// including an index of -1, throws NotSupportedException.
        /// </summary>
        private static SameSpanResultsExtended GetSameSpanResultsExtended(ICheckResults results)
        {
            var result = results as SameSpanResultsExtended;
            if (result != null)
                return result;

            if (results is SameSpanResultsExtendedToBeOptimized optimizedResult)
            {
                // Check the SelectedBeamResults index is within bounds
                if (optimizedResult.SelectedBeamResults >= 0 && optimizedResult.SelectedBeamResults < optimizedResult.BeamResults.Count)
                {
                    return optimizedResult.BeamResults[optimizedResult.SelectedBeamResults] as SameSpanResultsExtended;
                }
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// The optional index points into sameSpanData.ExtendedData, so it must be within that list
        /// whenever it is given for the TalveDex system. The possibly prefixed name is then
        /// formatted for the image together with the description text.
        /// </summary>
        private string GetProfileName(string profile, string descriptionUp, SameSpanData sameSpanData, int? indexExtended = null)
        {
            if (sameSpanData.System == TalvedexSystem.TalveDex)
            {
                // Without an index, the single-input DoubleProfile flag decides. With an index,
                // the flag of that extended entry decides. Either way, the prefix applies only to
                // the Talvedex system.
                if (!indexExtended.HasValue && sameSpanData.DoubleProfile || indexExtended.HasValue && sameSpanData.ExtendedData[indexExtended.Value].DoubleProfile)
                {
                    profile = Resources.cThree + profile;
                }
            }

            return this.GetProfileNameInImage(profile, descriptionUp);
        }

        /// <summary>
        /// Returns the cells of one check-result row. The cell layout must match the headers from
        /// BeginTableHeaderResults. A non-null profile2 adds TableBreakLine to the caption format
        /// and fills the reinforce column. The fire cell is filled only when a fire-resistance type
        /// is active.
        /// </summary>
        private string UpdateStockBucklingFactor(ProfileResult r2x, string caption2, int? indexExtended = null, string profile2 = null)
        {
            string caption = Resources.Bucking_factorFormat;
            string fireResistaneCheck = string.Empty;
            if (profile2 != null)
            {
                caption += Resources.TableBreakLine;
            }

            if (sameSpanData.FireResistanceData != null)
            {
                if (sameSpanData.FireResistanceData.FireResistanceType != FireResistanceType.None)
                {
                    // The critical-temperature method prints a value derived from the profile result. Any other
                    // method prints the check ratio from the fire-resistance result, which must
                    // then be non-null.
                    if (sameSpanData.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                    {
                        // With the critical-temperature method, the cell text comes from
                        // GetFireResistaneCheck for this profile result.
                        var k = this.GetFireResistaneCheck(r2x);
                        fireResistaneCheck = string.Format(RowCellFormat, k);
                    }
                    else
                    {
                        fireResistaneCheck = string.Format(RowCellFormat,
                            ToString(r2x.FireResistance.ProfileResult.Check,
                                Pelvilor.Common.Converters.CheckValueConverter.Instance, Resources.Nd, true));
                    }

                }
            }

            // The outer test already requires an index, so only that extended entry's
            // double-profile flag decides the cThree prefix. Rows written by WriteResult pass no
            // index and therefore never get the prefix.
            string profileName = r2x.Profile;
            if (indexExtended.HasValue && sameSpanData.System == TalvedexSystem.TalveDex)
            {
                if (!indexExtended.HasValue && sameSpanData.DoubleProfile || indexExtended.HasValue && sameSpanData.ExtendedData[indexExtended.Value].DoubleProfile)
                {
                    profileName = Resources.cThree + r2x.Profile;
                }
            }

            // Struts
            string strutsCount = r2x.StrutsCount.ToString();
            if (r2x.StrutsCount > 0)
            {
                strutsCount = r2x.StrutsCount.ToString() + Resources.OpenParenthesis + r2x.StrutsType + Resources.CloseParenthesis;
            }

            // The two format strings are joined, so their placeholders form one sequence. The
            // arguments are: caption, profile name, unit weight, down check, uplift check,
            // deflection check with arrow, deflection, status, struts, profile2 and fire cell.
            // Reordering them shifts every column.
            return string.Format(caption + Resources.Bucking_factor1Format,
                caption2,
                profileName,
                ToString(r2x.UnitWeight, LineWeightConverter, null, true),
                ToString(r2x.DownloadCheck, Pelvilor.Common.Converters.CheckValueConverter.Instance, Resources.Nd, true),
                ToString(r2x.UpliftCheck, Pelvilor.Common.Converters.CheckValueConverter.Instance, Resources.Nd, true),
                FormatDeflectionCheck(
                    r2x.Deflection,
                    r2x.DeflectionCheck, Pelvilor.Common.Converters.CheckValueConverter.Instance, Resources.Nd, true),
                ToString(r2x.Deflection, DeflectConverter, Resources.Nd, true),
                GetStatus(r2x.Status),
                strutsCount,
                profile2,
                fireResistaneCheck);

        }

        /// <summary>
        /// The deflection check is formatted first. The dash comes back unchanged. Any other result
        /// is wrapped in CheckDeflectionUnit together with an arrow that GetDeflectionArrow chooses
        /// from the deflection value itself.
        /// </summary>
        private object FormatDeflectionCheck(double value, double deflectionCheck, IValueConverter converter, string parameter, bool isNotEmpty)
        {
            var formattedValue = ToString(deflectionCheck, converter, parameter, isNotEmpty);

            if (formattedValue.ToString() == ContinuousString)
                return formattedValue;

            return string.Format(Resources.CheckDeflectionUnit, formattedValue, ReportBuilderBase.GetDeflectionArrow(value));
        }

        /// <summary>
        /// Writes the single-input result table. The first row always shows r2x. A second row shows
        /// r8w only for Selsalix and Metlapii, which makes r8w required for those systems.
        /// </summary>
        private void WriteResult(SameSpanData data, ProfileResult r2x, ProfileResult r8w, StringBuilder sb, IList<int> criticalCombinationsIndex)
        {
            bool twoProfile = data.System == TalvedexSystem.Selsalix || data.System == TalvedexSystem.Metlapii;

            sb.AppendLine(HtmlHelper.BeginTable());
            this.BeginTableHeaderResults(sb, false);
            sb.AppendLine(HtmlHelper.BeginTableBody());
            sb.AppendLine(HtmlHelper.BeginTableRow());

            string webCaption = string.Empty;
            if (twoProfile)
            {
                // For two-profile systems each row caption is the Text(41457) format filled with
                // the web label. For other systems the caption stays empty.
                webCaption = string.Format(Text(41457), GetString(Resources.Web_Tension));
            }

            // Indices are added before the row is written, so the list is complete by the time
            // BuildReport passes it on.
            r2x.AddCriticalCombinationsIndex(criticalCombinationsIndex);
            sb.Append(this.UpdateStockBucklingFactor(r2x, webCaption));
            sb.AppendLine(HtmlHelper.EndTableRow());
                 
            if (twoProfile)
            {
                sb.AppendLine(HtmlHelper.BeginTableRow());
                webCaption = string.Format(Text(41457), GetString(Resources.Web_Compression));
                sb.Append(this.UpdateStockBucklingFactor(r8w, webCaption));
                sb.AppendLine(HtmlHelper.EndTableRow());
            }

            sb.AppendLine(HtmlHelper.EndTableBody());

            sb.AppendLine(HtmlHelper.EndTable());
        }

        /// <summary>
        /// Writes the extended result table with one row per extended profile result. The reinforce
        /// column exists only when ReinforceProfile is set. The header writer and each row's
        /// profile2 argument both follow that same test, so the column counts agree.
        /// </summary>
        private void WriteTableSleevedButt(SameSpanData data, ICheckResults results, StringBuilder sb, IList<int> criticalCombinationsIndex)
        {
            bool reinforceProfile = data.ReinforceProfile != null;
            sb.AppendLine(HtmlHelper.BeginTable());
            this.BeginTableHeaderResults(sb, reinforceProfile);
            sb.AppendLine(HtmlHelper.BeginTableBody());
            
            string profileMain = string.Empty;
            string lastProfile = string.Empty;

            // SelsalixSleeved uses the Text(40078) and Text(40099) labels. Other systems use Joint
            // and Text(40145). In both cases the first letter is made upper case.
            if (data.System == TalvedexSystem.SelsalixSleeved)
            {
                profileMain = StringHelper.FirstLetterToUpper(this.GetString(Text(40078)));
                lastProfile = StringHelper.FirstLetterToUpper(this.GetString(Text(40099)));
            }
            else
            {
                profileMain = StringHelper.FirstLetterToUpper(this.GetString(Resources.Joint));
                lastProfile = StringHelper.FirstLetterToUpper(this.GetString(Text(40145)));
            }

            var result = GetSameSpanResultsExtended(results);
            for (int i = 0; i < result.ProfileResults.Count; i++)
            {
                var profileResult = result.ProfileResults[i];
                profileResult.AddCriticalCombinationsIndex(criticalCombinationsIndex);
                    
                sb.AppendLine(HtmlHelper.BeginTableRow());
                string number = (i + 1).ToString();
                // The last row switches to the closing label and drops its number. For example,
                // with three rows on a non-sleeved system the captions are Joint 1, Joint 2, and
                // then the last label with no number.
                if (i == result.ProfileResults.Count - 1)
                {
                    profileMain = lastProfile;
                    number = string.Empty;
                }

                // For SelsalixSleeved the first three rows take OneNumTag, TwoNumTag and an empty
                // number, replacing the plain count. Rows after the third keep the values set
                // above.
                if (data.System == TalvedexSystem.SelsalixSleeved)
                {
                    switch (i)
                    {
                        case 0:
                            number = Resources.OneNumTag;
                            break;
                        case 1:
                            number = Resources.TwoNumTag;
                            break;
                        case 2:
                            number = "";
                            break;
                    }
                }

                // The row index is also passed as the ExtendedData index. The reinforce cell shows
                // ReinforceProfile on the first row and the dash on later rows, and stays absent
                // when no reinforce profile is set.
                sb.Append(this.UpdateStockBucklingFactor(profileResult, string.Format(Resources.StringTwoWordsWithSpace, profileMain, number), i, reinforceProfile ? (i == 0 ? data.ReinforceProfile : ContinuousString) : null));

                sb.AppendLine(HtmlHelper.EndTableRow());
            }

            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());
        }

        /// <summary>
        /// Reads the stored field, so it depends on BuildReport having run. Notes2 and Notes4 are
        /// always written. Notes1 is added for an unrestrained purlin, and Notes6 for both
        /// sandwich-panel restrictions.
        /// </summary>
        protected override void WriteNotes(StringBuilder sb)
        {
            sb.AppendFormat(Resources.Notes3, this.GetString(Resources.Notes2));
            if (this.sameSpanData.PurlinStability == StabilityRestriction.None)
                sb.AppendFormat(Resources.Notes, this.GetString(Resources.Notes1));

            sb.AppendFormat(Resources.Notes, this.GetString(Resources.Notes4));
            if (this.sameSpanData.PurlinStability == StabilityRestriction.PanelsPUR_PIR
                || this.sameSpanData.PurlinStability == StabilityRestriction.PanelsMW)
                sb.AppendFormat(Resources.Notes, this.GetString(Resources.Notes6));
        }

        /// <summary>
        /// Writes the calculation-settings chapter inside a no-break block, so the table is kept
        /// together. When the flag is set, a page break comes before it.
        /// </summary>
        private void WriteCheckResult(StringBuilder sb, bool addPageBreak, bool isUnrestrained)
        {
            if (addPageBreak)
            {
                sb.AppendLine(HtmlHelper.PageBreak);
            }

            sb.AppendLine(HtmlHelper.StartBlockNoBreak);
            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString( Resources.Calculation_settings),
                    Resources.CalculationSettingsHeaderId, false, false, this.Culture, null));
            sb.AppendLine(HtmlHelper.BeginChapter(""));
            sb.AppendLine(HtmlHelper.BeginChapterContent(Resources.CalculationSettingsHeaderId, false));
            this.WriteCalculations(sb, isUnrestrained);

            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());
            sb.AppendLine(HtmlHelper.EndBlockNoBreak);
        }

        /// <summary>
        /// Builds a three-column table of bay, Text(23731) and value. simpleLayout holds for
        /// extended input or a single roof type and switches several rows to a shorter form. The
        /// fire rows are added only when a fire-resistance type is active.
        /// </summary>
        private void WriteCalculations(StringBuilder sb, bool isUnrestrained)
        {
            bool simpleLayout = sameSpanData.IsExtendedInput || sameSpanData.RoofType == RoofType.Single;

            sb.AppendLine(HtmlHelper.BeginTable());
            sb.AppendLine(HtmlHelper.BeginTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableRow());

            sb.AppendFormat(HeaderCell, GetString(Resources.Bay));
            sb.AppendFormat(HeaderCell, GetString(Text(23731)));
            sb.AppendFormat(HeaderCell, GetString(Resources.Value));

            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableHeader());

            sb.AppendLine(HtmlHelper.BeginTableBody());

            if (simpleLayout)
            {
                this.WriteCalculationRow(sb, Text(23787), new[] { Text(23868), Text(24166), Text(24300) }, Resources.Outside);
            }
            else
            {
                // The numbered first cell joins Text(31984), the number 1 formatted with
                // Text(32396) as the format string under the report culture, and the cell-end
                // markup.
                string numberedRow = Text(31984) + (1).ToString(Text(32396), this.Culture) + Resources.FormatTableRColEnd2;
                this.WriteCalculationRow(sb, Text(23787), new[] { numberedRow, Text(27953), Text(32401) }, Text(32669));
            }

            this.WriteCalculationRow(sb, Text(24557), new[] { Text(24580), Text(24752), Text(24819) }, Text(32862));
            this.WriteCalculationRow(sb, Text(24939), new[] { Text(24962), Text(25698), Text(25964) }, Text(33635));

            // This row stays open until EndTableRow after the three-way branch. The unrestrained
            // branch fills it through WriteCalculationCells, and the other two fill it with one
            // formula string.
            sb.AppendLine(HtmlHelper.BeginTableRow());
            if (isUnrestrained)
            {
                if (simpleLayout)
                {
                    this.WriteCalculationCells(sb, Text(26375), new[] { Text(39031), Text(25698), Text(26914) }, Text(39547));
                }
                else
                {
                    string numberedRow = Text(33678) + (1).ToString(Text(32396), this.Culture) + Resources.FormatTableRColEnd2;
                    this.WriteCalculationCells(sb, Text(26375), new[] { numberedRow, Text(34310), Text(34642) }, Text(35070));
                }
            }
            else if (simpleLayout)
            {
                // FormulaBuilder calls add their parts in the order they are made, so the sequence
                // of calls is the displayed order of the formula.
                var formula = new FormulaBuilder()
                    .Bracket(Resources.OpenParenthesis)
                    .Fraction(new SubValue(Text(27456), Text(27459)), new SubValue(Text(27456), Text(27464)))
                    .SupValue(new Bracket(Resources.CloseParenthesis), Text(27476))
                    .Constant(Text(27483))
                    .Bracket(Resources.OpenParenthesis)
                    .Fraction(new SubValue(Text(4144), Text(27486)), new SubValue(Text(4144), Text(27464)))
                    .SupValue(new Bracket(Resources.CloseParenthesis), Text(27476))
                    .Constant(Text(27495))
                    .Constant(Text(27504))
                    .Constant(Text(27511))
                    .Fraction(new SubValue(Text(4144), Text(27486)), new SubValue(Text(4144), Text(27464)))
                    .Constant(Text(27495))
                    .Constant(Text(27504));
                // Text(27323) takes the GetString text of Text(35113) and the formula markup from
                // HtmlHelper.WriteFormula.
                sb.AppendFormat(Text(27323), GetString(Text(35113)), HtmlHelper.WriteFormula(formula));
            }
            else
            {
                // The non-simple formula is built from nested Chain parts, which let one fraction
                // side hold several sub-values and constants.
                var formula = new FormulaBuilder()
                    .Fraction(
                        new SubValue(Text(27456), Text(27459)),
                        new Chain(new IFormulaPart[]
                        {
                            new SubValue(Text(35140), Text(35143)),
                            new SubValue(Text(27456), Text(35146)),
                            new Constant(Text(35151)),
                            new SubValue(Text(35154), Text(35157))
                        }))
                    .Constant(Text(27483))
                    .SubValue(Text(35162), Text(35165))
                    .Fraction(
                        new Chain(new IFormulaPart[]
                        {
                            new SubValue(Text(4144), Text(27486)),
                            new Constant(Text(27483)),
                            new Chain(new IFormulaPart[] { new SubValue(Text(35170), Text(27486)) })
                        }),
                        new Chain(new IFormulaPart[]
                        {
                            new SubValue(Text(35140), Text(35175)),
                            new SubValue(Text(4144), Text(35180)),
                            new Constant(Text(35151)),
                            new SubValue(Text(35154), Text(35157))
                        }))
                    .Constant(Text(27483))
                    .SubValue(Text(35162), Text(35165))
                    .Fraction(
                        new Chain(new IFormulaPart[]
                        {
                            new SubValue(Text(4144), Text(35189)),
                            new Constant(Text(27483)),
                            new Chain(new IFormulaPart[] { new SubValue(Text(35170), Text(35189)) })
                        }),
                        new Chain(new IFormulaPart[]
                        {
                            new SubValue(Text(4144), Text(35198)),
                            new Constant(Text(35151)),
                            new SubValue(Text(35154), Text(35157))
                        }))
                    .Constant(Text(27495))
                    .Constant(Text(27504));
                sb.AppendFormat(Text(27323), GetString(Text(35113)), HtmlHelper.WriteFormula(formula));
            }
            sb.AppendLine(HtmlHelper.EndTableRow());

            this.WriteCalculationRow(sb, Text(27548), new[] { Text(39592), Text(24166), Text(28153) }, Text(39934));

            if (sameSpanData.FireResistanceData != null)
            {
                if (sameSpanData.FireResistanceData.FireResistanceType != FireResistanceType.None)
                {
                    this.WriteCalculationRow(sb, Text(39995), new[] { Text(35230) }, Text(35438));
                    this.WriteCalculationRow(sb, Text(40018), new[] { Text(35514) }, Text(40041));
                }
            }

            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());
        }

        /// <summary>
        /// Wraps the cells from WriteCalculationCells in a table row. The unrestrained row above
        /// calls WriteCalculationCells directly, because its row is opened and closed by the
        /// caller.
        /// </summary>
        private void WriteCalculationRow(StringBuilder sb, string firstCell, IEnumerable<string> innerRows, string captionKey)
        {
            sb.AppendLine(HtmlHelper.BeginTableRow());
            this.WriteCalculationCells(sb, firstCell, innerRows, captionKey);
            sb.AppendLine(HtmlHelper.EndTableRow());
        }

        /// <summary>
        /// Appends the first cell and each inner row as raw markup, so callers must pass ready cell
        /// markup. The inner rows go into a nested table opened with Text(23819). The last cell is
        /// the GetString text of the caption key.
        /// </summary>
        private void WriteCalculationCells(StringBuilder sb, string firstCell, IEnumerable<string> innerRows, string captionKey)
        {
            sb.Append(firstCell);
            sb.Append(Text(23810));
            sb.Append(HtmlHelper.BeginTable(Text(23819), null));
            foreach (string innerRow in innerRows)
            {
                sb.Append(HtmlHelper.BeginTableRow());
                sb.Append(innerRow);
                sb.Append(HtmlHelper.EndTableRow());
            }

            sb.Append(HtmlHelper.EndTable());
            sb.Append(Resources.FormatTableRColEnd2);
            sb.AppendFormat(RowCellNormalBorderFormat, GetString(captionKey));
        }

        /// <summary>
        /// Writes two header rows whose columns must line up with the cells from
        /// UpdateStockBucklingFactor. The reinforce header matches a non-null profile2. The fire
        /// cell in the second row is empty exactly when the row writer leaves its fire cell empty,
        /// since both test the same fire-resistance condition.
        /// </summary>
        private void BeginTableHeaderResults(StringBuilder sb, bool reinforceProfile)
        {
            bool isFireResistance = this.sameSpanData.FireResistanceData != null
                                    && this.sameSpanData.FireResistanceData.FireResistanceType != FireResistanceType.None;

            sb.AppendLine(HtmlHelper.BeginTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat(HeaderModelCell, GetString(Resources.Model));
            sb.AppendFormat(HeaderModelCell, GetString(Resources.Profile));
            sb.AppendFormat(HeaderModelCell, GetString(Resources.Weight_));

            if (reinforceProfile)
            {
                sb.AppendFormat(HeaderModelCell, GetString(Resources.Reinforce));
            }

            // The group header format depends on fire resistance. The fire variant spans the extra
            // fire-check column that appears in the second row.
            sb.AppendFormat(isFireResistance ? Text(36779) : Text(31438), GetString(Text(31483)));
            sb.AppendFormat(HeaderModelCell, GetString(Text(31502)));
            sb.AppendFormat(HeaderModelCell, GetString(Resources.StrutsTitle));
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            string fireCell = string.Empty;
            if (isFireResistance)
            {
                fireCell = string.Format(HeaderCell, GetString(Resources.FireCheck));
            }

            // Text(36839) takes four arguments: the Dn_c and Ds_c captions, the fire cell (empty
            // without fire) and the deflection caption.
            sb.AppendFormat(Text(36839), GetString(Resources.Dn_c), GetString(Resources.Ds_c), fireCell, GetString(Resources.Deflection2chars));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableHeader());
        }

        /// <summary>
        /// Collects two lists of caption/value pairs and lays them out in one table with up to
        /// three pairs per row. In extended mode it then adds wind-zone and snow tables, a
        /// point-load table, and the load-zone images.
        /// </summary>
        private void WriteInput(SameSpanData sameSpanData, StringBuilder sb, ProfileResult r2x, ProfileResult r8w, ICheckResults results)
        {
            // The first column holds six pairs, or seven for CR and GUA. Its length sets the
            // number of table rows.
            List<(string Unit, object value)> loadRows = new List<(string, object)>();
            loadRows.Add((GetString(Resources.Span), ToString(sameSpanData.BayLength, GLConverter, Resources.Format3QuoteAtr, true)));
            loadRows.Add((GetString(Resources.Width), ToString(sameSpanData.LoadWidth, GLConverter, Resources.Format3QuoteAtr, true)));

            loadRows.Add((GetString(Resources.Joint_), sameSpanData.BaysCount));
            loadRows.Add((GetString(Resources.Angle_), ToString(sameSpanData.RoofAngle, AngleConverter, null, true)));
            loadRows.Add((GetString(Resources.Flange), GetFlangeStability(sameSpanData.PurlinStability)));
            // The deflection limit goes through the wL350 format and then PxDeflectionDivisor. The
            // second limit for CR and GUA is formatted the same way.
            loadRows.Add((GetString(Resources.Live_load_deflection), string.Format(Resources.PxDeflectionDivisor, ToString(sameSpanData.DeflectionLimit, Resources.wL350Format))));

            if (sameSpanData.CountryCode == CountryCode.CR || 
                sameSpanData.CountryCode == CountryCode.GUA)
            {
                loadRows.Add((GetString(sameSpanData.CountryCode == CountryCode.CR ? Resources.CR_FullSnowLoad : Resources.GUA_DeflectionOfSecondSnowLoadCase),
                    string.Format(Resources.PxDeflectionDivisor, ToString(sameSpanData.DeflectionLimit2, Resources.wL350Format))));
            }

            List<(string Caption, object value)> loadRows2 = new List<(string Caption, object value)>();
            loadRows2.Add((GetString(Resources.Dead_load), ToString(sameSpanData.DeadLoad, SurfaceLoadConverter, Resources.Nd, true)));
            loadRows2.Add((GetString(Resources.Supplementary_), ToString(sameSpanData.SupplementaryLoad, SurfaceLoadConverter, Resources.Nd, true)));
            loadRows2.Add((GetImposedLoadName(sameSpanData.CountryCode) + Resources.Load_, ToString(sameSpanData.ImposedLoad, SurfaceLoadConverter, Resources.Nd, true)));
            // CR swaps the normal snow row for the partial-snow imposed load row, so every country
            // gets one of the two.
            if (sameSpanData.CountryCode != CountryCode.CR)
            {
                loadRows2.Add((GetString(Resources.Snow_Normal_value_), ToString(sameSpanData.SnowLoad, SurfaceLoadConverter, Resources.Nd, true)));
            }
            else
            {
                loadRows2.Add((GetString(Resources.CR_ImposedLoad_PartialSnowLoad), ToString(sameSpanData.ImposedLoad2, SurfaceLoadConverter, Resources.Nd, true)));
            }
            if (!sameSpanData.IsExtendedInput)
            {
                loadRows2.Add((GetString(Resources.WindUplift), ToString(sameSpanData.WindUplift, SurfaceLoadConverter, Resources.Nd, true)));
                loadRows2.Add((GetString(Resources.WindPress), ToString(sameSpanData.WindPressure, SurfaceLoadConverter, Resources.Nd, true)));
            }

            // A disabled normal force is still listed, shown as a force of 0.
            loadRows2.Add((GetString(Resources.NormalForceFormat) + Text(30941),
                ToString(sameSpanData.IsNormalForce ? sameSpanData.NormalForce : 0, ForceConverter, Resources.Nd, true)));
            if (sameSpanData.CountryCode != CountryCode.CR && sameSpanData.CountryCode != CountryCode.GUA)
            {
                // The accidental snow row is added only outside CR and GUA. It uses the single
                // flag in single-input mode and the first accidental flag in extended mode.
                if ((sameSpanData.IsSnowLoadAc && !sameSpanData.IsExtendedInput)
                || (sameSpanData.IsExtendedInput && sameSpanData.IsSnowLoadAcc_1))
                {
                    loadRows2.Add((GetString(Resources.FireCalculation), ToString(sameSpanData.SnowLoadAc, SurfaceLoadConverter, Resources.Nd, true)));
                }
            }

            if (sameSpanData.System == TalvedexSystem.TalveDex)
            {
                if (!sameSpanData.IsExtendedInput)
                {
                    loadRows2.Add((GetString(Resources.Double_Profile), GetBooleanValue(sameSpanData.DoubleProfile)));
                }
            }

            // The fire normal-force row appears only when the process command-line arguments
            // contain Text(585) and a fire-resistance type is active.
            if (CommandLineArgs.Contains(Text(585)))
            {
                if (sameSpanData.FireResistanceData != null)
                {
                    if (sameSpanData.FireResistanceData.FireResistanceType != FireResistanceType.None)
                    {
                        loadRows2.Add((GetString(Resources.NormalForceFormat) + Text(40280),
                                ToString(sameSpanData.FireResistanceData.NormalForce, ForceConverter, Resources.Nd, true)));
                    }
                }
            }

            if (!sameSpanData.IsExtendedInput)
            {
                if (sameSpanData.CountryCode == CountryCode.CR)
                {
                    // For CR in single-input mode a blank pair is added, which pushes every later
                    // pair one slot further in the layout.
                    loadRows2.Add((string.Empty, string.Empty));
                }

                // The struts row appears when either profile has struts, but it always shows r2x's
                // struts type.
                if (r2x.StrutsCount > 0 || r8w != null && r8w.StrutsCount > 0)
                {
                    loadRows2.Add((GetString(Resources.Bath_), r2x.StrutsType));
                }
            }

            if (sameSpanData.IsExtendedInput)
            {
                var sameSpanResultsExtended = GetSameSpanResultsExtended(results);
                // GetSameSpanResultsExtended returns null only for an optimization entry of
                // another type, which is why null is checked here.
                if (sameSpanData.System == TalvedexSystem.SelsalixSleeved && sameSpanResultsExtended != null)
                {
                    for (int i = 0; i < sameSpanResultsExtended.ProfileResults.Count; i++)
                    {
                        ProfileResult result = sameSpanResultsExtended.ProfileResults[i];
                        string profile = string.Empty;
                        profile = ProfilesExtensions.GetProfileSleeved(result.Profile, true, sameSpanData.CountryCode) + Resources.FormatDelimiter;
                        loadRows2.Add((GetString(Resources.Profile_) + Resources.JoinString + (i + 1).ToString(), profile));
                    }
                }

                if (sameSpanData.System == TalvedexSystem.Selsalix &&
                    sameSpanResultsExtended != null)
                {
                    for (int i = 0; i < sameSpanResultsExtended.ProfileResults.Count; i++)
                    {
                        ProfileResult result = sameSpanResultsExtended.ProfileResults[i];
                        string profile = string.Empty;
                        // For Selsalix the first profile is formatted with false as the second
                        // argument and every later profile with true. SelsalixSleeved passes true
                        // for all of them.
                        profile = ProfilesExtensions.GetProfileSleeved(result.Profile, i != 0, sameSpanData.CountryCode) + Resources.FormatDelimiter;
                        loadRows2.Add((GetString(Resources.Profile_) + Resources.JoinString + (i + 1).ToString(), profile));
                    }
                }
            }
            else
            {
                if (sameSpanData.System == TalvedexSystem.SelsalixSleeved && r2x != null)
                {
                    string profile = string.Empty;
                    profile = ProfilesExtensions.GetProfileSleeved(r2x.Profile, true, sameSpanData.CountryCode) + Resources.FormatDelimiter;
                    loadRows2.Add((GetString(Resources.Profile_), profile));
                }

                // The Selsalix non-extended path dereferences r8w without a check, so it must be
                // present for this system.
                if (sameSpanData.System == TalvedexSystem.Selsalix && r2x != null)
                {
                    string profile = string.Empty;
                    profile = ProfilesExtensions.GetProfileSleeved(r2x.Profile, false, sameSpanData.CountryCode) + Resources.FormatDelimiter;
                    loadRows2.Add((GetString(Resources.Top_Web), profile));
                    profile = string.Empty;
                    profile = ProfilesExtensions.GetProfileSleeved(r8w.Profile, true, sameSpanData.CountryCode) + Resources.FormatDelimiter;
                    loadRows2.Add((GetString(Resources.Bottom_Web), profile));
                }
            }

            if (sameSpanData.System == TalvedexSystem.Metlapii)
            {
                // The overlap rows get the Text(40457) comment. Text(40460) is appended when the
                // matching elongation factor is not exactly 1.
                double selsalixOverlapFirst = sameSpanData.GetSelsalixOverlapFirst();
                double selsalixOverlapLong = sameSpanData.GetSelsalixOverlapLong();

                string selsalixOverlapFirstComment = Text(40457);
                string selsalixOverlapLongComment = Text(40457);

                var elongationFirst = sameSpanData.CalculationSettings.SelsalixElongation.FirstInternalSupport;
                if (elongationFirst != 1d)
                {
                    selsalixOverlapFirstComment += Text(40460);
                }

                var elongationLong = sameSpanData.CalculationSettings.SelsalixElongation.FirstInternalSupportLong;
                if (elongationLong != 1d)
                {
                    selsalixOverlapLongComment += Text(40460);
                }

                // Pads the second list so that both overlap rows land together in the third
                // column. For example, with 6 first-column pairs and 5 second-column pairs, 5 + 2
                // - 6 = 1, so a blank is added. The overlap rows then become items 6 and 7 and
                // fill the third column in rows 0 and 1.
                if (loadRows2.Count + 2 - loadRows.Count == 1)
                {
                    loadRows2.Add((string.Empty, string.Empty));
                }

                loadRows2.Add((GetString(Resources.Overlap) + selsalixOverlapFirstComment, ToString(selsalixOverlapFirst, PLConverter, null, true)));
                loadRows2.Add((GetString(Text(30346)) + selsalixOverlapLongComment, ToString(selsalixOverlapLong, PLConverter, null, true)));
            }

            // A third pair per row is needed only when the second list is longer than the first.
            bool hasSecondCell = loadRows.Count < loadRows2.Count;

            sb.AppendLine(HtmlHelper.BeginTable());
            sb.AppendLine(HtmlHelper.BeginTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat(HeaderGLoand, GetString(Resources.Loads), hasSecondCell ? 6 : 4);
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableBody());

            // Row i shows loadRows[i], then loadRows2[i], then loadRows2[i + loadRows.Count] when
            // there is one. For example, with 6 and 9 pairs the third column holds items 6 to 8 in
            // rows 0 to 2.
            for (int i = 0; i < loadRows.Count; i++)
            {
                sb.AppendLine(HtmlHelper.BeginTableRow());

                sb.AppendFormat(RowCellNormalBorderFormat, loadRows[i].Unit);
                sb.AppendFormat(RowCellFormat, loadRows[i].value);

                if (i < loadRows2.Count)
                {
                    sb.AppendFormat(RowCellNormalBorderFormat, loadRows2[i].Caption);
                    sb.AppendFormat(RowCellFormat, loadRows2[i].value);
                }
                else
                {
                    // Two Resources.Cell fillers take the place of a missing pair, so each row
                    // keeps the same column count.
                    sb.Append(Resources.Cell).Append(Resources.Cell);
                }

                if (hasSecondCell)
                {
                    if (i < loadRows2.Count  - loadRows.Count)
                    {
                        sb.AppendFormat(RowCellNormalBorderFormat, loadRows2[i + loadRows.Count].Caption);
                        sb.AppendFormat(RowCellFormat, loadRows2[i + loadRows.Count].value);
                    }
                    else
                    {
                        sb.Append(Resources.Cell).Append(Resources.Cell);
                    }
                }

                sb.AppendLine(HtmlHelper.EndTableRow());
            }

            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());

            // Metlapii reports add the OverlapBETA1_NoneCaption text under the table.
            if (sameSpanData.System == TalvedexSystem.Metlapii)
            {
                sb.AppendLine(GetString(Resources.OverlapBETA1_NoneCaption));
            }

            if (sameSpanData.IsExtendedInput)
            {
                sb.AppendLine(HtmlHelper.NewLine);
                // A one-row table holds the wind-zone tables in one cell and, when present, the
                // snow table in a second cell.
                sb.AppendLine(HtmlHelper.BeginTable(string.Empty, Resources.LoadCR));
                sb.AppendLine(HtmlHelper.BeginTableRow());

                sb.AppendLine(string.Format(Resources.ImgWidth,""));
                WriteWindPressureZones(sameSpanData,sb);

                sb.AppendLine(string.Format(Resources.FormatTableRColEnd2,""));

                if (sameSpanData.CountryCode != CountryCode.CR)
                {
                    // The snow table appears outside CR when snow drifts or either accidental snow
                    // flag is set. Its normal row always exists, and each accidental row appears
                    // only with its flag.
                    if (sameSpanData.IsSnowDrifts || (sameSpanData.IsSnowLoadAcc_1 || sameSpanData.IsSnowLoadAcc_2))
                    {
                        sb.AppendLine(string.Format(Resources.ImgWidth,""));

                        sb.AppendLine(
                            HtmlHelper.Header4(GetString(Resources.SnowDrifts)));
                        sb.AppendLine(
                            HtmlHelper.BeginTable(Resources.Load0, null));

                        sb.AppendLine(HtmlHelper.BeginTableHeader());
                        sb.AppendLine(HtmlHelper.BeginTableRow());
                        sb.AppendFormat(HeaderCell, GetString(Resources.LoadCase));
                        sb.AppendFormat(HeaderCell, GetString(Resources.Values));
                        sb.AppendFormat(HeaderCell, GetString(Resources.Width));
                        sb.AppendLine(HtmlHelper.EndTableRow());
                        sb.AppendLine(HtmlHelper.EndTableHeader());
                        sb.AppendLine(HtmlHelper.BeginTableBody());

                        sb.AppendLine(HtmlHelper.BeginTableRow());
                        sb.AppendFormat(RowCellNormalBorderFormat, GetString(Resources.Normal));
                        // Each snow row shows the drift value and drift length when drifts apply.
                        // Otherwise it shows the uniform load and leaves the length column empty.
                        if (sameSpanData.IsSnowDrifts)
                        {
                            sb.AppendFormat(RowCellFormat, ToString(sameSpanData.SnowDrifts.Value, SurfaceLoadConverter, Resources.Nd, true));
                            sb.AppendFormat(RowCellFormat, ToString(sameSpanData.SnowDrifts.Length, GLConverter, Resources.Nd, true));
                        }
                        else
                        {
                            sb.AppendFormat(RowCellFormat, ToString(sameSpanData.SnowLoad, SurfaceLoadConverter, Resources.Nd, true));
                            sb.AppendFormat(Resources.EmptyColTag);
                        }
                        sb.AppendLine(HtmlHelper.EndTableRow());

                        if (sameSpanData.IsSnowLoadAcc_1)
                        {
                            sb.AppendLine(HtmlHelper.BeginTableRow());
                            sb.AppendFormat(RowCellNormalBorderFormat, GetString(Resources.Accident_1));

                            if (sameSpanData.IsSnowDriftsAcc1)
                            {
                                sb.AppendFormat(RowCellFormat, ToString(sameSpanData.SnowDriftsAcc1.Value, SurfaceLoadConverter, Resources.Nd, true));
                                sb.AppendFormat(RowCellFormat, ToString(sameSpanData.SnowDriftsAcc1.Length, GLConverter, Resources.Nd, true));
                            }
                            else
                            {
                                sb.AppendFormat(RowCellFormat, ToString(sameSpanData.SnowLoadAc, SurfaceLoadConverter, Resources.Nd, true));
                                sb.AppendFormat(Resources.EmptyColTag);
                            }
                            sb.AppendLine(HtmlHelper.EndTableRow());
                        }

                        if (sameSpanData.IsSnowLoadAcc_2)
                        {
                            sb.AppendLine(HtmlHelper.BeginTableRow());
                            sb.AppendFormat(RowCellNormalBorderFormat, GetString(Resources.Accident_2));
                            if (sameSpanData.IsSnowDriftsAcc2)
                            {
                                sb.AppendFormat(RowCellFormat, ToString(sameSpanData.SnowDriftsAcc2.Value, SurfaceLoadConverter, Resources.Nd, true));
                                sb.AppendFormat(RowCellFormat, ToString(sameSpanData.SnowDriftsAcc2.Length, GLConverter, Resources.Nd, true));
                            }
                            else
                            {
                                sb.AppendFormat(RowCellFormat, ToString(sameSpanData.SnowLoadAcc_2, SurfaceLoadConverter, Resources.Nd, true));
                                sb.AppendFormat(Resources.EmptyColTag);
                            }
                            
                            sb.AppendLine(HtmlHelper.EndTableRow());
                        }
                        sb.AppendLine(HtmlHelper.EndTableBody());
                        sb.AppendLine(HtmlHelper.EndTable());
                        sb.AppendLine(string.Format(Resources.FormatTableRColEnd2,""));
                    }
                }

                sb.AppendLine(HtmlHelper.EndTableRow());
                sb.AppendLine(HtmlHelper.EndTable());

                // The number of load forces, or 0 when load forces are disabled. It controls both
                // the point-load table and the page break after the load-zone images.
                int indexOfLoadForcesRow = sameSpanData.IsLoadForces ? sameSpanData.LoadForces.Count : 0;
                if (indexOfLoadForcesRow > 0)
                {
                    sb.AppendLine(HtmlHelper.NewLine);

                    sb.AppendLine(HtmlHelper.BeginTable());
                    sb.AppendLine(HtmlHelper.BeginTableHeader());
                    sb.AppendLine(HtmlHelper.BeginTableRow());
                    sb.AppendFormat(HeaderMultlineCell, GetString(Resources.ForceFormat));
                    sb.AppendLine(HtmlHelper.EndTableRow());

                    string forceHeaderFormat = Text(41020);
                    sb.AppendLine(HtmlHelper.BeginTableRow());
                    sb.AppendFormat(OneColumnHeaderFormat, GetString(Text(40976)));
                    sb.AppendFormat(OneColumnHeaderFormat, GetString(Resources.Joint));
                    sb.AppendFormat(OneColumnHeaderFormat,
                        string.Format(Text(41003), UnitSymbol(PLConverter)));
                    sb.AppendFormat(OneColumnHeaderFormat,
                        string.Format(forceHeaderFormat, GetString(Text(41039)), UnitSymbol(ForceConverter)));
                    sb.AppendFormat(OneColumnHeaderFormat,
                        string.Format(forceHeaderFormat, GetString(Resources.Supplementary_), UnitSymbol(ForceConverter)));
                    // The header columns must match the body cells below. CR drops the snow column
                    // and adds the partial-snow column last. The body writes PDL, PAL, PSN, PWP,
                    // PWU, PIL and PLL under the same country tests.
                    if(sameSpanData.CountryCode != CountryCode.CR)
                        sb.AppendFormat(OneColumnHeaderFormat,
                        string.Format(forceHeaderFormat, GetString(Resources.Snow_Normal_value_), UnitSymbol(ForceConverter)));
                    sb.AppendFormat(OneColumnHeaderFormat,
                        string.Format(forceHeaderFormat, GetString(Resources.WindP), UnitSymbol(ForceConverter)));
                    sb.AppendFormat(OneColumnHeaderFormat,
                        string.Format(forceHeaderFormat, GetString(Resources.WindU), UnitSymbol(ForceConverter)));
                    sb.AppendFormat(OneColumnHeaderFormat,
                        string.Format(forceHeaderFormat, GetString(Resources.Load1), UnitSymbol(ForceConverter)));
                    if (sameSpanData.CountryCode == CountryCode.CR)
                        sb.AppendFormat(OneColumnHeaderFormat,
                            string.Format(forceHeaderFormat, GetString(Resources.CR_ImposedLoad_PartialSnowLoad), UnitSymbol(ForceConverter)));
                    sb.AppendLine(HtmlHelper.EndTableRow());
                    sb.AppendLine(HtmlHelper.EndTableHeader());
                    sb.AppendLine(HtmlHelper.BeginTableBody());

                    // Point loads are grouped by Index, and each group becomes one table row. The
                    // group's first item supplies the distance, bay and index. Every item writes
                    // Value through its first load-case type and Value2 through its second, and a
                    // later item of the same type overwrites an earlier one.
                    var groups = sameSpanData.LoadForces.GroupBy(c => c.Index);
                    List<LoadForceViewModel> forceViewModels = new List<LoadForceViewModel>();
                    foreach (var row in groups)
                    {
                        // The view model is created with fixed constructor arguments and only the
                        // country code. The fields below are then set from the grouped point
                        // loads.
                        LoadForceViewModel loadRow = new LoadForceViewModel(0, null, null, sameSpanData.CountryCode);
                        loadRow.DistanceToPrevious = row.FirstOrDefault().DistanceToPrevious;
                        loadRow.BayIndex = row.FirstOrDefault().BayIndex;
                        loadRow.Index = row.FirstOrDefault().Index;
                        foreach (var pointLoad in row)
                        {
                            switch (pointLoad.TypeOfLoadCase01)
                            {
                                case TypeOfUILoadCase.ForceLf:
                                    loadRow.ValuePDL = pointLoad.Value;
                                    break;
                                case TypeOfUILoadCase.ForceMf:
                                    loadRow.ValuePAL = pointLoad.Value;
                                    break;
                            }
                            switch (pointLoad.TypeOfLoadCase02)
                            {
                                case TypeOfUILoadCase.ForceMf2:
                                    loadRow.ValuePIL = pointLoad.Value2;
                                    break;
                                case TypeOfUILoadCase.ForceMf3:
                                    loadRow.ValuePSN = pointLoad.Value2;
                                    break;
                                case TypeOfUILoadCase.ForceLf2:
                                    loadRow.ValuePWP = pointLoad.Value2;
                                    break;
                                case TypeOfUILoadCase.ForceLf2Hook:
                                    loadRow.ValuePWU = pointLoad.Value2;
                                    break;
                                case TypeOfUILoadCase.ForceLf3:
                                    loadRow.ValuePLL = pointLoad.Value2;
                                    break;
                            }
                        }

                        forceViewModels.Add(loadRow);
                    }

                    // Rows are numbered from 1 in group order, not by the stored Index. The first
                    // group is labelled with Load2 and 1 through Text(41064).
                    int iForceCount = 0;
                    foreach (var force in forceViewModels)
                    {
                        iForceCount++;

                        sb.AppendLine(HtmlHelper.BeginTableRow());
                        sb.AppendFormat(Text(41064), GetString(Resources.Load2), iForceCount);
                        // Bay 0 is shown as the Text(41234) text, and any other bay as its number.
                        sb.AppendFormat(RowCellFormat, AppendSegmentIndex(force.BayIndex));
                        sb.AppendFormat(RowCellFormat, ToString(force.DistanceToPrevious, PLConverter, Resources.Nd, false));

                        sb.AppendFormat(RowCellFormat, ToString(force.ValuePDL, ForceConverter, Resources.Nd, false));
                        sb.AppendFormat(RowCellFormat, ToString(force.ValuePAL, ForceConverter, Resources.Nd, false));
                        if (sameSpanData.CountryCode != CountryCode.CR)
                        {
                            sb.AppendFormat(RowCellFormat, ToString(force.ValuePSN, ForceConverter, Resources.Nd, false));
                        }
                        sb.AppendFormat(RowCellFormat, ToString(force.ValuePWP, ForceConverter, Resources.Nd, false));
                        sb.AppendFormat(RowCellFormat, ToString(force.ValuePWU, ForceConverter, Resources.Nd, false));
                        sb.AppendFormat(RowCellFormat, ToString(force.ValuePIL, ForceConverter, Resources.Nd, false));
                        if (sameSpanData.CountryCode == CountryCode.CR)
                            sb.AppendFormat(RowCellFormat, ToString(force.ValuePLL, ForceConverter, Resources.Nd, false));

                        sb.AppendLine(HtmlHelper.EndTableRow());
                    }

                    sb.AppendLine(HtmlHelper.EndTableBody());
                    sb.AppendLine(HtmlHelper.EndTable());
                    sb.AppendLine($"{GetString(Resources.Segment)}");
                }

                sb.AppendLine(HtmlHelper.NewLine);
                sb.AppendLine(HtmlHelper.Header3(GetString(Resources.Trapeze_Section_Forces)));
                WriteLoadZones(sameSpanData, sb);
                // When load forces are present, the page breaks after the load-zone images.
                if (indexOfLoadForcesRow > 0)
                {
                    sb.AppendLine(HtmlHelper.PageBreak);
                }
            }
        }

        /// <summary>
        /// Returns the Text(41234) caption for 0 and the plain invariant number for every other
        /// value, including negatives.
        /// </summary>
        private string AppendSegmentIndex(int index)
        {
            if (index == 0)
            {
                return GetString(Text(41234));
            }

            return index.ToString();
        }


        /// <summary>
        /// When either second zone list exists, each zone set is written only if its calculate flag
        /// is set, with captions taken from the ClimaLoads resources, so both flags false writes
        /// nothing. Without second lists, one table is written from the first lists under the
        /// WindZones caption.
        /// </summary>
        private void WriteWindPressureZones(SameSpanData data, StringBuilder sb)
        {
           if (data.WindZonesPressure2 != null || data.WindZonesUplift2 != null)
            {
                if (data.CalculateWindLoad)
                {
                   WriteTableText(sb, data.WindZonesPressure, data.NumberOfWindZonesPressure,
                        data.WindZonesUplift, data.NumberOfWindZonesUplift, 
                        Pelvilor.ClimaLoads.Properties.Resources.ResourceManager.GetString(Resources.WindZones1, Culture));
                }

                if (data.CalculateWindLoad2)
                {
                    WriteTableText(sb, data.WindZonesPressure2, data.NumberOfWindZonesPressure2,
                        data.WindZonesUplift2, data.NumberOfWindZonesUplift2, Pelvilor.ClimaLoads.Properties.Resources.ResourceManager.GetString(Resources.WindZones11, Culture));
                }

                return;
            }

            WriteTableText(sb, data.WindZonesPressure, data.NumberOfWindZonesPressure,
                data.WindZonesUplift, data.NumberOfWindZonesUplift, GetString(Resources.WindZones));
        }

        /// <summary>
        /// Writes one wind-zone table. The row count is the larger of the two clipped zone counts.
        /// </summary>
        private void WriteTableText(StringBuilder sb,
            List<WindZone> lWZP, int bayWindPressure,
            List<WindZone> lWZU, int bayWindUplift,
            string caption = null)
        {
            if (!String.IsNullOrEmpty(caption))
            {
                sb.AppendLine(HtmlHelper.Header4(caption));
            }

            sb.AppendLine(HtmlHelper.BeginTable(Resources.tbWindZones, Resources.tabTableBorderWidthAuto));

            sb.AppendLine(HtmlHelper.BeginTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat(HeaderCell, GetString(Resources.Zone));
            sb.AppendFormat(HeaderCell, GetString(Resources.WindUplift));
            sb.AppendFormat(HeaderCell, GetString(Resources.Width));
            sb.AppendFormat(HeaderCell, GetString(Resources.WindPress));
            sb.AppendFormat(HeaderCell, GetString(Resources.Width));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableBody());

            // Each count is clipped to the smaller of the list length and the declared number of
            // zones. A null list counts as 0. For example, four listed zones with a declared count
            // of 3 give three rows.
            var pressureCount = Math.Min(lWZP?.Count ?? 0, bayWindPressure);
            var upliftCount = Math.Min(lWZU?.Count ?? 0, bayWindUplift);
            // The values are declared outside the loop, so when one list runs out its last value
            // repeats in the remaining rows. The widths are reset to the dash on every row. For
            // example, three pressure zones and one uplift zone show the uplift value in all three
            // rows.
            string value1 = ContinuousString;
            string value3 = ContinuousString;
            for (var i = 0; i < Math.Max(upliftCount, pressureCount); i++)
            {
                string value2 = ContinuousString;
                string value4 = ContinuousString;

                if (i < pressureCount)
                {
                    var wz = lWZP[i];
                    value1 = ToString(wz.Value, SurfaceLoadConverter, Resources.Nd, true);
                    // The last zone of each list gets no width and keeps the dash. For example,
                    // with three zones, widths appear for zones 1 and 2 only.
                    if (i < pressureCount - 1)
                        value2 = ToString(wz.Length, GLConverter, Resources.Nd, true);
                }

                if (i < upliftCount)
                {
                    var wz = lWZU[i];
                    value3 = ToString(wz.Value, SurfaceLoadConverter, Resources.Nd, true);
                    if (i < upliftCount - 1)
                        value4 = ToString(wz.Length, GLConverter, Resources.Nd, true);
                }

                sb.AppendLine(HtmlHelper.BeginTableRow());
                // The cells follow the header order: zone label, uplift value, uplift width,
                // pressure value, pressure width.
                sb.AppendFormat(OneColumnFormat, StringHelper.FirstLetterToUpper(GetString(Text(31273))), i + 1);
                sb.AppendFormat(RowCellFormat, value3);
                sb.AppendFormat(RowCellFormat, value4);
                sb.AppendFormat(RowCellFormat, value1);
                sb.AppendFormat(RowCellFormat, value2);
                sb.AppendLine(HtmlHelper.EndTableRow());

            }

            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());
        }
    }
}
