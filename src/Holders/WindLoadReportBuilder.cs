/*
 * Builds a wind-load calculation report as one HTML document from a WindLoad result and a set of
 * WPF canvases that the caller has already drawn, then saves it to the output file through the
 * base class. BuildReport drives everything. It writes the HTML skeleton and the header/footer
 * table, then the summary table of wind parameters. After that it adds roof, wall, overhang and
 * attic sections, each controlled by a Print flag on the load. Inside a section, a table written
 * by one of the Write helpers is followed by images that RenderCanvasImage saves to files and
 * links into the HTML. The Canvases dictionary is shared state that must hold every key a printed
 * section reads; ImageCounter numbers the image files across all calls on one instance.
 */
using Pelvilor.CalcController;
using Pelvilor.ClimaLoads;
using Pelvilor.Common.Report;
using Pelvilor.Common;
using Pelvilor.Common.Html;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Controls;

namespace Holders
{
    /// <summary>
    /// Report builder for wind load results. Fill Canvases before calling BuildReport, because the
    /// sections look canvases up by key with the dictionary indexer.
    /// </summary>
    internal class WindLoadReportBuilder : ReportBuilderBase
    {

        #region ReportCanvasKey consts

        /// <summary>
        /// Keys into Canvases. The caller stores each drawn canvas under the key that BuildReport
        /// reads for that section; the other section keys, such as ReportCanvasKeyRoofCpeSide, are
        /// used by name as they stand.
        /// </summary>
        protected const string SummTable = "SummTable";

        /// <summary>
        /// Read by BuildReport only when PrintRoofCpe is set, because the &amp;&amp; check at the
        /// roof Cpe condition short-circuits; when it is read, the key must be present or the
        /// indexer throws KeyNotFoundException.
        /// </summary>
        protected const string RoofCpe = "RoofCpe";

        /// <summary>
        /// Read only when PrintRoofCpi is set, together with ReportCanvasKeyRoofCpiSide.
        /// </summary>
        protected const string RoofCpi = "RoofCpi";

        /// <summary>
        /// Read whenever PrintOverhang is set; unlike the roof keys, no Children check guards it,
        /// so the key must exist.
        /// </summary>
        protected const string GutterOverhang = "GutterOverhang";

        #endregion ReportCanvasKey consts

        /// <summary>
        /// Pomocny citac ktery postupne inkrementuje s kazdou zapisanou promennou
        /// </summary>
        public int ImageCounter = 0;

        /// <summary>
        /// Sekvencni list obrazku ktere se maji ulozit
        /// </summary>
        public Dictionary<String, Canvas> Canvases = new Dictionary<string, Canvas>();

        /// <summary>
        /// The report's print options and summary values, by column name.
        /// </summary>
        public Dictionary<string, object> Columns { get; } = new Dictionary<string, object>();

        /// <summary>
        /// Konstruktor reportu
        /// </summary>
        /// <param name="outputFileName"></param>
        /// <param name="culture"></param>
        public WindLoadReportBuilder(string outputFileName, CultureInfo culture)
            : base(outputFileName, culture) { }

        /// <summary>
        /// Save image to file and add HTML code image
        /// </summary>
        /// <param name="image"></param>
        /// <param name="sb"></param>
        /// <param name="fileName"></param>
        public void RenderCanvasImage(Canvas image, ref StringBuilder sb, string fileName = null)
        {
            // With no explicit name, the file name is built from the prefix, the counter and the
            // extension. The counter is post-incremented, so the first image on a fresh instance
            // uses 0 and the counter becomes 1. A builder reused for a second report keeps
            // counting from where it stopped.
            if (fileName == null)
                fileName = Constants.Windrose_Fileprefix + this.ImageCounter++.ToString() + Constants.Windrose_Fileextension;
            
            // The size comes from the canvas's Width and Height properties, not its rendered size,
            // and the int casts truncate fractions, so a width of 400.7 becomes 400. The canvas
            // therefore needs explicit Width and Height values.
            GenerateImage(image, (int)image.Width, (int)image.Height, fileName);
            // The HTML image tag refers to the same file name that was passed to GenerateImage, so
            // the saved image and the markup stay paired.
            sb.AppendFormat(HtmlLoad.Image, fileName);
        }

        /// <summary>
        /// Create report
        /// </summary>
        /// <returns></returns>
        public virtual string BuildReport(WindLoad load, IUserInfo userInfo, ProjectInfo projectInfo, IProject project)
        {
            // For the two arched-pair roof types, the attic, overhang and all three wall sections
            // are switched off. The flags are written on the load object itself, so the caller
            // sees them as false after the report is built.
            if (load.RoofType == RadioButtonsRoofType.DualArch || load.RoofType == RadioButtonsRoofType.MultiArch)
            {
                // A chained assignment: all five flags receive false in one statement.
                load.PrintAtic = load.PrintOverhang = 
                load.PrintWallW10 = load.PrintWallCpi = load.PrintWallCpe = false;
            }
            // One StringBuilder collects the whole document. It is passed by ref to
            // RenderCanvasImage and WriteTableRow and by value to the other helpers, and all of
            // them append to this same instance.
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(HtmlHelper.BeginHtml());
            // The head takes the module title and this builder's culture.
            builder.AppendLine(HtmlHelper.Head(Res.PFModule, this.Culture));
            builder.AppendLine(HtmlHelper.BeginBody());
            // The base class composes the printable header from user, project and the load's
            // project note. The table opened on the next line wraps the entire body and is closed
            // only by EndHeaderFooterTable near the end, so every section sits inside it.
            string printTableHeaderFooter = base.CreateHeader(userInfo, projectInfo, project, load.ProjectNote);
            builder.AppendLine(HtmlHelper.BeginHeaderFooterTable(printTableHeaderFooter));
            builder.AppendLine(HtmlHelper.Header1(this.GetString(Constants.Wind_Name)));
            // The country code block comes right after the main title, ahead of the
            // input-parameter chapter.
            WriteCountryCode(load.CountryCode, builder);
            builder.AppendLine(HtmlHelper.NewLine);
            // The input-parameters chapter holds only the summary table. Its content block and
            // chapter are both closed before any of the optional sections start.
            builder.AppendLine(HtmlHelper.ChapterHeader(2, this.GetString(Constants.Wind_ChapterInputParameters), Constants.ReportChaperKeyWind_0, false, false, this.Culture));
            builder.AppendLine(HtmlHelper.BeginChapterContent(Constants.ReportChaperKeyWind_0, false));
            WriteRoofWindTable(load, builder);
            builder.AppendLine(HtmlHelper.EndChapterContent());
            builder.AppendLine(HtmlHelper.EndChapter());
            builder.AppendLine(HtmlHelper.NewLine);
            builder.AppendLine(HtmlHelper.NewLine);
            builder.AppendLine(HtmlHelper.NewLine);

            

            // 1. ============= ZOBRAZ SKLON ŠTÍTU ================
            if (load.PrintRoofCpe || load.PrintRoofCpi || load.PrintRoofW10 )
            {
                // Opens the no-break block for the roof part. When the Cpe part is written, that
                // part closes the block; when the Cpe part is skipped, the else branch below
                // closes it.
                builder.AppendLine(HtmlHelper.StartBlockNoBreak);
                builder.AppendLine(HtmlHelper.Header1(this.GetString(Constants.Wind_ChapterWindRoof)));
                // Writes the roof-type and span-type rows under the roof heading.
                WriteRoofSpanInfo(load, builder);
            }

            // Thanks to short-circuiting, the canvases are looked up only when PrintRoofCpe is
            // set. The part runs if the top view, the side view or both have any children, so an
            // empty canvas counts as not drawn.
            if (load.PrintRoofCpe && (this.Canvases[RoofCpe].Children.Count > 0 || this.Canvases[ReportCanvasKeyRoofCpeSide].Children.Count > 0))
            {
                builder.AppendLine(HtmlHelper.BeginChapterContent(Constants.ReportChaperKeyWind_0, false));
                // The roof dimensions table comes before both images and inside the same chapter
                // content.
                WriteRoofDimensionsTable(load, builder);
                if (this.Canvases[RoofCpe].Children.Count > 0)
                {


                    // Arched-pair roofs get the Wind_ChapterCpe caption and a chapter key extended
                    // with ReportChaperKeyMoSvahuZadni. All other roof types get
                    // Wind_ChapterCpeIntern and the plain ReportChaperKeyMoObi key.
                    if (load.RoofType == RadioButtonsRoofType.DualArch || load.RoofType == RadioButtonsRoofType.MultiArch)
                        builder.AppendLine(HtmlHelper.ChapterHeader(2, string.Concat(this.GetString(Constants.Wind_ChapterCpe), Constants.ChapterTitleSeparator, this.GetString(Constants.Wind_ChapterWindRoof)), Constants.ReportChaperKeyMoObi + Constants.ReportChaperKeyMoSvahuZadni, false, false, this.Culture));
                    else
                        builder.AppendLine(HtmlHelper.ChapterHeader(2, string.Concat(this.GetString(Constants.Wind_ChapterCpeIntern), Constants.ChapterTitleSeparator, this.GetString(Constants.Wind_ChapterWindRoof)), Constants.ReportChaperKeyMoObi, false, false, this.Culture));
                    // After the main image, the content, the chapter and the no-break block are
                    // all closed. An unnamed chapter is then opened so the side view that follows
                    // sits outside the no-break block.
                    RenderCanvasImage(this.Canvases[RoofCpe], ref builder);
                    builder.AppendLine(HtmlHelper.NewLine);
                    builder.AppendLine(HtmlHelper.NewLine);
                    builder.AppendLine(HtmlHelper.EndChapterContent());
                    builder.AppendLine(HtmlHelper.EndChapter());
                    builder.AppendLine(HtmlHelper.EndBlockNoBreak);
                    builder.AppendLine(HtmlHelper.BeginChapter(""));
                }
                // The side view is written only when its canvas has children; how it is closed
                // depends on whether the main image was written before it.
                if (this.Canvases[ReportCanvasKeyRoofCpeSide].Children.Count > 0)
                {
                    RenderCanvasImage(this.Canvases[ReportCanvasKeyRoofCpeSide], ref builder);
                    // If the main image was written, only the unnamed chapter opened after it is
                    // still open. Otherwise the content opened for the dimensions table and the
                    // roof no-break block are closed here instead.
                    if (this.Canvases[RoofCpe].Children.Count > 0)
                    {
                        builder.AppendLine(HtmlHelper.EndChapter());
                    }
                    else
                    {
                        builder.AppendLine(HtmlHelper.EndChapterContent());
                        builder.AppendLine(HtmlHelper.EndChapter());
                        builder.AppendLine(HtmlHelper.EndBlockNoBreak);
                    }

                }
            }
            else
            {
                // Reached when PrintRoofCpe is off or both roof Cpe canvases are empty. It closes
                // the no-break block and adds two line breaks of spacing.
                builder.AppendLine(HtmlHelper.EndBlockNoBreak);
                builder.AppendLine(HtmlHelper.NewLine);
                builder.AppendLine(HtmlHelper.NewLine);
            }

            // The roof Cpi section follows the same main-image/side-image pattern as the Cpe part.
            // It starts its own no-break block, and nothing is written if both of its canvases are
            // empty, even with the flag set.
            if (load.PrintRoofCpi)
            {
                // Both Cpi canvas keys must exist once PrintRoofCpi is set, because the ||
                // condition reads the side key whenever the top canvas is empty.
                if (this.Canvases[RoofCpi].Children.Count > 0 || this.Canvases[ReportCanvasKeyRoofCpiSide].Children.Count > 0)
                {
                    builder.AppendLine(HtmlHelper.StartBlockNoBreak);
                    builder.AppendLine(HtmlHelper.ChapterHeader(
                        2, string.Concat(this.GetString(Constants.Wind_ChapterCpiIntern), Constants.ChapterTitleSeparator, this.GetString(Constants.Wind_ChapterWindRoof)), Constants.ReportChaperKeyMoObi, false, false, this.Culture));
                    
                    builder.AppendLine(HtmlHelper.BeginChapterContent(Constants.ReportChaperKeyWind_0, false));
                    // The table of internal over- and underpressure coefficients comes before the
                    // images.
                    WriteRoofCpiTable(load, builder);
                    if (this.Canvases[RoofCpi].Children.Count > 0)
                    {
                        // This main image closes content, chapter and block, then opens an unnamed
                        // chapter for the side view, just as in the roof Cpe part.
                        RenderCanvasImage(this.Canvases[RoofCpi], ref builder);
                        builder.AppendLine(HtmlHelper.NewLine);
                        builder.AppendLine(HtmlHelper.NewLine);
                        builder.AppendLine(HtmlHelper.EndChapterContent());
                        builder.AppendLine(HtmlHelper.EndChapter());
                        builder.AppendLine(HtmlHelper.EndBlockNoBreak);
                        builder.AppendLine(HtmlHelper.BeginChapter(""));
                    }

                    if (this.Canvases[ReportCanvasKeyRoofCpiSide].Children.Count > 0)
                    {
                        RenderCanvasImage(this.Canvases[ReportCanvasKeyRoofCpiSide], ref builder);
                        // The same closing rule as the roof Cpe side view: close just the unnamed
                        // chapter when the main image exists, otherwise close the content, chapter
                        // and no-break block opened at the start of this section.
                        if (this.Canvases[RoofCpi].Children.Count > 0)
                        {
                            builder.AppendLine(HtmlHelper.EndChapter());
                        }
                        else
                        {
                            builder.AppendLine(HtmlHelper.EndChapterContent());
                            builder.AppendLine(HtmlHelper.EndChapter());
                            builder.AppendLine(HtmlHelper.EndBlockNoBreak);
                        }
                    }
                    // Three line breaks separate this section from the next one. They are written
                    // only when the section itself was written.
                    builder.AppendLine(HtmlHelper.NewLine);
                    builder.AppendLine(HtmlHelper.NewLine);
                    builder.AppendLine(HtmlHelper.NewLine);
                }
            }

            // The roof W10 section repeats the Cpi layout without a table. It needs
            // ReportCanvasKeyRoofW10 and ReportCanvasKeyRoofW10Side present whenever PrintRoofW10
            // is set.
            if (load.PrintRoofW10)
            {
                if (this.Canvases[ReportCanvasKeyRoofW10].Children.Count > 0 || this.Canvases[ReportCanvasKeyRoofW10Side].Children.Count > 0)
                {
                    builder.AppendLine(HtmlHelper.StartBlockNoBreak);
                    builder.AppendLine(HtmlHelper.ChapterHeader(2, string.Concat(this.GetString(Constants.Wind_ChapterCpiInternW10), Constants.ChapterTitleSeparator, this.GetString(Constants.Wind_ChapterWindRoof)), Constants.ReportChaperKeyMoObi, false, false, this.Culture));
                    builder.AppendLine(HtmlHelper.BeginChapterContent(Constants.ReportChaperKeyWind_0, false));
                    // The main W10 image, followed by the same close-and-reopen sequence that
                    // moves the side view into an unnamed chapter.
                    if (this.Canvases[ReportCanvasKeyRoofW10].Children.Count > 0)
                    {
                        RenderCanvasImage(this.Canvases[ReportCanvasKeyRoofW10], ref builder);
                        builder.AppendLine(HtmlHelper.NewLine);
                        builder.AppendLine(HtmlHelper.NewLine);
                        builder.AppendLine(HtmlHelper.EndChapterContent());
                        builder.AppendLine(HtmlHelper.EndChapter());
                        builder.AppendLine(HtmlHelper.EndBlockNoBreak);
                        builder.AppendLine(HtmlHelper.BeginChapter(""));
                    }

                    // The side W10 image is closed according to whether the main W10 image was
                    // written, using the same rule as the Cpe and Cpi parts.
                    if (this.Canvases[ReportCanvasKeyRoofW10Side].Children.Count > 0)
                    {
                        RenderCanvasImage(this.Canvases[ReportCanvasKeyRoofW10Side], ref builder);
                        if (this.Canvases[ReportCanvasKeyRoofW10].Children.Count > 0)
                        {
                            builder.AppendLine(HtmlHelper.EndChapter());
                        }
                        else
                        {
                            builder.AppendLine(HtmlHelper.EndChapterContent());
                            builder.AppendLine(HtmlHelper.EndChapter());
                            builder.AppendLine(HtmlHelper.EndBlockNoBreak);
                        }
                    }
                    builder.AppendLine(HtmlHelper.NewLine);
                    builder.AppendLine(HtmlHelper.NewLine);
                    builder.AppendLine(HtmlHelper.NewLine);
                }
            }

            // 2. ============= ZOBRAZ SKLON STĚNY ================
            if (load.PrintWallCpe || load.PrintWallCpi || load.PrintWallW10)
            {
                // The wall heading opens one shared no-break block. The first wall sub-section
                // that is printed closes it, which is why the Cpi and W10 parts below check which
                // of the earlier parts ran.
                builder.AppendLine(HtmlHelper.StartBlockNoBreak);
                builder.AppendLine(HtmlHelper.Header1(this.GetString(Constants.Wind_ChapterWindWall)));
            }

            // Unlike the roof parts, the wall Cpe part checks no canvas children. Both
            // ReportCanvasKeyWindCpe and its side key must be in Canvases whenever PrintWallCpe is
            // set.
            if (load.PrintWallCpe)
            {
                builder.AppendLine(HtmlHelper.BeginChapterContent(Constants.ReportChaperKeyWind_0, false));
                // Wall dimensions use the wall-specific width and length fields.
                WriteWallDimensionsTable(load, builder);

                builder.AppendLine(HtmlHelper.ChapterHeader(2, string.Concat(this.GetString(Constants.Wind_ChapterCpe), Constants.ChapterTitleSeparator, this.GetString(Constants.Wind_ChapterWindWall)), Constants.ReportChaperKeyMoObi, false, false, this.Culture));
                RenderCanvasImage(this.Canvases[ReportCanvasKeyWindCpe], ref builder);
                builder.AppendLine(HtmlHelper.NewLine);
                builder.AppendLine(HtmlHelper.NewLine);
                builder.AppendLine(HtmlHelper.EndChapterContent());
                builder.AppendLine(HtmlHelper.EndChapter());
                // This EndBlockNoBreak closes the wall heading block opened above, because the Cpe
                // part opens no block of its own.
                builder.AppendLine(HtmlHelper.EndBlockNoBreak);
                builder.AppendLine(HtmlHelper.BeginChapter(""));
                // The side view goes into an unnamed chapter after the block is closed.
                RenderCanvasImage(this.Canvases[ReportCanvasKeyWindCpeSide], ref builder);
                builder.AppendLine(HtmlHelper.EndChapter());
                builder.AppendLine(HtmlHelper.NewLine);
                builder.AppendLine(HtmlHelper.NewLine);
                builder.AppendLine(HtmlHelper.NewLine);
            }
            
            // The wall Cpi part opens and closes its own no-break block. Its table comes first,
            // then the image from ReportCanvasKeyWindCpi.
            if (load.PrintWallCpi)
            {
                builder.AppendLine(HtmlHelper.StartBlockNoBreak);
                builder.AppendLine(HtmlHelper.ChapterHeader(2, string.Concat(this.GetString(Constants.Wind_ChapterCpiIntern), Constants.ChapterTitleSeparator, this.GetString(Constants.Wind_ChapterWindWall)), Constants.ReportChaperKeyMoObi, false, false, this.Culture));
                builder.AppendLine(HtmlHelper.BeginChapterContent(Constants.ReportChaperKeyWind_0, false));
               
                WriteWallCpiTable(load, builder);
                // obrazek
                RenderCanvasImage(this.Canvases[ReportCanvasKeyWindCpi], ref builder);
                builder.AppendLine(HtmlHelper.NewLine);
                builder.AppendLine(HtmlHelper.NewLine);
                builder.AppendLine(HtmlHelper.EndChapterContent());
                builder.AppendLine(HtmlHelper.EndChapter());
                builder.AppendLine(HtmlHelper.EndBlockNoBreak);
                
                // If the Cpe part did not run, the wall heading block is still open at this point
                // and is closed here. With PrintWallCpe set, the Cpe part has already closed it.
                if (!load.PrintWallCpe)
                    builder.AppendLine(HtmlHelper.EndBlockNoBreak);
                builder.AppendLine(HtmlHelper.BeginChapter(""));
                // The side view needs ReportCanvasKeyWindCpiSide in Canvases.
                RenderCanvasImage(this.Canvases[ReportCanvasKeyWindCpiSide], ref builder);
                builder.AppendLine(HtmlHelper.EndChapter());
                builder.AppendLine(HtmlHelper.NewLine);
                builder.AppendLine(HtmlHelper.NewLine);
                builder.AppendLine(HtmlHelper.NewLine);

            }

            // tlak w10
            if (load.PrintWallW10)
            {
                builder.AppendLine(HtmlHelper.StartBlockNoBreak);
                builder.AppendLine(HtmlHelper.ChapterHeader(2, string.Concat(this.GetString(Constants.Wind_ChapterCpiInternW10), Constants.ChapterTitleSeparator, this.GetString(Constants.Wind_ChapterWindWall)), Constants.ReportChaperKeyMoObi, false, false, this.Culture));
                builder.AppendLine(HtmlHelper.BeginChapterContent(Constants.ReportChaperKeyWind_0, false));
                
                // obrazek
                RenderCanvasImage(this.Canvases[ReportCanvasKeyWindW10], ref builder);
                builder.AppendLine(HtmlHelper.NewLine);

                builder.AppendLine(HtmlHelper.NewLine);
                builder.AppendLine(HtmlHelper.EndChapterContent());
                builder.AppendLine(HtmlHelper.EndChapter());
                builder.AppendLine(HtmlHelper.EndBlockNoBreak);

                // The heading block is closed here only when neither the Cpe nor the Cpi part ran,
                // since either of those would already have closed it.
                if (!load.PrintWallCpe && !load.PrintWallCpi)
                    builder.AppendLine(HtmlHelper.EndBlockNoBreak);
                builder.AppendLine(HtmlHelper.BeginChapter(""));
                RenderCanvasImage(this.Canvases[ReportCanvasKeyWindW10Side], ref builder);
                builder.AppendLine(HtmlHelper.EndChapter());
                builder.AppendLine(HtmlHelper.NewLine);
                builder.AppendLine(HtmlHelper.NewLine);
                builder.AppendLine(HtmlHelper.NewLine);

            }

            // The overhang section uses three canvases: GutterOverhang for the main image, then
            // the roof-Cpe and wall overhang views. The last two sit in an unnamed chapter after
            // the no-break block is closed.
            if (load.PrintOverhang)
            {
                builder.AppendLine(HtmlHelper.StartBlockNoBreak);
                builder.AppendLine(HtmlHelper.ChapterHeader(2, this.GetString(Constants.Wind_ChapterGutterOverhang), Constants.ReportChaperKeyGutterOverhang, false, false, this.Culture));
                builder.AppendLine(HtmlHelper.BeginChapterContent(Constants.ReportChaperKeyWind_0, false));
                // The table of overhang length and type comes before the main overhang image.
                WriteOverhangTable(load, builder);
                RenderCanvasImage(this.Canvases[GutterOverhang], ref builder);
                builder.AppendLine(HtmlHelper.EndChapterContent());
                builder.AppendLine(HtmlHelper.EndChapter());
                builder.AppendLine(HtmlHelper.EndBlockNoBreak);
                builder.AppendLine(HtmlHelper.BeginChapter(""));
                builder.AppendLine(HtmlHelper.NewLine);
                builder.AppendLine(HtmlHelper.NewLine);
                RenderCanvasImage(this.Canvases[ReportCanvasKeyGutterOverhangRoofCpe], ref builder);
                builder.AppendLine(HtmlHelper.NewLine);
                builder.AppendLine(HtmlHelper.NewLine);
                RenderCanvasImage(this.Canvases[ReportCanvasKeyGutterOverhangWall], ref builder);
                builder.AppendLine(HtmlHelper.NewLine);
                builder.AppendLine(HtmlHelper.NewLine);
                // The pressure tables are wrapped in their own no-break block inside the unnamed
                // chapter.
                builder.AppendLine(HtmlHelper.StartBlockNoBreak);
                WriteOverhangPressureTable(load, builder);
                builder.AppendLine(HtmlHelper.EndBlockNoBreak);
                builder.AppendLine(HtmlHelper.EndChapter());
                builder.AppendLine(HtmlHelper.NewLine);
                builder.AppendLine(HtmlHelper.NewLine);
                builder.AppendLine(HtmlHelper.NewLine);
            }

            // The attic section follows the overhang layout. It has a main image from
            // ReportCanvasKeyAtic, then a side image and the pressure table in an unnamed chapter.
            if (load.PrintAtic)
            {
                builder.AppendLine(HtmlHelper.StartBlockNoBreak);
                builder.AppendLine(HtmlHelper.ChapterHeader(2, this.GetString(Constants.Wind_ChapterAtic), Constants.ReportChaperKeyAtic, false, false, this.Culture));
                builder.AppendLine(HtmlHelper.BeginChapterContent(Constants.ReportChaperKeyWind_0, false));
                // The table of attic height and type comes before the main attic image.
                WriteAticTable(load, builder);
                RenderCanvasImage(this.Canvases[ReportCanvasKeyAtic], ref builder);
                builder.AppendLine(HtmlHelper.EndChapterContent());
                builder.AppendLine(HtmlHelper.EndChapter());
                builder.AppendLine(HtmlHelper.EndBlockNoBreak);
                builder.AppendLine(HtmlHelper.BeginChapter(""));
                builder.AppendLine(HtmlHelper.NewLine);
                builder.AppendLine(HtmlHelper.NewLine);
                RenderCanvasImage(this.Canvases[ReportCanvasKeyAticSide], ref builder);
                builder.AppendLine(HtmlHelper.NewLine);
                builder.AppendLine(HtmlHelper.NewLine);
                // The attic pressure rows are kept together in their own no-break block.
                builder.AppendLine(HtmlHelper.StartBlockNoBreak);
                WriteAticPressureTable(load, builder);
                builder.AppendLine(HtmlHelper.EndBlockNoBreak);
                builder.AppendLine(HtmlHelper.EndChapter());
                builder.AppendLine(HtmlHelper.NewLine);
                builder.AppendLine(HtmlHelper.NewLine);
                builder.AppendLine(HtmlHelper.NewLine);

            }
            // The document is closed in reverse order of opening: the header/footer table from the
            // start, then the body and the html element.
            builder.AppendLine(HtmlHelper.EndHeaderFooterTable());
            builder.AppendLine(HtmlHelper.EndBody());
            builder.AppendLine(HtmlHelper.EndHtml());
            string text = builder.ToString();
            // The full HTML text is handed to the base class Save along with the output file name
            // given to the constructor, and whatever Save returns is returned to the caller.
            return this.Save(text, this.OutputFileName);
        }

        /// <summary>
        /// Both captions are resource lookups keyed by the WindRoofType prefix joined to the enum's
        /// name. For example, RoofType SaddleRoof gives the key WindRoofType + "SaddleRoof", and
        /// the span type uses the same prefix.
        /// </summary>
        public void WriteRoofSpanInfo(WindLoad load, StringBuilder htmlReport)
        {
            string roofType = this.GetString(Constants.WindRoofType + load.RoofType.ToString());
            string spanType = this.GetString(Constants.WindRoofType + load.SpanType.ToString());
            // Math.Min(6, 1) always evaluates to 1, which is passed as the first format argument
            // of the row template, with the caption as the second.
            htmlReport.AppendFormat(HtmlLoad.TableRow, Math.Min(6, 1),roofType);
            htmlReport.AppendFormat(HtmlLoad.TableRowSpan, Math.Min(6, 1), spanType);
        }

        // PomocnÁÅç mÁÅøtody
        #region SupportMethods

        /// <summary>
        /// Prints a html table row for the input with value out of a string
        /// </summary>
        /// <param name="labelKey"></param>
        /// <param name="valueString"></param>
        /// <param name="htmlReport"></param>
        public void WriteTableRow(string labelKey, string valueString, ref  StringBuilder htmlReport)
        {

            // Writes one two-cell row. The label is a resource key translated through GetString,
            // while the value string is written exactly as given, so callers add any units
            // themselves.
            htmlReport.AppendLine(HtmlHelper.BeginTableRow());
            htmlReport.AppendFormat(HtmlLoad.TableData1st, this.GetString(labelKey));
            htmlReport.AppendFormat(HtmlLoad.TableData, valueString);
            htmlReport.AppendLine(HtmlHelper.EndTableRow());

        }

        /// <summary>
        /// Prints the data into a table setup
        /// </summary>
        /// <param name="load"></param>
        /// <param name="htmlReport"></param>
        protected void WriteRoofDimensionsTable(WindLoad load, StringBuilder htmlReport)
        {

            #region table1
            // The header row carries a single caption. The body always lists width and length,
            // then rows that depend on the roof type.
            htmlReport.AppendLine(HtmlHelper.BeginTable());
            htmlReport.AppendLine(HtmlHelper.BeginTableHeader());

            htmlReport.AppendLine(HtmlHelper.BeginTableRow());


            htmlReport.AppendFormat(HtmlLoad.TableHeader1st, this.GetString(Constants.Wind_RoofInclination));
            htmlReport.AppendLine(HtmlHelper.EndTableRow());
            htmlReport.AppendLine(HtmlHelper.EndTableHeader());

            htmlReport.AppendLine(HtmlHelper.BeginTableBody());

            // The numbers use the parameterless ToString, so they follow the thread's current
            // culture rather than this.Culture, and the meter unit constant is appended.
            WriteTableRow(Constants.Wind_WideW, load.WideD.ToString() + Constants.UnitsMeter, ref htmlReport);

            WriteTableRow(Constants.Wind_LengthL, load.LengthB.ToString() + Constants.UnitsMeter, ref htmlReport);

            // MonoPitched shows HeightAtic under the H label. SaddleRoof and MultiSpan show the
            // slope angle, and ArchedRoof shows the arc height. DualArch and MultiArch show slope,
            // both heights and Phi. Any other roof type adds no row beyond width and length.
            switch (load.RoofType)
            {
                case RadioButtonsRoofType.MonoPitched:
                    WriteTableRow(Constants.Wind_HeightH, load.HeightAtic.ToString() + Constants.UnitsMeter, ref htmlReport);
                    break;
                case RadioButtonsRoofType.SaddleRoof:
                case RadioButtonsRoofType.MultiSpan:
                    WriteTableRow(Constants.Wind_Slope, load.AngleAlpha.ToString() + Constants.UnitsDeg, ref htmlReport);
                    break;
                case RadioButtonsRoofType.ArchedRoof:
                    WriteTableRow(Constants.Wind_HeightR, load.HeightArc.ToString() + Constants.UnitsArcHeight, ref htmlReport);
                    break;
                case RadioButtonsRoofType.DualArch:
                case RadioButtonsRoofType.MultiArch:
                    WriteTableRow(Constants.Wind_Slope, load.AngleAlpha.ToString() + Constants.UnitsDeg, ref htmlReport);
                    WriteTableRow(Constants.Wind_Height1, load.HeightH1.ToString() + Constants.UnitsMeter, ref htmlReport);
                    WriteTableRow(Constants.Wind_Height2, load.HeightH2.ToString() + Constants.UnitsMeter, ref htmlReport);
                    // Phi is printed without a unit.
                    WriteTableRow(Constants.Wind_ConicityCoefficientEpsilon, load.Phi.ToString(), ref htmlReport);
                    break;
            }

            htmlReport.AppendLine(HtmlHelper.EndTableBody());
            htmlReport.AppendLine(HtmlHelper.EndTable());
            #endregion table1
        }

        /// <summary>
        /// Prints the tables with the pressure coefficients of the interior
        /// </summary>
        /// <param name="load"></param>
        /// <param name="htmlReport"></param>
        protected void WriteRoofCpiTable(WindLoad load, StringBuilder htmlReport)
        {
            // A one-caption header, then two rows holding the internal overpressure and
            // underpressure coefficients of the roof.
            htmlReport.AppendLine(HtmlHelper.BeginTable());
            htmlReport.AppendLine(HtmlHelper.BeginTableHeader());

            htmlReport.AppendLine(HtmlHelper.BeginTableRow());


            htmlReport.AppendFormat(HtmlLoad.TableHeader1st, this.GetString(Constants.Wind_InternalPressure));
            htmlReport.AppendLine(HtmlHelper.EndTableRow());
            htmlReport.AppendLine(HtmlHelper.EndTableHeader());

            htmlReport.AppendLine(HtmlHelper.BeginTableBody());
            // The value comes from ToString, and the empty-string fallback applies only if
            // ToString itself returns null.
            WriteTableRow(Constants.Wind_PressureCoefficientInternalOverpressure,
                            load.CpiInternalPressure.ToString() ?? "", ref htmlReport);
            WriteTableRow(Constants.Wind_PressureCoefficientInternalUnderpressure,
                            load.CpiInternalSuction.ToString() ?? "", ref htmlReport);
            htmlReport.AppendLine(HtmlHelper.EndTableBody());
            htmlReport.AppendLine(HtmlHelper.EndTable());
        }

        /// <summary>
        /// Internal and virtual, so a derived builder can replace the summary table while
        /// BuildReport keeps calling it in the same place.
        /// </summary>
        internal virtual void WriteRoofWindTable(WindLoad load, StringBuilder htmlReport)
        {
            htmlReport.AppendLine(HtmlHelper.BeginTable());
            htmlReport.AppendLine(HtmlHelper.BeginTableHeader());
            htmlReport.AppendLine(HtmlHelper.BeginTableRow());


            // The header row holds two plain captions, then three TableHeader1 cells of four
            // captions each, filled in the order the template expects them.
            htmlReport.AppendFormat(HtmlLoad.TableHeader, this.GetString(Constants.SummTableParam));
            htmlReport.AppendFormat(HtmlLoad.TableHeader, this.GetString(Constants.SummTableValue));

            htmlReport.AppendFormat(HtmlLoad.TableHeader1, this.GetString(Constants.SummTableGoverning), this.GetString(Constants.SummTableSymbol), this.GetString(Constants.SummTableEN), this.GetString(Constants.SummTableNAD));
            htmlReport.AppendFormat(HtmlLoad.TableHeader1, this.GetString(Constants.SummTableRow), this.GetString(Constants.SummTableUnits), this.GetString(Constants.SummTableANEXE), this.GetString(Constants.SummTableANEXE));
            htmlReport.AppendFormat(HtmlLoad.TableHeader1, this.GetString(Constants.SummTableProject), this.GetString(Constants.SummTableClass), this.GetString(Constants.SummTableCountryDepentRef), "");

            htmlReport.AppendLine(HtmlHelper.EndTableRow());
            htmlReport.AppendLine(HtmlHelper.EndTableHeader());

            htmlReport.AppendLine(HtmlHelper.BeginTableBody());

            htmlReport.AppendLine(HtmlHelper.BeginTableRow());

            // The first data row describes the roof reference height. It has an extra empty cell
            // after the label that the wall and shield rows do not have, so its values sit one
            // column further right than theirs.
            htmlReport.AppendFormat(HtmlLoad.TableData, this.GetString(Constants.SummTableCategoryTerrain));
            htmlReport.AppendFormat(HtmlLoad.TableData, "");
            // Reference heights are passed to the cell template as raw values, while the
            // coefficients and speeds go through the base class's ScaleFormat.
            htmlReport.AppendFormat(HtmlLoad.TableData, load.RefHeightRidge);

            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.WindDirectionCoefficient));
            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.SeasonCoefficient));

            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.DefaultBaseWindSpeed));
            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.BaseWindSpeed));

            // Only roughness, mean speed, turbulence and peak pressure change between the three
            // rows. Direction, season, base speed, orography and the field coefficient repeat the
            // same load values in every row.
            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.TerrainRoughnessCoefficientRoof));
            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.OrographyCoefficient));

            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.FieldCoefficient));

            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.AverageWindSpeedRoof));

            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.TurbulenceIntensityRoof));

            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.MaximumDynamicPressureRoof));
            htmlReport.AppendLine(HtmlHelper.EndTableRow());

            htmlReport.AppendLine(HtmlHelper.BeginTableRow());
            htmlReport.AppendFormat(HtmlLoad.TableData, this.GetString(Constants.SummTableCategoryTerrain2));
            // The wall row uses the wall reference height and the wall-specific values.
            htmlReport.AppendFormat(HtmlLoad.TableData, load.RefHeightWall);

            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.WindDirectionCoefficient));
            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.SeasonCoefficient));

            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.DefaultBaseWindSpeed));
            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.BaseWindSpeed));

            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.TerrainRoughnessCoefficientWall));
            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.OrographyCoefficient));

            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.FieldCoefficient));

            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.AverageWindSpeedWall));

            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.TurbulenceIntensityWall));

            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.MaximumDynamicPressureWall));
            htmlReport.AppendLine(HtmlHelper.EndTableRow());

            htmlReport.AppendLine(HtmlHelper.BeginTableRow());
            htmlReport.AppendFormat(HtmlLoad.TableData, this.GetString(Constants.SummTableCategoryTerrain3));
            // The shield row uses RefHeightShiel and the shield-specific values.
            htmlReport.AppendFormat(HtmlLoad.TableData, load.RefHeightShiel);

            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.WindDirectionCoefficient));
            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.SeasonCoefficient));

            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.DefaultBaseWindSpeed));
            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.BaseWindSpeed));

            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.TerrainRoughnessCoefficientShield));
            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.OrographyCoefficient));

            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.FieldCoefficient));

            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.AverageWindSpeedShield));

            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.TurbulenceIntensityShield));

            htmlReport.AppendFormat(HtmlLoad.TableData, ScaleFormat(load.MaximumDynamicPressureShield));
            htmlReport.AppendLine(HtmlHelper.EndTableRow());

            htmlReport.AppendLine(HtmlHelper.BeginTableRow());
            // Altitude and terrain get rows of their own, with only a label cell and one value
            // cell each.
            htmlReport.AppendFormat(HtmlLoad.TableData1st, this.GetString(Constants.SummTableAltitude));

            htmlReport.AppendFormat(HtmlLoad.TableData, (load.Altitude.ToString() + Constants.UnitsMeter));
            htmlReport.AppendLine(HtmlHelper.EndTableRow());

            htmlReport.AppendLine(HtmlHelper.BeginTableRow());
            htmlReport.AppendFormat(HtmlLoad.TableData1st, this.GetString(Constants.SummTableTerrain));

            // The terrain caption key is Wind.Wind_TerrainType joined to the TTerrain enum's name,
            // looked up in the resources like the roof-type captions.
            htmlReport.AppendFormat(HtmlLoad.TableData,
                this.GetString(Wind.Wind_TerrainType + load.TTerrain.ToString()));
            htmlReport.AppendLine(HtmlHelper.EndTableRow());

            htmlReport.AppendLine(HtmlHelper.EndTableBody());
            htmlReport.AppendLine(HtmlHelper.EndTable());
        }
        /// <summary>
        /// Same layout as the roof dimensions table, but reading the wall width and length fields
        /// and adding no roof-type rows.
        /// </summary>
        protected void WriteWallDimensionsTable(WindLoad load, StringBuilder htmlReport)
        {
            htmlReport.AppendLine(HtmlHelper.BeginTable());
            htmlReport.AppendLine(HtmlHelper.BeginTableHeader());

            htmlReport.AppendLine(HtmlHelper.BeginTableRow());
            htmlReport.AppendFormat(HtmlLoad.TableHeader1st, this.GetString(Constants.Wind_RoofInclination));
            htmlReport.AppendLine(HtmlHelper.EndTableRow());
            htmlReport.AppendLine(HtmlHelper.EndTableHeader());
            htmlReport.AppendLine(HtmlHelper.BeginTableBody());

            WriteTableRow(Constants.Wind_WideW, load.WideWallD.ToString() + Constants.UnitsMeter, ref htmlReport);

            WriteTableRow(Constants.Wind_LengthL, load.LengthWallB.ToString() + Constants.UnitsMeter, ref htmlReport);

            htmlReport.AppendLine(HtmlHelper.EndTableBody());
            htmlReport.AppendLine(HtmlHelper.EndTable());
        }

        /// <summary>
        /// Lists the wall's internal overpressure and underpressure coefficients under the same
        /// caption key that the dimension tables use.
        /// </summary>
        protected void WriteWallCpiTable(WindLoad load, StringBuilder htmlReport)
        {

            htmlReport.AppendLine(HtmlHelper.BeginTable());

            htmlReport.AppendLine(HtmlHelper.BeginTableHeader());


            htmlReport.AppendLine(HtmlHelper.BeginTableRow());


            htmlReport.AppendFormat(HtmlLoad.TableHeader1st, this.GetString(Constants.Wind_RoofInclination));
            htmlReport.AppendLine(HtmlHelper.EndTableRow());
            htmlReport.AppendLine(HtmlHelper.EndTableHeader());
            htmlReport.AppendLine(HtmlHelper.BeginTableBody());


            WriteTableRow(Constants.Wind_PressureCoefficientInternalOverpressure,
                            load.CpiWallInternalPressure.ToString() ?? "", ref htmlReport);


            WriteTableRow(Constants.Wind_PressureCoefficientInternalUnderpressure,
                            load.CpiWallInternalSuction.ToString() ?? "", ref htmlReport);


            htmlReport.AppendLine(HtmlHelper.EndTableBody());
            htmlReport.AppendLine(HtmlHelper.EndTable());
        }
        /// <summary>
        /// Overhang length with the meter unit, then the overhang type. Any value other than Gutter
        /// is reported with the roof-overhang caption.
        /// </summary>
        protected void WriteOverhangTable(WindLoad load, StringBuilder htmlReport)
        {
            htmlReport.AppendLine(HtmlHelper.BeginTable());
            htmlReport.AppendLine(HtmlHelper.BeginTableHeader());
            htmlReport.AppendLine(HtmlHelper.BeginTableRow());
            htmlReport.AppendFormat(HtmlLoad.TableHeader1st, this.GetString(Constants.Wind_OverhangParameters));
            htmlReport.AppendLine(HtmlHelper.EndTableRow());
            htmlReport.AppendLine(HtmlHelper.EndTableHeader());
            htmlReport.AppendLine(HtmlHelper.BeginTableBody());

            WriteTableRow(Constants.Wind_LengthOverhang, load.LengthOverhang.ToString() + Constants.UnitsMeter, ref htmlReport);
            if (load.SelectedRoofOverhang == RadioButtonsOverhang.Gutter)
            {
                WriteTableRow(Constants.Wind_OverhangType, this.GetString(Constants.Wind_OverhangTypeGutter), ref htmlReport);
            }
            else
            {
                WriteTableRow(Constants.Wind_OverhangType, this.GetString(Constants.Wind_OverhangTypeRoof), ref htmlReport);
            }

            htmlReport.AppendLine(HtmlHelper.EndTableBody());
            htmlReport.AppendLine(HtmlHelper.EndTable());
        }
        /// <summary>
        /// Writes two tables separated by two line breaks. The first has five suction maxima read
        /// from GrutterOverhang, and the second has three front-pressure values.
        /// </summary>
        protected void WriteOverhangPressureTable(WindLoad load, StringBuilder htmlReport)
        {
            htmlReport.AppendLine(HtmlHelper.BeginTable());
            htmlReport.AppendLine(HtmlHelper.BeginTableHeader());


            htmlReport.AppendLine(HtmlHelper.BeginTableRow());


            htmlReport.AppendFormat(HtmlLoad.TableHeader1st, this.GetString(Constants.Wind_OverhangPressureMaximum));
            htmlReport.AppendLine(HtmlHelper.EndTableRow());
            htmlReport.AppendLine(HtmlHelper.EndTableHeader());


            htmlReport.AppendLine(HtmlHelper.BeginTableBody());

            // "f3" gives exactly three decimals in the current culture, so 0.5 prints as 0.500 and
            // -1.2345 as -1.235. No unit is appended in this method.
            WriteTableRow(Constants.Wind_OverhangPressureOverhang, load.GrutterOverhang.Fsucction.ToString("f3") ?? ""
                     , ref htmlReport);

            WriteTableRow(Constants.Wind_OverhangPressureRoof, load.GrutterOverhang.Gsucction.ToString("f3") ?? "", ref htmlReport);
            WriteTableRow(Constants.Wind_OverhangPressureRoofSide, load.GrutterOverhang.DEsucction.ToString("f3") ?? "", ref htmlReport);
            WriteTableRow(Constants.Wind_OverhangPressureRoofCornerOrV,
                            load.GrutterOverhang.FPsucction.ToString("f3") ?? "", ref htmlReport);
            WriteTableRow(Constants.Wind_OverhangPressureRoofCornerOrX,
                        load.GrutterOverhang.GPsucction.ToString("f3") ?? "", ref htmlReport);

            htmlReport.AppendLine(HtmlHelper.EndTableBody());
            htmlReport.AppendLine(HtmlHelper.EndTable());
            htmlReport.AppendLine(HtmlHelper.NewLine);
            htmlReport.AppendLine(HtmlHelper.NewLine);
            htmlReport.AppendLine(HtmlHelper.BeginTable());
            htmlReport.AppendLine(HtmlHelper.BeginTableHeader());
            htmlReport.AppendLine(HtmlHelper.BeginTableRow());
            htmlReport.AppendFormat(HtmlLoad.TableHeader1st, this.GetString(Constants.Wind_OverhangPressureFront));
            htmlReport.AppendLine(HtmlHelper.EndTableRow());
            htmlReport.AppendLine(HtmlHelper.EndTableHeader());
            htmlReport.AppendLine(HtmlHelper.BeginTableBody());

            // The front table reuses the overhang, roof-side and corner labels, but with the
            // pressure fields instead of the suction fields.
            WriteTableRow(Constants.Wind_OverhangPressureOverhang, load.GrutterOverhang.Hpressure.ToString("f3") ?? "",
                            ref htmlReport);


            WriteTableRow(Constants.Wind_OverhangPressureRoofSide, load.GrutterOverhang.DEpressure.ToString("f3") ?? "",
                            ref htmlReport);

            WriteTableRow(Constants.Wind_OverhangPressureRoofCornerOrX,
                            load.GrutterOverhang.HPpressure.ToString("f3") ?? "", ref htmlReport);

            htmlReport.AppendLine(HtmlHelper.EndTableBody());
            htmlReport.AppendLine(HtmlHelper.EndTable());
        }
        /// <summary>
        /// Attic height with the meter unit under the Wind_LengthAtic label, then the attic type.
        /// Any value other than Gable is reported with the Pent caption.
        /// </summary>
        protected void WriteAticTable(WindLoad load, StringBuilder htmlReport)
        {
            htmlReport.AppendLine(HtmlHelper.BeginTable());
            htmlReport.AppendLine(HtmlHelper.BeginTableHeader());
            htmlReport.AppendLine(HtmlHelper.BeginTableRow());
   


            htmlReport.AppendFormat(HtmlLoad.TableHeader1st, this.GetString(Constants.Wind_AticPressureMax));
            htmlReport.AppendLine(HtmlHelper.EndTableRow());
            htmlReport.AppendLine(HtmlHelper.EndTableHeader());
            htmlReport.AppendLine(HtmlHelper.BeginTableBody());

            WriteTableRow(Constants.Wind_LengthAtic, load.HeightAtic.ToString() + Constants.UnitsMeter, ref htmlReport);
            if (load.SelectedAtic == RadioButtonsAtic.Gable)
            {
                WriteTableRow(Constants.Wind_AticType, this.GetString(Constants.Wind_AticTypeGable), ref htmlReport);
            }
            else
            {
                WriteTableRow(Constants.Wind_AticType, this.GetString(Constants.Wind_AticTypePent), ref htmlReport);
            }

            htmlReport.AppendLine(HtmlHelper.EndTableBody());
            htmlReport.AppendLine(HtmlHelper.EndTable());
        }
        /// <summary>
        /// Rows A and B are always written. Row C is added only when the larger of length and width
        /// exceeds twice the wall reference height plus attic height, and row D only when it
        /// exceeds four times that sum.
        /// </summary>
        protected void WriteAticPressureTable(WindLoad load, StringBuilder htmlReport)
        {
            htmlReport.AppendLine(HtmlHelper.NewLine);
            htmlReport.AppendLine(HtmlHelper.NewLine);

            htmlReport.AppendLine(HtmlHelper.BeginTable());
            htmlReport.AppendLine(HtmlHelper.BeginTableHeader());
            htmlReport.AppendLine(HtmlHelper.BeginTableRow());


            htmlReport.AppendFormat(HtmlLoad.TableHeader1st, this.GetString(Constants.Wind_AticPressureMax));
            htmlReport.AppendLine(HtmlHelper.EndTableRow());
            htmlReport.AppendLine(HtmlHelper.EndTableHeader());
            htmlReport.AppendLine(HtmlHelper.BeginTableBody());
            htmlReport.AppendLine(HtmlHelper.BeginTableRow());
            htmlReport.AppendFormat(HtmlLoad.TableData1st,
                            this.GetString(Constants.Wind_AticPressureA));

            // Each pressure is formatted with three decimals and followed by the kilopascal unit.
            htmlReport.AppendFormat(HtmlLoad.TableData1, (load.AticPressureA.ToString("f3")) + Constants.UnitsKilopascal);
            htmlReport.AppendLine(HtmlHelper.EndTableRow());

            htmlReport.AppendLine(HtmlHelper.BeginTableRow());

            htmlReport.AppendFormat(HtmlLoad.TableData1st,
                            this.GetString(Constants.Wind_AticPressureB));

            htmlReport.AppendFormat(HtmlLoad.TableData1, (load.AticPressureB.ToString("f3")) + Constants.UnitsKilopascal);

            htmlReport.AppendLine(HtmlHelper.EndTableRow());

            // minValue holds the larger of LengthB and WideD. For example, with 30 and 20 it is
            // 30; with RefHeightWall 6 and HeightAtic 1 the sum is 7. Then 30 > 14 adds row C and
            // 30 > 28 adds row D. With 20 and 20 instead, only row C appears, because 20 > 14 but
            // 20 is not above 28.
            var minValue = Math.Max(load.LengthB, load.WideD);
            var height = load.RefHeightWall + load.HeightAtic;
            if (minValue > 2 * height)
            {
                htmlReport.AppendLine(HtmlHelper.BeginTableRow());
                htmlReport.AppendFormat(HtmlLoad.TableData1st,
                                this.GetString(Constants.Wind_AticPressureC));
                htmlReport.AppendFormat(HtmlLoad.TableData1, (load.AticPressureC.ToString("f3")) + Constants.UnitsKilopascal);

                htmlReport.AppendLine(HtmlHelper.EndTableRow());
                // The D check is nested inside the C check, so row D never appears without row C.
                // Since 4 times a non-negative height is at least 2 times it, the outer test
                // always passes first.
                if (minValue > 4 * height)
                {
                    htmlReport.AppendLine(HtmlHelper.BeginTableRow());
                    htmlReport.AppendFormat(HtmlLoad.TableData1st,
                                this.GetString(Constants.Wind_AticPressureD));
                    htmlReport.AppendFormat(HtmlLoad.TableData1, (load.AticPressureD.ToString("f3")) + Constants.UnitsKilopascal);

                    htmlReport.AppendLine(HtmlHelper.EndTableRow());
                }
            }

            htmlReport.AppendLine(HtmlHelper.EndTableBody());
            htmlReport.AppendLine(HtmlHelper.EndTable());
        }

        #endregion SupportMethods
    }
}
