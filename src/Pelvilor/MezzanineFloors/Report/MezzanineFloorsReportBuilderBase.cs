/*
 * Builds the HTML pieces shared by the mezzanine floor reports: criteria tables, load and
 * internal-force tables, notes, detail images and the chapters for each connection's results.
 * Concrete builders implement CreateReport and call these protected helpers, appending everything
 * to one StringBuilder, so the order of calls sets the order of sections in the report.
 * WriteConnectionResults drives the connection part: it works out the plate view models once and
 * hands them, with the connection result, to the private table writers for elements, bolts, load
 * effects, plates and the summary. Tables are either written as raw HTML or described with
 * TableColumnDefinition bindings and rendered through HtmlHelper.SimpleTable in the builder's
 * Culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows;
using CI;
using ConModeler.ConnectionPlugIn;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.MezzanineFloors;
using Pelvilor.Common;
using Pelvilor.Common.FireResistance;
using Pelvilor.Common.Html;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using Pelvilor.MezzanineFloors.ViewModels.Results;
using FemResults = Pelvilor.CalcController.MezzanineFloors.FemResults;

namespace Pelvilor.MezzanineFloors.Report
{
    /// <summary>
    /// Abstract base for mezzanine floor report builders, adding floor- and connection-specific
    /// HTML writers on top of the fire resistance report builder; the HTML-entity constants below
    /// are symbol and unit fragments used in table headers.
    /// </summary>
    internal abstract class MezzanineFloorsReportBuilderBase : FireResistanceReportBuilder
    {
        protected const string EpsLim = "&epsilon;lim";
        protected const string EpsPl = "&epsilon;Pl";
        /// <summary>
        /// Surface load unit for the load columns; &amp;#178; is the HTML entity for a superscript
        /// two, giving kN/m².
        /// </summary>
        protected const string load2Unit = "kN/m&#178;";
        protected const string SigmaED = "&sigma;Ed";
        /// <summary>
        /// True when the command line contains "talvedex". The value is read once, when the builder
        /// is constructed.
        /// </summary>
        protected bool Talvedex = CommandLineArgs.Contains("talvedex");

    /// <summary>
    /// Passes the output directory and culture straight to the base builder; Culture is then used
    /// by every table and converter call in this class.
    /// </summary>
    protected MezzanineFloorsReportBuilderBase(string outputDir, CultureInfo culture) : base(outputDir, culture) 
    {
    }    

    /// <summary>
    /// Each concrete builder assembles its whole report here from the floor data, load cases,
    /// critical combinations, check results, project details and prepared images, using the helpers
    /// of this class.
    /// </summary>
    public abstract string CreateReport(MezzanineFloorsData data, IList<TypeOfLoadCase> availableLoadCases,
        IList<CombinationCritical> combinationCriticals, IUserInfo userInfo, ICheckResults results,
        ProjectInfo projectItemInfo, IProject project, ReportImages images);

        /// <summary>
        /// Renders a 2D scene to an image file named DetailImageName at the given pixel size and
        /// appends an img tag with the given CSS class that points to that same name.
        /// </summary>
        protected void AddDetailImage(Scene2D scene, Size imageSize, string DetailImageName, StringBuilder sb,
                                     string className)
        {
            DrawingCanvas canvas = new DrawingCanvas()
            {
                RenderType = RenderType.Report,
                Width = imageSize.Width,
                Height = imageSize.Height
            };

            // Both the DrawingCanvas and its inner Canvas are measured and arranged at the
            // requested size, so each has a laid-out size before the scene is attached and
            // rendered.
            canvas.Measure(imageSize);
            canvas.Arrange(new Rect(imageSize));
            canvas.Canvas.Width = imageSize.Width;
            canvas.Canvas.Height = imageSize.Height;
            canvas.Canvas.Measure(imageSize);
            canvas.Canvas.Arrange(new Rect(imageSize));

            // The scene is assigned only after layout, and the inner Canvas, not the wrapper, is
            // what gets turned into the image.
            canvas.Scene2D = scene;

            // Width and height are cut to whole pixels by the int casts, so a size of 300.7 by
            // 200.2 gives a 300 by 200 image.
            GenerateImage(canvas.Canvas, (int)imageSize.Width, (int)imageSize.Height, DetailImageName);

            // The src is the bare name passed to GenerateImage, so the HTML finds the image only
            // if that name resolves relative to the report.
            sb.AppendFormat("<img class=\"{0}\" src=\"{1}\" />", className, DetailImageName);
        }

        /// <summary>
        /// Picks the yield strength from the profile set for the given country and passes it to the
        /// base overload, so callers need only the country code.
        /// </summary>
        protected string GetMaterialFullText(CountryCode countryCode)
        {
            return base.GetMaterialFullText(countryCode, ProfilesM.GetInstance(countryCode).Fy);
        }

        /// <summary>
        /// Returns two threaded rods when l is above 6, or when l is above 5 and q is above 10000;
        /// otherwise one. For example l = 5.5 with q = 12000 gives 2, l = 5.5 with q = 8000 gives
        /// 1, and l = 6 gives 2 only if q is above 10000.
        /// </summary>
        protected int GetThreadedRods(double l, double q)
        {
            if (l > 6 || (l > 5 && q > 10000))
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Maps the loading area to its localized label; StorageArea uses the "MF_StoreArea" key,
        /// and any value not listed falls through to an empty string.
        /// </summary>
        protected string GetLoadingAreaValue(LoadingArea loadingArea)
        {
            switch (loadingArea)
            {
                case LoadingArea.LivingArea:
                    return GetString("MF_LivingArea");
                case LoadingArea.ShoppingArea:
                    return GetString("MF_ShoppingArea");
                case LoadingArea.StorageArea:
                    return GetString("MF_StoreArea");
            }

            return string.Empty;
        }

        /// <summary>
        /// Writes the chapters for one connection, each wrapped in a no-break block so a chapter is
        /// kept together. The index makes the chapter ids unique when several connections appear in
        /// one report. The plate view models are built once here and shared by the element, summary
        /// and plate tables.
        /// </summary>
        protected void WriteConnectionResults(StringBuilder sb, ConnectionResult connRes, string ReportType, bool structure, int index = 0)
        {
            IEnumerable<PlateViewModel> plates = ConnectionResultViewModel.GetPlates(connRes, Culture);
            sb.AppendLine(HtmlHelper.StartBlockNoBreak);

            sb.AppendLine(HtmlHelper.BeginChapter());
            // Chapter order is elements, bolt material, then for a "D" report load effects, then
            // the check summary, and for a "D" report plates, bolts and bolt resistances last.
            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("ElementsOfConnection"), $"ConnItems{index}", false, false, Culture));
            sb.AppendLine(HtmlHelper.BeginChapterContent($"ConnItems{index}"));
            WriteCrossSectionsTable(sb, plates, connRes);
            sb.AppendLine(HtmlHelper.NewLine);
            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());
            sb.AppendLine(HtmlHelper.EndBlockNoBreak);

            sb.AppendLine(HtmlHelper.StartBlockNoBreak);
            sb.AppendLine(HtmlHelper.BeginChapter());

            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("Nuts"), $"ConnBolts{index}", false, false, Culture));
            sb.AppendLine(HtmlHelper.BeginChapterContent($"ConnBolts{index}"));
            WriteBoltsMaterialTable(sb);
            sb.AppendLine(HtmlHelper.NewLine);
            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());
            sb.AppendLine(HtmlHelper.EndBlockNoBreak);

            // Only the report type "D" adds the detailed chapters; any other value, including
            // null, gives just the element, bolt material and summary chapters.
            if (ReportType == "D")
            {
                sb.AppendLine(HtmlHelper.StartBlockNoBreak);
                sb.AppendLine(HtmlHelper.BeginChapter());

                sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("MF_LoadEffects"), $"ConnLoad{index}", false, false, Culture));
                sb.AppendLine(HtmlHelper.BeginChapterContent($"ConnLoad{index}"));
                WriteLoadEffectsTable(sb, connRes, structure);
                sb.AppendLine(HtmlHelper.NewLine);
                sb.AppendLine(HtmlHelper.EndChapterContent());
                sb.AppendLine(HtmlHelper.EndChapter());
                sb.AppendLine(HtmlHelper.EndBlockNoBreak);
            }

            sb.AppendLine(HtmlHelper.StartBlockNoBreak);
            sb.AppendLine(HtmlHelper.BeginChapter());

            sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("Report2"), $"ConnCheck{index}", false, false, Culture));
            sb.AppendLine(HtmlHelper.BeginChapterContent($"ConnCheck{index}"));
            // The summary is written for every report type and uses the same plate list as the
            // element table above.
            WriteReportSummaryTable(sb, connRes, plates);
            sb.AppendLine(HtmlHelper.NewLine);
            sb.AppendLine(HtmlHelper.EndChapterContent());
            sb.AppendLine(HtmlHelper.EndChapter());
            sb.AppendLine(HtmlHelper.EndBlockNoBreak);

            if (ReportType == "D")
            {
                sb.AppendLine(HtmlHelper.StartBlockNoBreak);
                sb.AppendLine(HtmlHelper.BeginChapter());

                sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("FlatMembers"), $"ConnPlateRes{index}", false, false, Culture));
                sb.AppendLine(HtmlHelper.BeginChapterContent($"ConnPlateRes{index}"));
                WriteReportPlatesTable(sb, plates);
                sb.AppendLine(HtmlHelper.NewLine);
                sb.AppendLine(HtmlHelper.EndChapterContent());
                sb.AppendLine(HtmlHelper.EndChapter());
                sb.AppendLine(HtmlHelper.EndBlockNoBreak);

                sb.AppendLine(HtmlHelper.StartBlockNoBreak);
                sb.AppendLine(HtmlHelper.BeginChapter());

                sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("Nuts"), $"ConnBoltRes{index}", false, false, Culture));
                sb.AppendLine(HtmlHelper.BeginChapterContent($"ConnBoltRes{index}"));
                WriteBoltsTable(sb, connRes);
                sb.AppendLine(HtmlHelper.NewLine);
                sb.AppendLine(HtmlHelper.EndChapterContent());
                sb.AppendLine(HtmlHelper.EndChapter());
                sb.AppendLine(HtmlHelper.EndBlockNoBreak);

                sb.AppendLine(HtmlHelper.StartBlockNoBreak);
                sb.AppendLine(HtmlHelper.BeginChapter());

                sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("BoltResistance"), $"ConnBoltInfoRes{index}", false, false, Culture));
                sb.AppendLine(HtmlHelper.BeginChapterContent($"ConnBoltInfoRes{index}"));
                WriteBoltsInfoTable(sb, connRes);
                sb.AppendLine(HtmlHelper.NewLine);
                sb.AppendLine(HtmlHelper.EndChapterContent());
                sb.AppendLine(HtmlHelper.EndChapter());
                sb.AppendLine(HtmlHelper.EndBlockNoBreak);
            }
        }

        /// <summary>
        /// Writes the table of design criteria, one row per check with its identifier, its formula
        /// rendered by HtmlHelper.WriteFormula and its localized description. The fire rows F1 and
        /// F2 are added only when fire resistance is set.
        /// </summary>
        protected void WriteCriteriaTable(StringBuilder sb, MezzanineFloorsData data)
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
            // The format places argument {1}, the formula, in the second cell and {0}, the
            // description, in the third, to match the header order of criterion, equation and
            // utilization.
            sb.AppendFormat("<td>C1</td><td>{1}</td><td>{0}</td>",
                GetString("C1Description"),
                HtmlHelper.WriteFormula(
                    new Fraction(HtmlHelper.SubscriptValue("N", "Ed"), HtmlHelper.SubscriptValue("N", "c,Rd")), new Constant("+"),
                    new Fraction(HtmlHelper.SubscriptValue("M", "y,Ed"), HtmlHelper.SubscriptValue("M", "c,Rd")), new Constant("&le;"), new Constant("1,0")));
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td>C2</td><td>{1}</td><td>{0}</td>",
                GetString("C2Description"),
                HtmlHelper.WriteFormula(
                    new Fraction(HtmlHelper.SubscriptValue("V", "Ed"), HtmlHelper.SubscriptValue("V", "b,Rd")), new Constant("&le;"), new Constant("1,0")));
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            // C3 carries two formula blocks in separate divs: the interaction expression, and then
            // the condition under which it applies, written as "if V_Ed > 0,5 V_w,Rd".
            sb.AppendFormat("<td>C3</td><td><div>{1}</div><div>{2}</div></td><td>{0}</td>",
                GetString("C3Description"),
                HtmlHelper.WriteFormula(
                    new Fraction(HtmlHelper.SubscriptValue("N", "Ed"), HtmlHelper.SubscriptValue("N", "c,Rd")), new Constant("+"),
                    new Fraction(HtmlHelper.SubscriptValue("M", "y,Ed"), HtmlHelper.SubscriptValue("M", "c,Rd")), new Constant("+"),
                    new Constant("(1 - "), new Fraction(HtmlHelper.SubscriptValue("M", "y,Ed"), HtmlHelper.SubscriptValue("M", "pl,Rd")), new Constant(")"),
                    new Constant("("), new Fraction(HtmlHelper.SubscriptValue("2 V", "Ed"), HtmlHelper.SubscriptValue("V", "w,Rd")), new Constant(HtmlHelper.WriteSuperscriptValue(" - 1)", "2")), new Constant("&le;"), new Constant("1,0; ")
                ),
                HtmlHelper.WriteFormula(
                    new Constant(" " + GetString("FormulaIf") + " "), new Variable(HtmlHelper.SubscriptValue("V", "Ed")), new Constant("&gt;"), new Constant("0,5"), new Variable(HtmlHelper.SubscriptValue("V", "w,Rd"))));
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td>C4</td><td>{1}</td><td>{0}</td>",
                GetString("C4Description"),
                HtmlHelper.WriteFormula(
                    new Fraction(HtmlHelper.SubscriptValue("N", "Ed"), HtmlHelper.SubscriptValue("N", "b,Rd")), new Constant("+"),
                    new Fraction(HtmlHelper.SubscriptValue("M", "y,Ed"), HtmlHelper.SubscriptValue("M", "b,Rd")), new Constant("&le;"), new Constant("1,0")));
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td>C6</td><td>{1}</td><td>{0}</td>",
                GetString("C6Description"),
                HtmlHelper.WriteFormula(
                    new Fraction(HtmlHelper.SubscriptValue("F", "Ed"), HtmlHelper.SubscriptValue("R", "w,Rd")), new Constant("&le;"), new Constant("1,0")));
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td>C7</td><td>{1}</td><td>{0}</td>",
                GetString("C7Description"),
                HtmlHelper.WriteFormula(
                    new Fraction(HtmlHelper.SubscriptValue("F", "Ed"), HtmlHelper.SubscriptValue("R", "w,Rd")), new Constant("+"),
                    new Fraction(HtmlHelper.SubscriptValue("M", "y,Ed"), HtmlHelper.SubscriptValue("M", "c,Rd")), new Constant("&le;"), new Constant("1,25")));
            sb.AppendLine(HtmlHelper.EndTableRow());

            // Both fire rows need FireResistanceData present and a type other than None; a null
            // FireResistanceData skips them without an exception.
            if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
            {
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.Append("<td>F1</td>");
                sb.Append("<td>");
                // Each fire formula is a small nested table with the nogrid class, so the left
                // term and the comparison sit on one line inside the equation cell.
                sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));

                sb.Append(HtmlHelper.BeginTableRow());
                sb.Append("<td class='nopadding'>θ<sub>a,t</sub></td><td rowspan=0 style=\"padding: 5px\"> ≤ θ<sub> a, cr</sub></td>");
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
                sb.Append("<td class='nopadding'>E<sub>fi,d</sub></td><td rowspan=0 style=\"padding: 5px\"> ≤ R<sub> fi,d,t</sub></td>");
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
        /// Writes the table of maximum line loads next to the maximum internal forces for either
        /// the standard or the fire situation. When load is null, every load header and cell is
        /// left out and only the force columns remain. The margin string is passed to BeginTable as
        /// the table's CSS class.
        /// </summary>
        protected void WriteLoadsAndForcesTable(StringBuilder sb, LoadingResult load, FemResults f, MezzanineFloorsData data, bool fireResistance,
                                                string margin)
        {
            sb.AppendLine(HtmlHelper.BeginTable(margin));
            sb.AppendLine(HtmlHelper.BeginTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            // The first header row spans two columns for ULS and SLS in the standard case but only
            // one for the single fire load, matching the second header row below.
            if (load != null)
            {
                if (!fireResistance)
                {
                    sb.AppendFormat("<th colspan=2>{0}</th>", GetString("MaxLoadOnLine"));
                }
                else
                {
                    sb.AppendFormat("<th>{0}</th>", GetString("MaxLoadOnLine"));
                }
            }

            // The force header label switches between the standard and the fire situation from the
            // same flag that picks the load columns.
            string situation = GetString("StandardSituation");
            if (fireResistance)
            {
                situation = GetString("FireSituation");
            }

            sb.AppendFormat("<th colspan=5>{0} - {1}</th>", GetString("MaxInternalForces"), situation);
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            if (load != null)
            {
                if (!fireResistance)
                {
                    sb.AppendFormat("<th>{0}</th><th>{1}</th>", GetString("SSR_ULS") + $" [{load2Unit}]", GetString("SSR_SLS") + $" [{load2Unit}]");
                }
                else
                {
                    sb.AppendFormat("<th>{0}</th>", GetString("SS_Fire") + $" [{load2Unit}]");
                }
            }
            // The check type comes first, then N, V and P in the force unit and M in the bending
            // moment unit, each symbol taken from the unit converters.
            sb.AppendFormat("<th class=center>{2}</th><th class=center>N [{0}]</th><th class=center>V [{0}]</th><th class=center>M [{1}]</th><th class=center>P [{0}]</th>",
                            UnitSymbol(UnitConverters.ForceConverter),
                            UnitSymbol(UnitConverters.BendMomentConverter),
                            GetString("CheckType"));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableBody());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            if (load != null)
            {
                if (!fireResistance)
                {
                    // Load cells are set to span three rows, so one load value sits beside the
                    // force rows written below it.
                    sb.AppendFormat("<td class=center rowspan=3>{0}</td><td class=center rowspan=3>{1}</td>",
                                    ToString(load.UlsDownload, UnitConverters.SurfaceLoadConverter),
                                    ToString(load.Sls, UnitConverters.SurfaceLoadConverter));
                }
                else
                {
                    // In the fire case only the fire-situation ULS load, UlsDownloadFR, is shown,
                    // converted like the standard loads.
                    sb.AppendFormat("<td class=center rowspan=3>{0}</td>",
                                    ToString(load.UlsDownloadFR, UnitConverters.SurfaceLoadConverter));
                }
            }

            // mConvert is 1, so moments are passed to the converter as stored.
            double mConvert = 1;
            sb.AppendFormat("<td class=right>{0}</td><td class=center>{1}</td><td class=center>{2}</td><td class=center>{3}</td><td class=center>{4}</td>",
                                                        GetString("SSR_BendingCapacity"),
                                                        ToString(f.ExtremeBendingForces.N, UnitConverters.ForceConverter),
                                                        ToString(f.ExtremeBendingForces.V, UnitConverters.ForceConverter),
                                                        ToString(mConvert * f.ExtremeBendingForces.M, UnitConverters.BendMomentConverter),
                                                        ToString(f.ExtremeBendingForces.P, UnitConverters.ForceConverter));
            sb.AppendLine(HtmlHelper.EndTableRow());

            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td class=right>{0}</td><td class=center>{1}</td><td class=center>{2}</td><td class=center>{3}</td><td class=center>{4}</td>",
                                                        GetString("SSR_ShearCapacity"),
                                                        ToString(f.ExtremeShearForces.N, UnitConverters.ForceConverter),
                                                        ToString(f.ExtremeShearForces.V, UnitConverters.ForceConverter),
                                                        ToString(mConvert * f.ExtremeShearForces.M, UnitConverters.BendMomentConverter),
                                                        ToString(f.ExtremeShearForces.P, UnitConverters.ForceConverter));
            sb.AppendLine(HtmlHelper.EndTableRow());

            // A load force counts as acting only if Value or Value2 differs from zero by more than
            // 1e-10; all-zero entries do not bring in the local-effects row.
            bool loadEffectAny = data.LoadForces.Any(c => !c.Value.IsEqual(0, 1e-10) || !c.Value2.IsEqual(0, 1e-10));
            // The local-effects row is written only when load forces exist, at least one sits on
            // the top flange, load forces are enabled and at least one has a non-zero value. For
            // example, a top-flange force with both values 0 leaves the row out.
            if (((data.LoadForces.Count > 0) && LocalEffectsTrueForTopFlange(data) && data.LoadForcesEnabled) && loadEffectAny)
            {
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat("<td class=right>{0}</td><td class=center>{1}</td><td class=center>{2}</td><td class=center>{3}</td><td class=center>{4}</td>",
                                                            GetString("LocalEffects"),
                                                            ToString(f.ExtremeWebCrashForces.N, UnitConverters.ForceConverter),
                                                            ToString(f.ExtremeWebCrashForces.V, UnitConverters.ForceConverter),
                                                            ToString(mConvert * f.ExtremeWebCrashForces.M, UnitConverters.BendMomentConverter),
                                                            ToString(f.ExtremeWebCrashForces.P, UnitConverters.ForceConverter));
                sb.AppendLine(HtmlHelper.EndTableRow());
            }

            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());
        }

        /// <summary>
        /// Overridden to write nothing, so a call through the base class adds no notes; the
        /// mezzanine notes come from WriteNotesMezzanine, which needs the floor data and the
        /// connection results.
        /// </summary>
        protected override void WriteNotes(StringBuilder sb) { }

        /// <summary>
        /// Writes the three fixed notes, then at most one of two conditional notes, then a walls
        /// note if needed.
        /// </summary>
        protected void WriteNotesMezzanine(StringBuilder sb, MezzanineFloorsData data, ConnectionsResults Connections)
        {
            sb.AppendFormat("<div>{0}</div><div>{1}</div><div>{2}</div>", GetString("SSR_Note3"), GetString("MFR_Note1"), GetString("SSR_Note5"));
            // With no connection results the bold note SSR_Note8 is written and the fire note is
            // skipped, even if fire resistance is set; the two branches never both apply.
            if (Connections == null)
            {
                sb.AppendFormat("<div><b>{0}</b></div>", GetString("SSR_Note8"));
            }
            else if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
            {
                sb.AppendFormat("<div>{0}</div>", GetString("SSR_Note7"));
            }
            // The walls note appears once if any entry of data.Walls is true, no matter how many
            // are.
            if (data.Walls.Any(c => c == true))
            {
                sb.AppendFormat("<div>{0}</div>", GetString("MSR_Note"));
            }
        }

        /// <summary>
        /// True when at least one load force has its local effect on the top flange; an empty list
        /// gives false.
        /// </summary>
        protected bool LocalEffectsTrueForTopFlange(MezzanineFloorsData data)
        {
            return data.LoadForces.Exists(f => f.LocalEffect == LocalEffectPosition.TopFlange);
        }

        /// <summary>
        /// Writes one row per entry in BoltsInfo with the tension, punching and shear resistances,
        /// each bound by property name and shown in the force unit. The name column is twice as
        /// wide as each value column.
        /// </summary>
        private void WriteBoltsInfoTable(StringBuilder sb, ConnectionResult results)
        {
            TableColumnDefinition[] columns =
                {   new TableColumnDefinition(nameof(BoltInfoResDataInfo.Name),
                                              GetString("NutsTypes"))
                        { HorizontalAlignmentHeader = HorizontalAlignment.Left, Width = new GridLength(2, GridUnitType.Star) },
                    new TableColumnDefinition(nameof(BoltInfoResDataInfo.BoltTensionResistance),
                                              HtmlHelper.SubscriptValue("F", "t,Rd"),
                                              UnitConverters.ForceConverter)
                        { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(1, GridUnitType.Star) },
                    new TableColumnDefinition(nameof(BoltInfoResDataInfo.BoltPunchingResistance),
                                              HtmlHelper.SubscriptValue("B", "p,Rd"),
                                              UnitConverters.ForceConverter)
                        { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(1, GridUnitType.Star) },
                    new TableColumnDefinition(nameof(BoltInfoResDataInfo.BoltShearResistance),
                                              HtmlHelper.SubscriptValue("F", "v,Rd"),
                                              UnitConverters.ForceConverter)
                        { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(1, GridUnitType.Star) }
    };

            // Alternating row backgrounds are turned off for all the SimpleTable outputs in this
            // class.
            SimpleTable table = new SimpleTable(results.Results.BoltsInfo.Values, columns) { UseAlternatingRowBackground = false };
            sb.AppendLine(HtmlHelper.SimpleTable(table, Culture));

        }
        /// <summary>
        /// Writes the bolt material table with a single fixed row of literal values; nothing in it
        /// comes from the connection results.
        /// </summary>
        private void WriteBoltsMaterialTable(StringBuilder sb)
        {
            sb.AppendLine(HtmlHelper.BeginTable());
            sb.AppendLine(HtmlHelper.BeginTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<th class=left width=25%>{0}</th>" +
                            "<th class=center width=25%>{1} [mm]</th>" +
                            "<th class=center width=25%>{2} [MPa]</th>" +
                            "<th class=center width=25%>{3} [{4}]</th>",
                GetString("NutsTypes"),
                GetString("Diameter"),
                $"f<sub>u</sub>",
                GetString("Area"),
                $"mm");
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableBody());
            for (int i = 0; i < 1; i++)
            {
                sb.AppendLine(HtmlHelper.BeginTableRow());
                sb.AppendFormat("<td>{0}</td><td class=center>{1}</td><td class=center>{2}</td><td class=center>{3}</td>",
                    "M16 8.8",
                    "16.0",
                    "800.0",
                    "201.0");
                sb.AppendLine(HtmlHelper.EndTableRow());
            }
            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());
        }
        /// <summary>
        /// Writes one row per checked bolt in Bolts with its forces, bearing resistance, unity
        /// checks and status. Name and grade columns are twice the width of the others.
        /// </summary>
        private void WriteBoltsTable(StringBuilder sb, ConnectionResult results)
        {
            TableColumnDefinition[] columns =
{   new TableColumnDefinition(nameof(BoltCheckResData.Name),
                              GetString("BoltName"))
        { HorizontalAlignmentHeader = HorizontalAlignment.Left, Width = new GridLength(2, GridUnitType.Star) },
    new TableColumnDefinition(nameof(BoltCheckResData.BoltAssemblyName),
                              GetString("BoltGrade"))
        { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(2, GridUnitType.Star) },
    new TableColumnDefinition(nameof(BoltCheckResData.BoltTensionForce),
                              HtmlHelper.SubscriptValue("F", "t"),
                              UnitConverters.ForceConverter)
        { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(1, GridUnitType.Star) },
    new TableColumnDefinition(nameof(BoltCheckResData.BoltShearForces),
                              "V", ShearForcesValueConverter.Instance)
        { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(1, GridUnitType.Star) },
    new TableColumnDefinition(nameof(BoltCheckResData.BoltBearingResistance),
                              HtmlHelper.SubscriptValue("F", "b,Rd"),
                              UnitConverters.ForceConverter)
        { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(1, GridUnitType.Star) },
    new TableColumnDefinition(nameof(BoltCheckResData.UnityCheckTension),
                              HtmlHelper.SubscriptValue("Ut", "t"),
                              UnitConverters.CheckValueConverter)
        { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(1, GridUnitType.Star) },
    new TableColumnDefinition(nameof(BoltCheckResData.UnityCheckShearMax),
                              HtmlHelper.SubscriptValue("Ut", "s"),
                              UnitConverters.CheckValueConverter)
        { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(1, GridUnitType.Star) },
    new TableColumnDefinition(nameof(BoltCheckResData.InteractionTensionShear),
                              HtmlHelper.SubscriptValue("Ut", "t+s"),
                              UnitConverters.CheckValueConverter)
        { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(1, GridUnitType.Star) },
    new TableColumnDefinition(nameof(BoltCheckResData.CheckStatus),
                              GetString("SS_Status"),
                              Converters.StatusValueConverter.Instance)
        {
            ConverterParameter = "Report",
            HorizontalAlignment = HorizontalAlignment.Center,
            Width = new GridLength(1, GridUnitType.Star)
        }
};

            SimpleTable table = new SimpleTable(results.Results.Bolts.Values, columns) { UseAlternatingRowBackground = false };
            sb.AppendLine(HtmlHelper.SimpleTable(table, Culture));

        }
        /// <summary>
        /// Writes one row per material used by the plates, listing the plates that share it with
        /// the yield strength and limit plastic strain of that material. For example, plates A and
        /// B with the same material become a single row reading "A, B".
        /// </summary>
        private void WriteCrossSectionsTable(StringBuilder sb, IEnumerable<PlateViewModel> plates, ConnectionResult results)
        {
            sb.AppendLine(HtmlHelper.BeginTable());
            sb.AppendLine(HtmlHelper.BeginTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<th class='left'>{0}</th>" +
                            "<th class='center'>{1}</th>" +
                            "<th class='center'>{2} [MPa]</th>" +
                            "<th class='center'>{3} [%]</th>",
                GetString("ElementName"),
                GetString("Material"),
                HtmlHelper.SubscriptValue("f", "y"),
                HtmlHelper.SubscriptValue("&epsilon;", "lim"));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableHeader());
            sb.AppendLine(HtmlHelper.BeginTableBody());

            foreach (var plate in plates.GroupBy(x => (x.P.MaterialName)))
            {
                // The material data is found by matching the PlatesInfo entry name against the
                // material name; the first match is used, and a material without a match gives no
                // row at all.
                var ps = results.Results.PlatesInfo.Values.FirstOrDefault(m => (m.Name == plate.Key));
                if (ps != null)
                {
                    var p_m = string.Join(", ", plate.Select(p => (p.Name)));
                    // Yield strength and limit strain are turned into display text with the
                    // "default" parameter and the report culture before they are written into the
                    // cells.
                    var p_mm = UnitConverters.StressConverter.Convert(ps.MaterialFy, null, "default", Culture);
                    var p_ep = UnitConverters.StrainConverter.Convert(ps.LimitPlasticStrain, null, "default", Culture);

                    sb.AppendLine(HtmlHelper.BeginTableRow());
                    sb.AppendFormat("<td class='left'>{0}</td>" +
                                    "<td class='center'>{1}</td>" +
                                    "<td class='center'>{2}</td>" +
                                    "<td class='center'>{3}</td>",
                        p_m, plate.Key, p_mm, p_ep);
                    sb.AppendLine(HtmlHelper.EndTableRow());
                }
            }

            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());
        }
        /// <summary>
        /// Writes the load effects on the connection, one row per entry of results.Load, with Nx,
        /// Vy, Vz in the force unit and Mx, My, Mz in the moment unit.
        /// </summary>
        private void WriteLoadEffectsTable(StringBuilder sb, ConnectionResult results, bool structure)
        {
            List<TableColumnDefinition> columns = new List<TableColumnDefinition>() {
                new TableColumnDefinition(nameof(ConnectionLoad.MemberName),
                                          GetString("Element"), MemberNameConverter.Instance)
                    { HorizontalAlignment = structure ? HorizontalAlignment.Center : HorizontalAlignment.Left,
                      HorizontalAlignmentHeader = structure ? HorizontalAlignment.Center : HorizontalAlignment.Left,
                      Width = new GridLength(20, GridUnitType.Star) },
                new TableColumnDefinition(nameof(ConnectionLoad.Nx),
                                          HtmlHelper.SubscriptValue("N", "x"),
                                          UnitConverters.ForceConverter)
                    { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(10, GridUnitType.Star) },
                new TableColumnDefinition(nameof(ConnectionLoad.Vy),
                                          HtmlHelper.SubscriptValue("V", "y"),
                                          UnitConverters.ForceConverter)
                    { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(10, GridUnitType.Star) },
                new TableColumnDefinition(nameof(ConnectionLoad.Vz),
                                          HtmlHelper.SubscriptValue("V", "z"),
                                          UnitConverters.ForceConverter)
                    { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(10, GridUnitType.Star) },
                new TableColumnDefinition(nameof(ConnectionLoad.Mx),
                                          HtmlHelper.SubscriptValue("M", "x"),
                                          UnitConverters.BendMomentConverter)
                    { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(10, GridUnitType.Star) },
                new TableColumnDefinition(nameof(ConnectionLoad.My),
                                          HtmlHelper.SubscriptValue("M", "y"),
                                          UnitConverters.BendMomentConverter)
                    { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(10, GridUnitType.Star) },
                new TableColumnDefinition(nameof(ConnectionLoad.Mz),
                                          HtmlHelper.SubscriptValue("M", "z"),
                                          UnitConverters.BendMomentConverter)
                    { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(10, GridUnitType.Star) } };

            // For a structure, a Name column is inserted at index 0, so it comes before the
            // element column; it has no width set, unlike the other columns.
            if (structure)
            {
                columns.Insert(0, new TableColumnDefinition(nameof(ConnectionLoad.Name),
                                 GetString("Name"))
                    { HorizontalAlignmentHeader = HorizontalAlignment.Left });
            }

            SimpleTable table = new SimpleTable(results.Load, columns)
            {
                UseAlternatingRowBackground = false
            };
            sb.AppendLine(HtmlHelper.SimpleTable(table, Culture));

        }
        /// <summary>
        /// Writes one row per plate view model with its material, thickness, maximum stress,
        /// maximum plastic strain and status.
        /// </summary>
        private void WriteReportPlatesTable(StringBuilder sb, IEnumerable<PlateViewModel> plates)
        {
            // The nested bindings "P.MaterialName" and the others read properties of the PlateCheckResData
            // that each PlateViewModel holds.
            TableColumnDefinition[] columns =
            {
                new TableColumnDefinition(nameof(PlateViewModel.Name),
                                          GetString("Element"))
                    { HorizontalAlignmentHeader = HorizontalAlignment.Left, Width = new GridLength(2, GridUnitType.Star) },
                new TableColumnDefinition($"{nameof(PlateViewModel.P)}.{nameof(PlateCheckResData.MaterialName)}",
                                          GetString("Material"))
                    { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(1, GridUnitType.Star) },
                new TableColumnDefinition($"{nameof(PlateViewModel.P)}.{nameof(PlateCheckResData.Thickness)}",
                                          GetString("Thickness"),
                                          UnitConverters.PlateThicknessConverter)
                    { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(1, GridUnitType.Star) },
                new TableColumnDefinition($"{nameof(PlateViewModel.P)}.{nameof(PlateCheckResData.MaxStress)}",
                                          HtmlHelper.SubscriptValue("&sigma;", "Ed"),
                                          UnitConverters.StressConverter)
                    { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(1, GridUnitType.Star) },
                new TableColumnDefinition($"{nameof(PlateViewModel.P)}.{nameof(PlateCheckResData.MaxStrain)}",
                                          HtmlHelper.SubscriptValue("&epsilon;", "Pl"),
                                          UnitConverters.StrainConverter)
                    { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(1, GridUnitType.Star) },
                new TableColumnDefinition($"{nameof(PlateViewModel.P)}.{nameof(PlateCheckResData.CheckStatus)}",
                                          GetString("SS_Status"),
                                          Converters.StatusValueConverter.Instance)
                    {
                        ConverterParameter = "Report",
                        HorizontalAlignment = HorizontalAlignment.Center,
                        Width = new GridLength(1, GridUnitType.Star)
                    }
            };

            SimpleTable table = new SimpleTable(plates, columns)
            {
                UseAlternatingRowBackground = false
            };
            sb.AppendLine(HtmlHelper.SimpleTable(table, Culture));
        }
        /// <summary>
        /// Builds the connection check summary with up to three rows, for plates, bolts and welds,
        /// each added only if that group has entries. Every row shows the largest value of its
        /// group, a comparison sign and the status.
        /// </summary>
        private void WriteReportSummaryTable(StringBuilder sb, ConnectionResult results, IEnumerable<PlateViewModel> plates)
        {
            // The capacity of 3 matches the most rows this method can add.
            List<SummaryResults> data = new List<SummaryResults>(3);

            if (plates.Any())
            {
                // A group passes only if every member passes; the sign in the value text follows
                // this status and is not the result of comparing the number with the limit.
                bool status = plates.All(r => r.P.CheckStatus);
                // DefaultIfEmpty(0.0) keeps Max from throwing on an empty sequence, though the Any
                // check already rules that out here.
                var maxStrain = plates.Select(r => r.P.MaxStrain).DefaultIfEmpty(0.0).Max();
                // For example, a largest strain shown as 3.2% with all plates passing gives "3.2%
                // < 5%"; if any plate fails, the sign becomes ">" whatever the value.
                string value = $"{ToString(maxStrain, UnitConverters.StrainConverter)} {(status ? "<" : ">")} 5%";

                data.Add(new SummaryResults() { Name = GetString("FlatMembers"), Value = value, Status = GetStatus(status) });
            }

            var bolts = results.Results.Bolts.Values;
            if (bolts.Count > 0)
            {
                bool status = bolts.All(r => r.CheckStatus);
                var maxCheck = bolts.Select(r => r.MaxUnityCheck).DefaultIfEmpty(0.0).Max();
                // Bolts use their largest unity check against 100% in the check-value format, with
                // the same status-driven sign as the plates.
                string value = $"{ToString(maxCheck, UnitConverters.CheckValueConverter)} {(status ? "<" : ">")} 100%";

                data.Add(new SummaryResults() { Name = GetString("Nuts"), Value = value, Status = GetStatus(status) });
            }

            var welds = results.Results.Welds.Values;
            if (welds.Count > 0)
            {
                bool status = welds.All(r => r.CheckStatus);
                var maxCheck = welds.Select(r => r.MaxUnityCheck).DefaultIfEmpty(0.0).Max();
                // Welds follow the same rule as bolts, using their own largest unity check and
                // CheckStatus values.
                string value = $"{ToString(maxCheck, UnitConverters.CheckValueConverter)} {(status ? "<" : ">")} 100%";

                data.Add(new SummaryResults() { Name = GetString("Welds"), Value = value, Status = GetStatus(status) });
            }

            // The three columns bind by name to the properties of SummaryResults, so renaming one
            // of them breaks the binding unless the nameof reference changes with it.
            TableColumnDefinition[] columns = { new TableColumnDefinition(nameof(SummaryResults.Name),GetString("Element"))
                                                    { HorizontalAlignmentHeader = HorizontalAlignment.Left, Width = new GridLength(1, GridUnitType.Star) },
                                                new TableColumnDefinition(nameof(SummaryResults.Value), GetString("Value"))
                                                    { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(1, GridUnitType.Star) },
                                                new TableColumnDefinition(nameof(SummaryResults.Status), GetString("SS_Status"))
                                                    { HorizontalAlignment = HorizontalAlignment.Center, Width = new GridLength(1, GridUnitType.Star) }
                                              };

            SimpleTable table = new SimpleTable(data, columns) { UseAlternatingRowBackground = false };
            sb.AppendLine(HtmlHelper.SimpleTable(table, Culture));
        }

        /// <summary>
        /// Row model for the summary table; SimpleTable reads its properties through the column
        /// bindings.
        /// </summary>
        private sealed class SummaryResults
        {
            public string Name { get; set; }

            public string Status { get; set; }

            /// <summary>
            /// Value holds the already formatted comparison text built in WriteReportSummaryTable.
            /// </summary>
            public object Value { get; set; }
        }
    }
}
