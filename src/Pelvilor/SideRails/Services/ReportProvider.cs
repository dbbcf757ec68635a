/*
 * Builds the HTML pieces of a side-rail design report, and the beam images it links to, for
 * derived providers that assemble the whole document in CreateReport. The Module property chooses
 * between the Member and Wall layouts. Each Write method appends markup to a StringBuilder owned
 * by the caller, so the caller sets the order of chapters and tables. Fire resistance counts as
 * active whenever FireResistanceData is non-null and its type is not None. The criteria table, the
 * results header and GetProfileResult all apply this test, so their fire rows and columns appear
 * together. Text comes from GetString keys and values from ToString with unit converters, both
 * base-class helpers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common;
using Pelvilor.Common.Converters;
using Pelvilor.Common.FireResistance;
using Pelvilor.Common.Html;
using Pelvilor.Common.Report;
using CI.Common.UnitConverters;
using CheckValueConverter = Pelvilor.Common.Converters.CheckValueConverter;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.SideRails;
using Pelvilor.SideRails.Services.Report;

namespace Pelvilor.SideRails.Services
{
    /// <summary>
    /// Abstract base: subclasses supply Module and CreateReport and call the protected writers with
    /// the data of one side-rail calculation.
    /// </summary>
    abstract class ReportProvider : FireResistanceReportBuilder, IReportProvider
    {
        /// <summary>
        /// File name under which the load-zone image is generated and then referenced from an img
        /// tag; it is written only for extended input.
        /// </summary>
        protected const string BeamExtImageName = "LoadZones.png";

        /// <summary>
        /// File name of the main beam image; both GenerateImage and the img tag use this constant,
        /// so the generated file and the reference always agree.
        /// </summary>
        protected const string BeamImageName = "Beam.png";

        /// <summary>
        /// Anchor id passed to the criteria chapter header and reused for its content block.
        /// </summary>
        protected const string CriteriaChapterId = "Criteria";
        protected const string GeometryChapterId = "Geometry";
        protected const string ResultsChapterId = "CheckResults";

        /// <summary>
        /// Selects the layout. Member adds the load-width and sleeve rows to the geometry table and
        /// picks the member header title. Wall adds side-rail and load-width columns to the results
        /// header.
        /// </summary>
        public abstract Modules Module { get; }

        /// <summary>
        /// Only forwards the output directory and culture to the base builder.
        /// </summary>
        public ReportProvider(string outputDir, CultureInfo culture) : base(outputDir, culture)
        {
        }

        /// <summary>
        /// Each derived provider returns its report as a string built with the protected helpers
        /// below.
        /// </summary>
        public abstract string CreateReport(IUserInfo userInfo,
            IList<TypeOfLoadCase> availableLoadCases,
            IList<(CombinationCritical DoublePurlinSlidePositive, CombinationCritical DoublePurlinSlideNegative)> combinationCriticals,
            ProjectInfo projectInfo,
            IProject project,
            object model,
            CalcController.ICheckResults results,
            CalcController.Results.ISelectedResultsProvider selectedResults);

        #region Criteria Chapter
        /// <summary>
        /// Formats a deflection utilisation and appends the arrow from GetDeflectionArrow, chosen
        /// by whether the load situation is uplift.
        /// </summary>
        private object DeflectionCheckToString(LoadSituationType loadSituation, double deflection, double deflectionCheck, IValueConverter converter, string param, bool unit)
        {
            object toString = ToString(deflectionCheck, converter, param, unit);
            // If the formatted value reads '-', it is returned as is, so no arrow is attached to a
            // dash.
            if (toString.ToString() == "-")
            {
                return toString;
            }

            // Example: a formatted value of 0.85 under an uplift situation becomes '0.85', a
            // space, then the uplift arrow.
            return $"{toString} {GetDeflectionArrow(loadSituation.IsUplift())}";
        }

        /// <summary>
        /// Maps the wall cladding type to its localized label for the geometry table. Any enum
        /// value besides No, SelfBearing and Suspended throws ArgumentOutOfRangeException, so a new
        /// cladding type needs a case here.
        /// </summary>
        private object GetCladdingType(WallCladdingType claddingType)
        {
            switch (claddingType)
            {
                case WallCladdingType.No:
                    return GetString("EB_WallCladdingNo");
                case WallCladdingType.SelfBearing:
                    return GetString("EB_WallCladdingSelfBearing");
                case WallCladdingType.Suspended:
                    return GetString("EB_WallCladdingSuspended");
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        #endregion

        #region Results Chapter
        /// <summary>
        /// Turns one result row into table cells: the first item goes in a plain cell and all later
        /// items in centred cells; in GetProfileResult's lists the first item is the profile name.
        /// Example: [Z200, 5.2, 3] gives &lt;td&gt;Z200&lt;/td&gt;&lt;td
        /// class='center'&gt;5.2&lt;/td&gt;&lt;td class='center'&gt;3&lt;/td&gt;. An empty list
        /// gives an empty string.
        /// </summary>
        protected static string FormatProfileResult(List<object> res)
        {
            return string.Join(string.Empty, res.Take(1).Select(i => $"<td>{i}</td>")
                .Concat(res.Skip(1).Select(i => $"<td class='center'>{i}</td>")));
        }

        /// <summary>
        /// Builds the cell values of one results row: profile, weight, struts, ULS pressure ratio,
        /// ULS uplift ratio, an optional fire ratio, SLS deflection ratio, deflection and status.
        /// With fire active the list has nine items, otherwise eight, matching the four or three
        /// sub-columns under the ratio heading of WriteResultsTableHeader. bayResult and its
        /// CombinationCriticalSLS must be non-null.
        /// </summary>
        protected List<object> GetProfileResult(FireResistanceData fireResistanceData, ProfileResult bayResult, string profilePrefix)
        {
            // Stays empty unless fire resistance is active; string.Format also turns a null check
            // value into an empty string.
            var fireResult = string.Empty;
            if (fireResistanceData != null
                && fireResistanceData.FireResistanceType != FireResistanceType.None)
            {
                // The critical-temperature method takes its value from GetFireResistaneCheck;
                // every other method formats the stored fire check with the default check format.
                if (fireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                {
                    var value = GetFireResistaneCheck(bayResult);
                    fireResult = string.Format("{0}", value);
                }
                else
                {
                    // Outside the critical-temperature method this reads bayResult.FireResistance.ProfileResult, so
                    // that object must be set whenever fire resistance is active.
                    fireResult = string.Format("{0}", ToString(bayResult.FireResistance.ProfileResult.Check,
                        CheckValueConverter.Instance, "default"));
                }
                // Fire row: fireResult sits between the uplift ratio and the SLS ratio, where the
                // header places its fire sub-column.
                return new List<object>()
                {
                    profilePrefix + bayResult.Profile,
                    ToString(bayResult.UnitWeight, LineWeightConverter.Instance, null),
                    bayResult.StrutsCount,
                    ToString(bayResult.DownloadCheck, CheckValueConverter.Instance, "default"),
                    ToString(bayResult.UpliftCheck, CheckValueConverter.Instance, "default"),
                    fireResult,
                    DeflectionCheckToString(bayResult.CombinationCriticalSLS.LoadSituation, bayResult.Deflection, bayResult.DeflectionCheck, CheckValueConverter.Instance, "default", true),
                    ToString(bayResult.Deflection, DeflectConverter.Instance, "default"),
                    GetStatus(bayResult.Status)
                };
            }

            // Non-fire row: same order without the fire cell, so it holds one item fewer.
            return new List<object>()
            {
                profilePrefix + bayResult.Profile,
                ToString(bayResult.UnitWeight, LineWeightConverter.Instance, null),
                bayResult.StrutsCount,
                ToString(bayResult.DownloadCheck, CheckValueConverter.Instance, "default"),
                ToString(bayResult.UpliftCheck, CheckValueConverter.Instance, "default"),
                DeflectionCheckToString(bayResult.CombinationCriticalSLS.LoadSituation, bayResult.Deflection, bayResult.DeflectionCheck, CheckValueConverter.Instance, "default", true),
                ToString(bayResult.Deflection, DeflectConverter.Instance, "default"),
                GetStatus(bayResult.Status),
            };
        }

        /// <summary>
        /// Renders the beam sketch with span, centres, material and selected profile labels, writes
        /// it under BeamImageName and appends an img tag for it. With extended input a second
        /// load-zone image follows under its own heading. When IsExtendedInput is true, results
        /// must be a SameSpanResultsExtended, because the cast result is dereferenced without a
        /// null check.
        /// </summary>
        protected void WriteBeamImage(SideRailsData2 data, CalcController.ICheckResults results, ProfileResult endBayResult, ProfileResult innBayResult, StringBuilder sb)
        {
            // Length and centres use two decimals, so a BayLength of 6 gives 'L = 6.00 m'. These
            // string.Format calls pass no culture, so the current thread culture sets the decimal
            // separator. The material text combines the country code with the Fy of that country's
            // Z profile set, and the load-width label is hidden when there is no end-bay result.
            var imageViewModel = new SameSpanImageViewModel
            {
                Length = string.Format("L = {0:0.00} m", data.BayLength),
                LoadWidth = string.Format("{0}: {1:0.00} m", GetString("SR_Centres"), data.Centres),
                Legend = string.Format("L - {0}", GetString("SR_BayLength")),
                Material = GetMaterialFullText(data.CountryCode,
                    ProfilesZ.GetInstance(data.CountryCode).Fy),
                LoadWidthVisibility = endBayResult == null ? Visibility.Hidden : Visibility.Visible
            };

            // With extended input the labels come from the scaled results, not from endBayResult
            // and innBayResult.
            if (data.IsExtendedInput)
            {
                var scaleResults = results as CalcController.Purlins.SameSpanResultsExtended;
                // Labels are set only when there are at least three profile results; with fewer,
                // Profile1 and Profile2 keep the view model's defaults.
                if (scaleResults.ProfileResults.Count > 2)
                {
                    imageViewModel.Profile1 = GetProfileNameInImage(scaleResults.ProfileResults[0].Profile,
                        GetString("SSR_SelectedProfileEndBay"));
                    imageViewModel.Profile2 = GetProfileNameInImage(scaleResults.ProfileResults[1].Profile,
                        GetString("SSR_SelectedProfileInnerBay"));
                    // A third profile that differs from the second is appended, untitled, to the
                    // inner-bay label. Example: Z200, Z170, Z190 gives the inner label for Z170
                    // followed by ', ' and Z190. Z200, Z170, Z170 shows Z170 once.
                    if (scaleResults.ProfileResults[2].Profile != scaleResults.ProfileResults[1].Profile)
                    {
                        imageViewModel.Profile2 += ", " + GetProfileNameInImage(scaleResults.ProfileResults[2].Profile, string.Empty);
                    }
                }
            }
            else if (endBayResult != null)
            {
                // Both Heb variants label the first profile as the end bay. Every other system
                // shows one selected profile.
                var profileTitle = data.TalvedexSystem == TalvedexSystem.Heb || data.TalvedexSystem == TalvedexSystem.HebsonButtJoints ? GetString("SSR_SelectedProfileEndBay") : GetString("SSR_SelectedProfile");
                imageViewModel.Profile1 = GetProfileNameInImage(endBayResult.Profile, profileTitle);
                // Without an inner-bay result only Profile1 is set.
                if (innBayResult != null)
                {
                    imageViewModel.Profile2 = GetProfileNameInImage(innBayResult.Profile, GetString("SSR_SelectedProfileInnerBay"));
                }
            }

            SameSpanImageBase img;
            // HebsonButtJoints falls to the default case and gets the butt image, while the label
            // at the end-bay title step treats it like Heb.
            switch (data.TalvedexSystem)
            {
                case TalvedexSystem.Sleeved:
                    img = new SleevedImage();
                    break;
                case TalvedexSystem.Heb:
                    img = new HebImage();
                    break;
                default:
                    img = new ButtImage();
                    break;
            }

            // The chosen drawing binds to imageViewModel, so the labels set above appear on it.
            img.DataContext = imageViewModel;
            // Generated at the drawing's own width and height; the img tag then refers to the file
            // by the same constant name.
            GenerateImage(img, img.ImageWidth, img.ImageHeigth, BeamImageName);
            sb.AppendFormat("<img src=\"{0}\" />", BeamImageName);

            // The same view model is reused for the load-zone image. Its profile labels are
            // overwritten only after GenerateImage has been called for the beam image.
            if (data.IsExtendedInput)
            {
                var scaleResults = results as CalcController.Purlins.SameSpanResultsExtended;
                // As above, the three untitled labels are filled only when there are at least
                // three results; otherwise the labels are left untouched.
                if (scaleResults.ProfileResults.Count > 2)
                {
                    imageViewModel.Profile1 = GetProfileNameInImage(scaleResults.ProfileResults[0].Profile, string.Empty);
                    imageViewModel.Profile2 = GetProfileNameInImage(scaleResults.ProfileResults[1].Profile, string.Empty);
                    imageViewModel.Profile3 = GetProfileNameInImage(scaleResults.ProfileResults[2].Profile, string.Empty);
                }

                // Mirrors the first switch: Sleeved and Heb get their own extended drawings, and
                // every other system, HebsonButtJoints included, gets the butt drawing.
                switch (data.TalvedexSystem)
                {
                    case TalvedexSystem.Sleeved:
                        img = new SleevedExtImage();
                        break;
                    case TalvedexSystem.Heb:
                        img = new HebExtImage();
                        break;
                    default:
                        img = new ButtExtImage();
                        break;
                }

                img.DataContext = imageViewModel;
                GenerateImage(img, img.ImageWidth, img.ImageHeigth, BeamExtImageName);

                // Two line breaks, a Header3 heading and one more break separate the load-zone
                // image from the beam image.
                sb.AppendLine(HtmlHelper.NewLine);
                sb.AppendLine(HtmlHelper.NewLine);
                sb.AppendLine(HtmlHelper.Header3(GetString("SSR_ExtImageTitle")));
                sb.AppendLine(HtmlHelper.NewLine);

                sb.AppendFormat("<img src=\"{0}\" />", BeamExtImageName);
            }
        }

        /// <summary>
        /// Writes the design criteria as a level-2 chapter holding the criteria table. With
        /// breakPage the chapter is wrapped in the StartBlockNoBreak and EndBlockNoBreak pair. Both
        /// checks read the same flag, so the pair always opens and closes together.
        /// </summary>
        protected void WriteCriteriaChapter(SideRailsData2 data, StringBuilder sb, bool breakPage)
        {
            if (breakPage)
            {
                sb.AppendLine(HtmlHelper.StartBlockNoBreak);
            }
            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("SSR_DesignCriteria"), CriteriaChapterId, false, false, Culture));
            // BeginChapter and BeginChapterContent must be closed in reverse order by
            // EndChapterContent and EndChapter; the content block reuses CriteriaChapterId.
            sb.AppendLine(HtmlHelper.BeginChapter(""));
            sb.AppendLine(HtmlHelper.BeginChapterContent(CriteriaChapterId, false));
            WriteCriteriaTable(data, sb);
            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());

            if (breakPage)
            {
                sb.AppendLine(HtmlHelper.EndBlockNoBreak);
            }
        }

        /// <summary>
        /// Writes a three-column table of criterion id, equation and localized description. Most
        /// equations are a small borderless table of three rows: numerators, rule lines and
        /// denominators. Operator and limit cells use rowspan=3 to sit across all three rows, so
        /// each fraction needs exactly one cell in every row.
        /// </summary>
        protected void WriteCriteriaTable(SideRailsData2 data, StringBuilder sb)
        {
            sb.AppendLine(HtmlHelper.BeginTable());
            sb.AppendLine(HtmlHelper.BeginTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<th>{0}</th>", GetString("SSR_Crit"));
            sb.AppendFormat("<th>{0}</th>", GetString("SSR_Equation"));
            sb.AppendFormat("<th>{0}</th>", GetString("SSR_Utilization"));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableBody());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.Append("<td>C1</td>");

            sb.Append("<td>");
            // C1, axial force and bending interaction: N_Ed/N_c,Rd + M_y,Ed/M_c,y,Rd +
            // M_z,Ed/M_c,z,Rd ≤ 1.0.
            sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
            sb.Append(HtmlHelper.BeginTableRow());
            // The limit is formatted with F1 in Culture, so it reads 1.0 or 1,0 depending on the
            // decimal separator.
            sb.Append($"<td class='nopadding'>N<sub>Ed</sub></td><td rowspan=3>+</td>" +
                      $"<td class='nopadding'>M<sub>y,Ed</sub></td><td rowspan=3>+</td>" +
                      $"<td class='nopadding'>M<sub>z,Ed</sub></td>" +
                      $"<td rowspan=3 style=\"padding: 5px\"> ≤ {1.0.ToString("F1", Culture)}</td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append("<td class='nopadding'><hr /></td>" +
                      "<td class='nopadding'><hr /></td>" +
                      "<td class='nopadding'><hr /></td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append("<td class='nopadding'>N<sub>c,Rd</sub></td>" +
                      "<td class='nopadding'>M<sub>c,y,Rd</sub></td>" +
                      "<td class='nopadding'>M<sub>c,z,Rd</sub></td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.EndTable());
            sb.Append("</td>");

            sb.AppendFormat("<td>{0}</td>", GetString("SR_NMInteraction"));
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.Append("<td>C2</td>");
            sb.Append("<td>");
            // C2, shear: V_Ed/V_b,Rd ≤ 1.0, a single fraction, so each of the three rows holds one
            // cell.
            sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append($"<td class='nopadding'>V<sub>Ed</sub></td>" +
                      $"<td rowspan=3 style=\"padding: 5px\"> ≤ {1.0.ToString("F1", Culture)}</td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append("<td class='nopadding'><hr /></td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append("<td class='nopadding'>V<sub>b,Rd</sub></td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.EndTable());
            sb.Append("</td>");
            sb.AppendFormat("<td>{0}</td>", GetString("SSR_ShearCapacity"));
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.Append("<td>C3</td>");
            sb.Append("<td>");
            // C3, bending with shear, stated for V_Ed above half of V_w,Rd. It has four fractions,
            // N_Ed/N_c,Rd, M_y,Ed/M_c,Rd, M_f,Rd/M_pl,Rd and 2V_Ed/V_w,Rd, joined by spanning text
            // cells that supply '+ (1 -', ')(' and '- 1)²'.
            sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append($"<td class='nopadding'>N<sub>Ed</sub></td><td rowspan=3>+</td>" +
                      $"<td class='nopadding'>M<sub>y,Ed</sub></td><td rowspan=3>+ (1 -</td>" +
                      $"<td class='nopadding'>M<sub>f,Rd</sub></td><td rowspan=3>)(</td>" +
                      $"<td class='nopadding'>2V<sub>Ed</sub></td><td rowspan=3> - 1)<sup>2</sup></td>" +
                      $"<td rowspan=3 style=\"padding: 5px\"> ≤ {1.0.ToString("F1", Culture)} &nbsp;&nbsp;&nbsp;V<sub>Ed</sub> > {0.5.ToString("F1", Culture)} V<sub>w,Rd</sub></td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append("<td class='nopadding'><hr /></td>" +
                      "<td class='nopadding'><hr /></td>" +
                      "<td class='nopadding'><hr /></td>" +
                      "<td class='nopadding'><hr /></td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.BeginTableRow());
            sb.Append("<td class='nopadding'>N<sub>c,Rd</sub></td>" +
                      "<td class='nopadding'>M<sub>c,Rd</sub></td>" +
                      "<td class='nopadding'>M<sub>pl,Rd</sub></td>" +
                      "<td class='nopadding'>V<sub>w,Rd</sub></td>");
            sb.Append(HtmlHelper.EndTableRow());
            sb.Append(HtmlHelper.EndTable());
            sb.Append("</td>");
            sb.AppendFormat("<td>{0}</td>", GetString("SSR_BendShearCapacity"));

            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            // C4 depends on the outer flange. With no stability restriction it uses the
            // lateral-torsional buckling form below; with any restriction it is built with
            // FormulaBuilder instead.
            if (data.OuterFlangeStability == StabilityRestriction.None)
            {
                sb.Append("<td>C4</td>");
                sb.Append("<td>");
                sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
                sb.Append(HtmlHelper.BeginTableRow());
                // Reads as 1/χ_LT (N_Ed/N_c,Rd + M_y,Ed/M_y,c,Rd) + M_z,Ed/M_c,z,Rd +
                // M_fz,Ed/M_fz,Rd ≤ 1.0, so the numerator, rule and denominator rows each hold
                // five cells.
                sb.Append($"<td class='nopadding'>1</td><td rowspan=3>(</td><td class='nopadding'>N<sub>Ed</sub>" +
                          $"<td rowspan=3>+</td>" +
                          $"<td class='nopadding'>M<sub>y,Ed</sub></td>" +
                          $"<td rowspan=3>) +</td>" +
                          $"<td class='nopadding'>M<sub>z,Ed</sub></td>" +
                          $"<td rowspan=3> +</td>" +
                          $"<td class='nopadding'>M<sub>fz,Ed</sub></td>" +
                          $"<td rowspan=3 style=\"padding: 5px\"> ≤ {1.0.ToString("F1", Culture)}</td>");
                sb.Append(HtmlHelper.EndTableRow());
                sb.Append(HtmlHelper.BeginTableRow());
                sb.Append("<td class='nopadding'><hr /></td>" +
                          "<td class='nopadding'><hr /></td>" +
                          "<td class='nopadding'><hr /></td>" +
                          "<td class='nopadding'><hr /></td>" +
                          "<td class='nopadding'><hr /></td>");
                sb.Append(HtmlHelper.EndTableRow());
                sb.Append(HtmlHelper.BeginTableRow());
                sb.Append("<td class='nopadding'>χ<sub>LT</sub></td>" +
                          "<td class='nopadding'>N<sub>c,Rd</sub></td>" +
                          "<td class='nopadding'>M<sub>y,c,Rd</sub></td>" +
                          "<td class='nopadding'>M<sub>c,z,Rd</sub><td class='nopadding'>M<sub>fz,Rd</sub></td>");
                sb.Append(HtmlHelper.EndTableRow());
                sb.Append(HtmlHelper.EndTable());
                sb.Append("</td>");
                sb.AppendFormat("<td>{0}</td>", GetString("SR_LtbBendingcapacity"));
            }
            else
            {
                // The placeholders are swapped, so the formula ({1}) fills the equation column and
                // the C4Description text ({0}) fills the description column. The formula is
                // N_Ed/(χ_i N_Rk/γ_M1) + k_ii (M_y,Ed + ΔM_y,Ed)/(χ_LT M_y,Rk/γ_M1) + k_ii (M_z,Ed
                // + ΔM_z,Ed)/(M_z,Rk/γ_M1) ≤ 1,0. Its limit is the fixed text '1,0' and is not
                // formatted with Culture.
                sb.AppendFormat("<td>C4</td><td>{1}</td><td>{0}</td>", GetString("C4Description"),
                    HtmlHelper.WriteFormula(new FormulaBuilder()
                        .Fraction(new SubValue("N", "Ed"), new Chain(
                            new SubValue("χ", "i"),
                            new SubValue("N", "Rk"),
                            new Constant("/"),
                            new SubValue("γ", "M1")))
                        .Constant("+")
                        .SubValue("k", "ii")
                        .Fraction(new Chain(
                            new SubValue("M", "y,Ed"),
                            new Constant("+"),
                            new Chain(new SubValue("ΔM", "y,Ed"))),
                            new Chain(
                                new SubValue("χ", "LT"),
                                new SubValue("M", "y,Rk"),
                                new Constant("/"),
                                new SubValue("γ", "M1")))
                        .Constant("+")
                        .SubValue("k", "ii")
                        .Fraction(new Chain(
                            new SubValue("M", "z,Ed"),
                            new Constant("+"),
                            new Chain(new SubValue("ΔM", "z,Ed"))),
                            new Chain(
                                new SubValue("M", "z,Rk"),
                                new Constant("/"),
                                new SubValue("γ", "M1")))
                        .Constant("&le;")
                        .Constant("1,0")));
            }
            sb.AppendLine(HtmlHelper.EndTableRow());

            // Fire rows are added under the same test as the fire columns of the results header.
            // F1 compares the steel temperature θ_a,t with the critical temperature θ_a,cr, and F2
            // compares the design effect in fire E_fi,d with the resistance R_fi,d,t.
            if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
            {
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.Append("<td>F1</td>");
                sb.Append("<td>");
                sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
                sb.Append(HtmlHelper.BeginTableRow());
                // Single-row equation: no fraction, only the inequality in one table row.
                sb.Append($"<td class='nopadding'>θ<sub>a,t</sub></td><td rowspan=0 style=\"padding: 5px\"> ≤ θ<sub> a, cr</sub></td>");
                sb.Append(HtmlHelper.EndTableRow());
                sb.Append(HtmlHelper.EndTable());
                sb.Append("</td>");
                sb.AppendFormat("<td>{0}</td>", GetString("FR_FireCriticalTemperature"));
                sb.AppendLine(HtmlHelper.EndTableRow());

                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.Append("<td>F2</td>");
                sb.Append("<td>");
                sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
                sb.Append(HtmlHelper.BeginTableRow());
                sb.Append($"<td class='nopadding'>E<sub>fi,d</sub></td><td rowspan=0 style=\"padding: 5px\"> ≤ R<sub> fi,d,t</sub></td>");
                sb.Append(HtmlHelper.EndTableRow());
                sb.Append(HtmlHelper.EndTable());
                sb.Append("</td>");
                sb.AppendFormat("<td>{0}</td>", GetString("FRR_FireResistance"));
                sb.AppendLine(HtmlHelper.EndTableRow());
            }

            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());
        }

        /// <summary>
        /// Writes the load and geometry table as two label/value pairs per row, the left pair from
        /// values and the right pair from values2. For extended input a load-zone table follows.
        /// result supplies the struts type and, in Member mode, the sleeve size. result2 is the
        /// inner-bay result and is read only for the non-extended Heb sleeve row.
        /// </summary>
        protected void WriteLoadAndGeometryTable(
            SideRailsData2 data,
            StringBuilder sb,
            ProfileResult result,
            ProfileResult result2,
            CalcController.ICheckResults results)
        {
            // Left column: bay length, load width (Member only), number of spans, outer flange,
            // deflection limit, cladding type and struts type, six or seven entries. The number of
            // table rows comes from this list.
            var values = new List<(string, object)>(7)
            {
                (
                    GetString("SR_BayLength"),
                    ToString(
                        data.BayLength,
                        GLConverter.Instance,
                        "CustomFormat F3") // fix 3 fractional digits
                ),
            };
            if (Module == Modules.Member)
            {
                values.Add((
                    GetString("VS_LoadWidth"),
                    ToString(
                        data.Centres,
                        GLConverter.Instance,
                        "CustomFormat F3") // fix 3 fractional digits
                ));
            }

            values.Add((
                GetString("VS_NumberOfSpans"),
                data.BayCount)
            );
            values.Add((GetString("SR_OuterFlange"),
                GetFlangeStability(data.OuterFlangeStability)));

            // The limit is printed as a span ratio with no decimals; 200 gives 'L/200', and 199.6
            // also rounds to 'L/200'.
            values.Add((
                GetString("VS_DeflectionLimit"),
                string.Format("L/{0}", ToString(data.DeflectionLimit, "F0"))));

            values.Add((
                GetString("EB_CladdingType"),
                GetCladdingType(data.CladdingType)));

            values.Add((
                GetString("SSR_StrutsType"),
                result.StrutsType));

            // The right column starts with cladding weight. Wind loads are added only for
            // non-extended input, because extended input lists them per zone in the second table.
            var values2 = new List<(string, object)>
            {
                (
                    GetString("EB_CladdingWeight"),
                    ToString(
                        data.CladdingWeight,
                        SurfaceLoadConverter.Instance)
                )
            };

            if (!data.IsExtendedInput)
            {
                values2.Add((
                    GetString("VS_WindUplift"),
                    ToString(
                        data.WindUplift,
                        SurfaceLoadConverter.Instance)
                ));
                values2.Add((
                    GetString("VS_WindPressure"),
                    ToString(
                        data.WindPressure,
                        SurfaceLoadConverter.Instance)
                ));
            }

            // Normal force rows appear only when the "talvedex" command line argument is present. A
            // disabled normal force is shown as 0.
            if (CommandLineArgs.Contains("talvedex"))
            {
                values2.Add((
                    $"{GetString("VS_NormalForce")} N<sub>E,d</sub>",
                    ToString(
                        data.IsNormalForceEnabled ? data.NormalForce : 0,
                        ForceConverter.Instance)
                ));

                if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
                {
                    values2.Add((
                        $"{GetString("VS_NormalForce_FR")} N<sub>E,d,fi</sub>",
                        ToString(
                            data.FireResistanceData.NormalForce,
                            ForceConverter.Instance)
                        ));
                }

            }
            // Sleeve size rows are added only in Member mode; each value is the sleeve text for
            // the country code followed by ' mm'.
            if (Module == Modules.Member)
            {
                if (data.IsExtendedInput)
                {
                    // If the cast fails, both extended sleeve loops are skipped and no sleeve rows
                    // are added.
                    var scaleResults = results as CalcController.Purlins.SameSpanResultsExtended;
                    if (data.TalvedexSystem == TalvedexSystem.Sleeved && scaleResults != null)
                    {
                        // Adds one numbered row per profile result; three results give rows
                        // labelled 1 to 3.
                        for (var i = 0; i < scaleResults.ProfileResults.Count; i++)
                        {
                            var profileResult = scaleResults.ProfileResults[i];
                            var sleevedAttach = string.Empty;
                            sleevedAttach = profileResult.Profile.GetProfileSleeved(true, data.CountryCode) + " mm";
                            values2.Add((
                                    $"{GetString("SSR_SleevedProfile")} {i + 1}",
                                    sleevedAttach)
                            );
                        }
                    }

                    if (data.TalvedexSystem == TalvedexSystem.Heb && scaleResults != null)
                    {
                        for (var i = 0; i < scaleResults.ProfileResults.Count; i++)
                        {
                            var profileResult = scaleResults.ProfileResults[i];
                            var sleevedAttach = string.Empty;
                            // For Heb the first profile (end bay) passes false and all others
                            // pass true. Sleeved always passes true.
                            sleevedAttach = profileResult.Profile.GetProfileSleeved(i != 0, data.CountryCode) + " mm";
                            values2.Add((
                                    $"{GetString("SSR_SleevedProfile")} {i + 1}",
                                    sleevedAttach)
                            );
                        }
                    }
                }
                else
                {
                    // A non-extended sleeved system shows one sleeve, taken from result.
                    if (data.TalvedexSystem == TalvedexSystem.Sleeved)
                    {
                        var sleevedAttach = string.Empty;
                        sleevedAttach = result.Profile.GetProfileSleeved(true, data.CountryCode) + " mm";
                        values2.Add((
                            GetString("SSR_SleevedProfile"),
                            sleevedAttach)
                        );
                    }

                    // A non-extended Heb system reads result2, so the inner-bay result must be
                    // present. HebsonButtJoints gets no sleeve rows.
                    if (data.TalvedexSystem == TalvedexSystem.Heb)
                    {
                        var sleevedAttach = string.Empty;
                        // The outer sleeve uses the end-bay profile with false and the inner
                        // sleeve the inner-bay profile with true, the same split as the extended
                        // Heb loop.
                        sleevedAttach = result.Profile.GetProfileSleeved(false, data.CountryCode) + " mm";
                        values2.Add((
                            GetString("SSR_SleevedProfileOuter"),
                            sleevedAttach)
                        );

                        sleevedAttach = string.Empty;
                        sleevedAttach = result2.Profile.GetProfileSleeved(true, data.CountryCode) + " mm";
                        values2.Add((
                            GetString("SSR_SleevedProfileInner"),
                            sleevedAttach)
                        );
                    }
                }
            }
            sb.AppendLine(HtmlHelper.BeginTable());
            sb.AppendLine(HtmlHelper.BeginTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            // A single header cell spans all four columns; Member and Wall use different title
            // keys.
            sb.AppendFormat("<th colspan='{1}'>{0}</th>", GetString(Module == Modules.Member ? "SR_GeometryHeaderAndLoads" : "SR_WallGeometryHeaderAndLoads"), 4);
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableBody());

            // Rows follow values, so entries of values2 beyond values.Count are not written.
            // Example: seven left entries and five right entries give seven rows, the last two
            // with empty right cells.
            for (int i = 0; i < values.Count; i++)
            {
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat("<td>{0}</td>", values[i].Item1);
                sb.AppendFormat("<td class='center'>{0}</td>", values[i].Item2);

                if (i < values2.Count)
                {
                    // A right entry with a null value is written as one two-column cell holding
                    // only its label.
                    if (values2[i].Item2 == null)
                    {
                        sb.AppendFormat("<td colspan='2' class='center'>{0}</td>", values2[i].Item1);
                    }
                    else
                    {
                        sb.AppendFormat("<td>{0}</td>", values2[i].Item1);
                        sb.AppendFormat("<td class='center'>{0}</td>", values2[i].Item2);
                    }
                }
                else
                {
                    sb.Append("<td>&nbsp;</td>")
                        .Append("<td>&nbsp;</td>");
                }

                sb.AppendLine(HtmlHelper.EndTableRow());
            }

            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());

            // Extended input adds a five-column table with one row per load zone.
            if (data.IsExtendedInput)
            {
                sb.AppendLine(HtmlHelper.NewLine);

                sb.AppendLine(HtmlHelper.BeginTable());
                sb.AppendLine(HtmlHelper.BeginTableHeader());
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat("<th>{0}</th>", GetString("SS_LoadZone"));
                sb.AppendFormat("<th>{0}</th>", GetString("VS_WindUplift"));
                sb.AppendFormat("<th>{0}</th>", GetString("VS_WindPressure"));
                sb.AppendFormat("<th>{0}</th>", GetString("VS_Struts"));
                sb.AppendFormat("<th>{0}</th>", GetString("VSR_StrutType"));
                sb.AppendLine(HtmlHelper.EndTableRow());
                sb.AppendLine(HtmlHelper.EndTableHeader());
                sb.AppendLine(HtmlHelper.BeginTableBody());

                var scaleResults = results as CalcController.Purlins.SameSpanResultsExtended;
                // Exactly three zones are written, so ExtendedData and ProfileResults must each
                // hold at least three items, and results must be a SameSpanResultsExtended.
                for (int i = 0; i < 3; i++)
                {
                    sb.AppendLine(HtmlHelper.BeginTableRow());
                    // The row label is the zone word with its first letter upper-cased plus the
                    // 1-based index, so index 0 shows 1.
                    sb.AppendFormat("<td>{0} {1}</td>", GetString("SSR_Zone").FirstLetterToUpper(), i + 1);
                    sb.AppendFormat("<td class='center'>{0}</td>", ToString(
                        data.ExtendedData[i].WindUplift,
                        SurfaceLoadConverter.Instance));
                    sb.AppendFormat("<td class='center'>{0}</td>", ToString(
                        data.ExtendedData[i].WindPressure,
                        SurfaceLoadConverter.Instance));
                    sb.AppendFormat("<td class='center'>{0}</td>", data.ExtendedData[i].StrutsCount);
                    sb.AppendFormat("<td class='center'>{0}</td>", scaleResults.ProfileResults[i].StrutsType);
                    sb.AppendLine(HtmlHelper.EndTableRow());
                }

                sb.AppendLine(HtmlHelper.EndTableRow());

                sb.AppendLine(HtmlHelper.EndTableBody());
                sb.AppendLine(HtmlHelper.EndTable());
            }
        }

        /// <summary>
        /// Writes the two-row results header. Every column except the ratio block spans both rows
        /// with rowspan=2, while the ratio heading spans its sub-columns and the second row names
        /// them. The fire test here reads data.FireResistanceData, so GetProfileResult must receive
        /// the same object or the header and row cell counts differ.
        /// </summary>
        protected void WriteResultsTableHeader(SideRailsData2 data, StringBuilder sb)
        {
            sb.AppendLine(HtmlHelper.BeginTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<th rowspan=2>{0}</th>", GetString("VS_Profile"));
            sb.AppendFormat("<th rowspan=2>{0}</th>", GetString("Weight"));
            // Wall mode adds side-rail and load-width columns between weight and struts.
            if (Module == Modules.Wall)
            {
                sb.AppendFormat("<th rowspan=2>{0}</th>", GetString("SRR_SideRail"));
                sb.AppendFormat("<th rowspan=2>{0}</th>", GetString("LoadWidthShort"));
            }
            sb.AppendFormat("<th rowspan=2>{0}</th>", GetString("VS_Struts"));
            // With fire active the ratio block has four sub-columns (ULS pressure, ULS uplift,
            // fire, SLS), otherwise three; the second-row cells below must match this colspan.
            if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
            {
                sb.AppendFormat("<th colspan=4>{0}</th>", GetString("SSR_Ratio"));
            }
            else
            {
                sb.AppendFormat("<th colspan=3>{0}</th>", GetString("SSR_Ratio"));
            }

            sb.AppendFormat("<th rowspan=2>{0}</th>", GetString("VSR_Deflection"));
            sb.AppendFormat("<th rowspan=2>{0}</th>", GetString("SS_Status"));
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
            {
                sb.AppendFormat("<th>{0}</th><th>{1}</th><th>{2}</th><th>{3}</th>",
                GetString("SS_UlsPressure"),
                GetString("SS_UlsUplift"),
                GetString("SSR_Fire"),
                GetString("SSR_SLS"));
            }
            else
            {
                sb.AppendFormat("<th>{0}</th><th>{1}</th><th>{2}</th>",
                GetString("SS_UlsPressure"),
                GetString("SS_UlsUplift"),
                GetString("SSR_SLS"));
            }

            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableHeader());
        }
        #endregion
    }
}
