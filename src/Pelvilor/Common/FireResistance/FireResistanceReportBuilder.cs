/*
 * Writes the fire-resistance chapter of an HTML calculation report and gives a short fire check
 * result for one profile. The chapter is a two-column table built from two parallel lists of cell
 * tuples. One list holds fixed method constants. The other holds per-profile values that
 * AddProfileFireResistanceResults appends to both lists in step, so related rows line up. After
 * the table, footnotes are chosen by a caller-supplied flag list and by country.
 * GetFireResistaneCheck separately reduces a profile's critical times and ratios to one display
 * string.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelvilor.Common.Diagnostics;
using Pelvilor.Resources.Properties;
using Pelvilor.DataModel;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common.Report;
using Pelvilor.Common.Html;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Converters;

namespace Pelvilor.Common.FireResistance
{
    /// <summary>
    /// Abstract base that derived report builders extend. The text lookup, number formatting and
    /// culture come from ReportBuilderBase.
    /// </summary>
    public abstract class FireResistanceReportBuilder : ReportBuilderBase
    {
        private const string ResultsChapterId = "CheckResults";
        private const string FireResistanceChapterId = "FireResistanceChapterId";

        public FireResistanceReportBuilder(string outputDir, CultureInfo culture)
            : base(outputDir, culture)
        {
        }

        /// <summary>
        /// Writes nothing unless the data says fire resistance is active. Each profile tuple is the
        /// profile result, then a prefix and a postfix for its heading. Notes must hold at least
        /// three flags, because indexes 0, 1 and 2 are read.
        /// </summary>
        protected void WriteFireResistanceChapter(StringBuilder sb, IList<int> criticalCombinationsIndex, FireResistanceData fireResistanceData, CountryCode countryCode, IList<(ProfileResult, string, string)> profiles, List<bool> notes)
        {
            if (fireResistanceData.IsFireResistance())
            {
                // The heading is anchored with ResultsChapterId, while the table content uses
                // FireResistanceChapterId.
                sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("FRR_FRCheck"), ResultsChapterId, false, false, Culture));
                sb.AppendLine(HtmlHelper.BeginChapter(""));
                sb.AppendLine(HtmlHelper.BeginChapterContent(FireResistanceChapterId));
                sb.AppendLine(HtmlHelper.BeginTable());
                // The table header is left empty; every row goes into the body.
                sb.AppendLine(HtmlHelper.BeginTableHeader());
                sb.AppendLine(HtmlHelper.EndTableHeader());
                sb.AppendLine(HtmlHelper.BeginTableBody());

                // Each tuple is the cell text, whether it is a header cell, the colspan, and the
                // value cell (null means no value cell). The first list fills the left half of
                // each row and the second list fills the right half.
                var first = new List<(string, bool, int, object)>();
                var second = new List<(string, bool, int, object)>();

                // The left column opens with six rows: a method header and five fixed material and
                // radiation constants.
                first.Add((GetString("FR_Method"), true, 2, null));
                first.Add((GetString("FR_EmisivityOfFrame") + " ε<sub>m</sub>", false, 0, 0.7.ToString()));
                first.Add((GetString("FR_FactorΦ") + " Φ", false, 0, 1.0.ToString()));
                first.Add((GetString("FR_EmisivityOfFire") + " ε<sub>f</sub>", false, 0, (1.0).ToString()));
                first.Add((GetString("FR_Stefan_Boltzmann_constant"), false, 0, "5.67E-0.8 W/m<sup>2</sup>K<sup>4</sup>"));
                first.Add((GetString("FR_DensityOfSteel"), false, 0, "7850 kg/m<sup>3</sup>"));

                // The right column opens with the chosen method, then four more fixed values. The
                // spacer row at the end brings it to six, so both lists are the same length before
                // the profile rows.
                second.Add((GetFR_Method(fireResistanceData, countryCode), true, 2, null));
                second.Add((GetString("FR_the_convective_heat_transfer_coefficient") + " α<sub>c</sub>", false, 0, "25.0 W/m<sup>2</sup>K"));
                second.Add((GetString("FR_TemperatureIn_T0") + " t<sub>0</sub> (θ<sub>g</sub> = θ<sub>a,t</sub>)", false, 0, $"20°C"));
                second.Add((GetString("FR_TimeInterval"), false, 0, ToString(5, UnitConverters.ShortTimeConverter, "default")));
                second.Add((GetString("FR_TemperatureCurve") + " θ<sub>g</sub>", false, 0, "normal"));
                second.Add((" ", false, 0, ""));

                // Profiles are added in order. A profile that is skipped adds to neither list, so
                // the two lists stay the same length.
                for (int i = 0; i < profiles.Count; i++)
                {
                    var (prof, s1, s2) = profiles[i];

                    AddProfileFireResistanceResults(fireResistanceData, prof, s1, s2, i, first, second);
                }

                // The row count follows the longer list, and the shorter side is padded with empty
                // cells.
                var numRows = Math.Max(first.Count, second.Count);

                for (int i = 0; i < numRows; i++)
                {
                    sb.AppendLine(HtmlHelper.BeginTableRow());

                    if (i < first.Count)
                    {
                        if (first[i].Item2)
                        {
                            sb.AppendFormat("<th class='left' colspan='{1}'>{0}</th>", first[i].Item1, first[i].Item3);
                            // A colspan-4 header is a profile heading that spans its whole half,
                            // so its empty value cell is left out.
                            if (first[i].Item3 != 4 && first[i].Item4 != null)
                            {
                                sb.AppendFormat("<th colspan='{1}' class='center'>{0}</tH>", first[i].Item4, first[i].Item3);
                            }
                        }
                        else
                        {
                            sb.AppendFormat("<td class='left' colspan='{1}'>{0}</td>", first[i].Item1, first[i].Item3);
                            if (first[i].Item4 != null)
                            {
                                sb.AppendFormat("<td colspan='{1}' class='center'>{0}</td>", first[i].Item4, first[i].Item3);
                            }
                        }
                    }
                    else
                    {
                        sb.Append("<td>&nbsp;</td>").Append("<td>&nbsp;</td>");
                    }

                    if (i < second.Count)
                    {
                        // An empty text marks the right-hand partner of a profile heading, so
                        // nothing is written for it and the left heading stands alone on that row.
                        if (second[i].Item1.Length < 1)
                        {
                            continue;
                        }

                        if (second[i].Item2)
                        {
                            sb.AppendFormat("<th class='left' colspan='{1}'>{0}</th>", second[i].Item1, second[i].Item3);
                            if (second[i].Item4 != null)
                            {
                                sb.AppendFormat("<th colspan='{1}' class='center'>{0}</th>", second[i].Item4, second[i].Item3);
                            }
                        }
                        else
                        {
                            sb.AppendFormat("<td class='left' colspan='{1}'>{0}</td>", second[i].Item1, second[i].Item3);
                            if (second[i].Item4 != null)
                            {
                                sb.AppendFormat("<td colspan='{1}' class='center'>{0}</td>", second[i].Item4, second[i].Item3);
                            }
                        }
                    }
                    else
                    {
                        sb.Append("<td>&nbsp;</td>").Append("<td>&nbsp;</td>");
                    }
                }

                sb.AppendLine(HtmlHelper.EndTableBody());
                sb.AppendLine(HtmlHelper.EndTable());
                sb.AppendLine(HtmlHelper.EndChapterContent());
                sb.AppendLine(HtmlHelper.EndChapter());

                // Flag 0 adds the first general note, flag 2 adds the mezzanine note, and flag 1
                // adds the starred country note.
                if (notes[0])
                {
                    sb.AppendFormat("<div>{0}</div>", GetString("FR_Note01"));
                }
                if (notes[1])
                {
                    // The note is only written for Cz or Sk with critical temperature, which
                    // matches where GetFR_Method adds the " *" marker.
                    if ((countryCode == CountryCode.Cz || countryCode == CountryCode.Sk))
                    {
                        if (fireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                        {
                            sb.AppendFormat("<div><div>* {0}</div>", GetString("FR_SKNote01"));
                        }
                    }
                }
                if (notes[2])
                {
                    sb.AppendFormat("<div>{0}</div>", GetString("FR_MEZZ_Note01"));
                }
            }
        }

        /// <summary>
        /// Gives the localized method name. Critical temperature gets a trailing " *" for Cz and
        /// Sk, and any method other than the two handled ones throws NotImplementedException.
        /// </summary>
        private string GetFR_Method(FireResistanceData data, CountryCode countryCode)
        {
            switch (data.FireResistanceMethod)
            {
                case FireResistanceMethod.CriticalTemperature:
                    var warning = string.Empty;
                    if ((countryCode == CountryCode.Cz || countryCode == CountryCode.Sk))
                    {
                        if (data.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                        {
                            warning = " *";
                        }
                    }

                    return GetString("FR_CriticalTemperature") + warning;
                case FireResistanceMethod.ResistanceDomain:
                    return GetString("FR_ResistanceDomain");
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Only R15 and R30 have text. Any other rating, None included, throws
        /// NotImplementedException.
        /// </summary>
        protected string GetFR_Type(FireResistanceData data)
        {
            switch (data.FireResistanceType)
            {
                case FireResistanceType.R15:
                    return GetString("FR_R15");
                case FireResistanceType.R30:
                    return GetString("FR_R30");
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Appends one profile's rows to both lists in step, so each left row meets its matching
        /// right row. With critical temperature both lists grow by eight rows; otherwise both grow
        /// by seven.
        /// </summary>
        private void AddProfileFireResistanceResults(FireResistanceData fireResistanceData, ProfileResult profile, string profilePrefix, string profilePostFix, int i, List<(string, bool, int, object)> first, List<(string, bool, int, object)> second2)
        {
            // A profile with no fire result adds nothing.
            if (profile is null || profile.FireResistance is null)
            {
                return;
            }

            // This heading has colspan 4 and an empty value, so the table loop writes it as one
            // wide header cell.
            first.Add((profilePrefix + " " + profile.Profile + profilePostFix, true, 4, ""));
            second2.Add(("", false, 0, ""));

            first.Add((GetString("FR_HeightRec") + " h<sub>b</sub>", false, 0, ToString(profile.FireResistance.hb, UnitConverters.DeflectConverter, "CustomFormat F0")));
            first.Add((GetString("FR_WidthRec") + " b<sub>b</sub>", false, 0, ToString(profile.FireResistance.bb, UnitConverters.DeflectConverter, "CustomFormat F0")));
            // The stored factor is multiplied by 1000 before F0 formatting. For example, 0.215
            // shows as "215 m⁻¹".
            first.Add((GetString("FR_FactorAM_V") + " [A<sub>m</sub>/V]<sub>b</sub>", false, 0, $"{ToString(profile.FireResistance.AmVb * 1000, "F0")}{" m<sup>-1</sup>"}"));
            first.Add((GetString("FR_k_sh") + " k<sub>sh</sub>", false, 0, ToString(profile.FireResistance.k_sh, "F3")));


            first.Add((GetString("FR_FireResistance") + " (t<sub>fi,req</sub>)", false, 0, GetFR_Type(fireResistanceData)));
            // The critical-temperature row is only written for that method.
            if (profile.FireResistance.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
            {
                // An uplift time below 1 counts as no uplift case, so only the download
                // temperature is shown. Otherwise the lower of the two temperatures is shown.
                if (profile.FireResistance.FR_timeUplift < 1)
                {
                    first.Add((GetString("FR_CriticalTemperature") + " θ<sub>a,cr</sub>", false, 0, $"{ToString(profile.FireResistance.θ_critDownLoad, "F0")}{"°C"}"));
                }

                else
                {
                    first.Add((GetString("FR_CriticalTemperature") + " θ<sub>a,cr</sub>", false, 0, $"{ToString(MathHelper.Min(new[] { profile.FireResistance.θ_critDownLoad, profile.FireResistance.θ_critUplift }), "F0")}{"°C"}"));
                }
            }

            first.Add((GetString("FR_reduction_factorKy") + " k<sub>y,θ</sub>", false, 0, ToString(profile.FireResistance.ky_θ, "F3")));

            second2.Add((GetString("FR_surface_area_Am") + " A<sub>m</sub>", false, 0, $"{ToString(profile.FireResistance.Am * 1000, "F0")}{" mm<sup>2</sup>/m"}"));
            second2.Add((GetString("FR_volume_of_a_member_per_unit_length"), false, 0, $"{ToString(profile.FireResistance.V * 1000, "F0")}{" mm<sup>3</sup>/m"}"));
            second2.Add((GetString("FR_factorAmV") + " A<sub>m</sub>/V", false, 0, $"{ToString(profile.FireResistance.AmV * 1000, "F0")}{" m<sup>-1</sup>"}"));

            if (profile.FireResistance.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
            {
                var pResult = profile.FireResistance.ProfileResult;
                // The largest of the download (D) and uplift (U) checks C1, C2, C5, C6 and C7, the
                // ratios the fire check (ProfileFireCalculation) takes, is the reported μ0.
                second2.Add((GetString("FR_MaxRatio_CriticalTemperature") + " μ<sub>0</sub>", false, 0, ToString(MathHelper.Max(new[] { pResult.C1D, pResult.C2D, pResult.C5D, pResult.C6D, pResult.C7D, pResult.C1U, pResult.C2U, pResult.C5U, pResult.C6U, pResult.C7U }), "F3")));
            }
            else
            {
                // A blank placeholder takes the μ0 slot so the right list stays aligned with the
                // left one, which has no critical-temperature row in this case.
                second2.Add((" ", false, 0, " "));
            }

            second2.Add((GetString("FR_TemperatureProfileInTime") + " t<sub>fi, cr</sub>", false, 0, $"{ToString(profile.FireResistance.θ_m, "F0")}{" °C"}"));

            if (profile.FireResistance.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
            {
                if (profile.FireResistance.FR_timeUplift < 1)
                {
                    // The time is divided by 60 to give the minutes the label shows. For example,
                    // 1230 gives "20.5 min". With an uplift time, the shorter of the two times is
                    // shown.
                    second2.Add((GetString("FR_CriticalTime") + " t<sub>fi, cr</sub>", false, 0, $"{ToString(profile.FireResistance.FR_timeDownLoad / 60, "F1")}{" min"}"));
                }
                else
                {
                    second2.Add((GetString("FR_CriticalTime") + " t<sub>fi, cr</sub>", false, 0, $"{ToString(MathHelper.Min(new[] { profile.FireResistance.FR_timeDownLoad / 60, profile.FireResistance.FR_timeUplift / 60 }), "F1")}{" min"}"));
                }
            }

            second2.Add((GetString("FR_reduction_factorKe") + " k<sub>E,θ</sub>", false, 0, ToString(profile.FireResistance.kE_θ, "F3")));
        }

        /// <summary>
        /// Reduces a profile's fire check to one string. It gives the formatted governing critical
        /// time, except when the time ratio passes and the C4 ratio fails; then it gives the C4
        /// ratio instead. FireResistance must be present.
        /// </summary>
        protected string GetFireResistaneCheck(ProfileResult bayResult)
        {
            var reqTime = bayResult.FireResistance.FireResistanceType.GetResistanceTime();
            var min = 0.0;

            var fire_resistance = 0.0;

            // With no uplift time, only the download time governs. Otherwise the shorter time sets
            // the displayed time and the larger ratio sets the check.
            if (bayResult.FireResistance.FR_timeUplift < 1)
            {
                min = bayResult.FireResistance.FR_timeDownLoad;
                fire_resistance = reqTime / bayResult.FireResistance.FR_timeDownLoad;
            }
            else
            {
                min = MathHelper.Min(new[] { bayResult.FireResistance.FR_timeDownLoad, bayResult.FireResistance.FR_timeUplift });
                fire_resistance = MathHelper.Max(new[] { reqTime / bayResult.FireResistance.FR_timeDownLoad, reqTime / bayResult.FireResistance.FR_timeUplift });
            }

            // The C4 ratio is the larger of its download and uplift values.
            var cPr = MathHelper.Max(new[] { bayResult.FireResistance.ProfileResult.C4D, bayResult.FireResistance.ProfileResult.C4U });

            // Ratios are rounded to three decimals before the test. For example, 1.0004 rounds to
            // 1000 and passes, while 1.0006 rounds to 1001 and fails.
            bool fire_resistanceBool = Math.Round(fire_resistance * 1000) <= 1000;
            bool cPrBool = Math.Round(cPr * 1000) <= 1000;

            var converterSec = new TimeMinuteValueConverter();
            var resultSec = (string)converterSec.Convert(min, typeof(double), null, null);

            if (!fire_resistanceBool)
            {
                return resultSec;
            }
            else if (fire_resistanceBool & cPrBool)
            {
                return resultSec;
            }
            else if (!cPrBool)
            {
                return ToString(cPr, CheckValueConverter.Instance, "default");
            }

            return "";
        }
    }
}
