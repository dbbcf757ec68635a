/*
 * Turns sandwich-panel data and per-profile joint results into HTML text for purlin reports. It
 * also provides helpers for deflection arrows, localized load names, generic two-cell table rows,
 * span-picture view-model settings and PNG images of 2D scenes. Every writer appends to a
 * StringBuilder that the caller owns, so calls go in the order the parts should appear in the
 * report. WriteSandwichPanels uses WriteBoldHeader4Columns and WriteBoldHeader1Column to open its
 * tables. Localized text comes from GetString and numbers from ToString with unit converters, both
 * inherited from FireResistanceReportBuilder.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelvilor.Common.Html;
using Pelvilor.Common.FireResistance;
using System.Globalization;
using Pelvilor.DataModel;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common.Report;
using Pelvilor.Common;

using Pelvilor.Resources.Localizable;
using Pelvilor.Resources.Properties;



namespace Pelvilor.Purlins.Report
{
    /// <summary>
    /// Abstract base for purlin report builders, adding purlin-specific HTML sections on top of the
    /// fire-resistance report builder.
    /// </summary>
    public abstract class PurlinsReportBuilderBase : FireResistanceReportBuilder
    {
        /// <summary>
        /// Passes the output directory and culture to the base builder; the culture is later given
        /// to the imposed-load key converter as Culture.
        /// </summary>
        protected PurlinsReportBuilderBase(string outputDir, CultureInfo culture) : base(
            outputDir, culture)
        {
        }

        /// <summary>
        /// Writes a header row of eight cells in the same order as the data row in
        /// WriteSandwichPanels, so changing one column means changing both methods.
        /// </summary>
        private void WriteBoldHeader4Columns(StringBuilder stringBuilder)
        {
            stringBuilder.AppendLine(HtmlHelper.BeginTableHeader());
            stringBuilder.AppendLine(HtmlHelper.BeginTableRow());
            // GenerateTableData() is used as a composite format string, and the label fills its
            // placeholder; AppendFormat adds no line break, so all cells of the row run together.
            stringBuilder.AppendFormat(HtmlHelper.GenerateTableData(),
                GetString(Labels.Panel_Name));
            stringBuilder.AppendFormat(HtmlHelper.GenerateTableData(),
                GetString(Labels.Panel_RWTH));
            // Subscripted headers pass the raw Labels values to SubscriptValue rather than the
            // GetString result.
            stringBuilder.AppendFormat(HtmlHelper.GenerateTableData(),
                HtmlHelper.SubscriptValue(Labels.Sigma, Labels.Subscript_s));
            stringBuilder.AppendFormat(HtmlHelper.GenerateTableData(),
                HtmlHelper.SubscriptValue(Labels.Sigma, Labels.Subscript_c));
            stringBuilder.AppendFormat(HtmlHelper.GenerateTableData(),
                GetString(Labels.Panel_D));
            stringBuilder.AppendFormat(HtmlHelper.GenerateTableData(),
                GetString(Labels.Panel_Ck));
            stringBuilder.AppendFormat(HtmlHelper.GenerateTableData(),
                GetString(Labels.Panel_RPTE));
            stringBuilder.AppendFormat(HtmlHelper.GenerateTableData(),
                HtmlHelper.SubscriptValue(Labels.RPTE, Labels.Subscript_K));
            stringBuilder.AppendLine(HtmlHelper.EndTableRow());
            stringBuilder.AppendLine(HtmlHelper.EndTableHeader());
        }

        /// <summary>
        /// Writes a one-row table of the panel's own data, then a joint section for each profile
        /// that carries SandwichPanel results. That section is a table when there are several such
        /// profiles and plain text when there is one; purlinStability is not read.
        /// </summary>
        protected void WriteSandwichPanels(SandwichPanelData spData, StabilityRestriction purlinStability,
            StringBuilder sb, IEnumerable<ProfileResult> profileResults)
        {
            sb.AppendLine(HtmlHelper.BeginTable());
            WriteBoldHeader4Columns(sb);
            sb.AppendLine(HtmlHelper.BeginTableBody());
            sb.AppendLine(HtmlHelper.BeginTableRow());
            // Only Type1StaticGravityLoad shows Labels.Type1, and any other panel type shows
            // Labels.Type2; the label is written as is, not through GetString.
            sb.AppendFormat(HtmlHelper.GenerateTableData(),
                spData.SandwichPanelType == SandwichPanelType.Type1StaticGravityLoad ? Labels.Type1 : Labels.Type2);
            sb.AppendFormat(HtmlHelper.GenerateTableData(),
                ToString(spData.ThicknessOfPanel, UnitConverters.PLConverter, unitOverride: true));
            sb.AppendFormat(HtmlHelper.GenerateTableData(),
                ToString(spData.Ect, UnitConverters.StressConverter, unitOverride: true));
            sb.AppendFormat(HtmlHelper.GenerateTableData(),
                ToString(spData.Ecc, UnitConverters.StressConverter, unitOverride: true));
            sb.AppendFormat(HtmlHelper.GenerateTableData(),
                ToString(spData.DiameterOfBoltsd1, UnitConverters.PlateThicknessConverter, unitOverride: true));
            sb.AppendFormat(HtmlHelper.GenerateTableData(),
                ToString(spData.DistanceOfBoltsCk1, UnitConverters.PLConverter, unitOverride: true));
            sb.AppendFormat(HtmlHelper.GenerateTableData(),
                ToString(spData.ThicknessOfPlate, UnitConverters.PlateThicknessConverter, unitOverride: true));
            sb.AppendFormat(HtmlHelper.GenerateTableData(),
                ToString(spData.TensileStrenghtOfInternalfaceSheet, UnitConverters.StressConverter, unitOverride: true));
            sb.AppendLine(HtmlHelper.EndTableRow());
            sb.AppendLine(HtmlHelper.EndTableBody());
            sb.AppendLine(HtmlHelper.EndTable());
            // A deferred query, so profileResults is filtered again by Count() and by each
            // foreach. Dropping profiles with a null SandwichPanel lets the loops below read
            // SandwichPanel without checks.
            var multipleProfiles = profileResults.Where(p => p.SandwichPanel != null);
            // Two or more panel profiles give a table; exactly one gives inline text; zero reaches
            // the else loop, which writes nothing, so only the data table appears.
            if (multipleProfiles.Count() > 1)
            {
                sb.AppendLine(HtmlHelper.BeginTable(Labels.Panel_Header, null));
                // The header row here has no cells, so the table carries only the caption given to
                // BeginTable.
                WriteBoldHeader1Column(sb);
                sb.AppendLine(HtmlHelper.BeginTableBody());
                foreach (var profile in multipleProfiles)
                {
                    sb.AppendLine(HtmlHelper.BeginTableRow());
                    // The profile name goes in a bold cell and is passed through GetString as a
                    // key.
                    sb.AppendFormat(HtmlHelper.GenerateTableDataB(), GetString(profile.Name));
                    // One cell holds the weak-joint value Si and the strong-joint value S, both
                    // with zero decimals, with unit markup around S.
                    sb.AppendFormat(HtmlHelper.GenerateTableData(),
                        GetString(Labels.Panel_Weak_Joint) + " " +
                        ToString(profile.SandwichPanel.Si, numberOfDecimal: 0) +
                        ", " + GetString(Labels.Panel_Strong_Joint) + " " +
                        HtmlHelper.SubscriptValue(HtmlHelper.MMOutOfBold + " ",
                            Labels.Panel_Connector_e2_Unit) +
                        ToString(profile.SandwichPanel.S, numberOfDecimal: 0) +
                        HtmlHelper.MMOutOfBold);
                    sb.AppendLine(HtmlHelper.EndTableRow());
                    sb.AppendLine(HtmlHelper.BeginTableRow());
                    // Second row: CD with the Sigma45 face-sheet subscript for the weaker joint
                    // and C_k for the stronger one, again with zero decimals.
                    sb.AppendFormat(HtmlHelper.GenerateTableData(),
                        GetString(Labels.Panel_Weaker_Joint) + " " + HtmlHelper.SubscriptValue(Labels.Sigma45_PlaneFaceSheet,
                            Labels.Panel_Connector_e1_Unit) +
                        ToString(profile.SandwichPanel.CD, numberOfDecimal: 0) +
                        HtmlHelper.MMOutOfBold + ", " + GetString(Labels.Panel_Stronger_Joint) +
                        " " +
                        HtmlHelper.SubscriptValue(HtmlHelper.MMOutOfBold + " ",
                            Labels.Panel_Connector_e1_Unit)
                        + ToString(profile.SandwichPanel.C_k, numberOfDecimal: 0) + HtmlHelper.MMOutOfBold);
                    sb.AppendLine(HtmlHelper.EndTableRow());
                    // Si strictly below S prints the "not permitted" message; equal or larger
                    // prints "strongest is better". For example, Si 100 and S 150 gives the first
                    // message, and Si 150 and S 150 gives the second.
                    if (profile.SandwichPanel.Si < profile.SandwichPanel.S)
                    {
                        sb.AppendLine(HtmlHelper.BeginTableRow());
                        sb.AppendFormat(HtmlHelper.GenerateTableData(),
                            GetString(Labels.Panel_Weak_Joint_Not_Permitted));
                        sb.AppendLine(HtmlHelper.EndTableRow());
                    }
                    else
                    {
                        sb.AppendLine(HtmlHelper.BeginTableRow());
                        sb.AppendFormat(HtmlHelper.GenerateTableData(),
                            GetString(Labels.Panel_Strongest_Joint_is_Better));
                        sb.AppendLine(HtmlHelper.EndTableRow());
                    }
                }
                sb.AppendLine(HtmlHelper.EndTableBody());
                sb.AppendLine(HtmlHelper.EndTable());
            }
            else
            {
                // Runs at most once. It writes the same texts as the table branch, straight into
                // the flow with no cells.
                foreach (var profile in multipleProfiles)
                {
                    // AppendLine ends the first line; the second text uses Append, so the
                    // HtmlHelper.NewLine below puts the verdict on its own line.
                    sb.AppendLine(
                        GetString(Labels.Panel_Weak_Joint) + " " + ToString(profile.SandwichPanel.Si, numberOfDecimal: 0) +
                        ", " + GetString(Labels.Panel_Strong_Joint) + " " +
                        HtmlHelper.SubscriptValue(HtmlHelper.MMOutOfBold + " ", Labels.Panel_Connector_e2_Unit) +
                        ToString(profile.SandwichPanel.S, numberOfDecimal: 0) + HtmlHelper.MMOutOfBold);
                    sb.Append(
                        GetString(Labels.Panel_Weaker_Joint) + " " + HtmlHelper.SubscriptValue(Labels.Sigma45_PlaneFaceSheet,
                            Labels.Panel_Connector_e1_Unit) +
                        ToString(profile.SandwichPanel.CD, numberOfDecimal: 0) +
                        HtmlHelper.MMOutOfBold + ", " + GetString(Labels.Panel_Stronger_Joint) + " " +
                        HtmlHelper.SubscriptValue(HtmlHelper.MMOutOfBold + " ", Labels.Panel_Connector_e1_Unit)
                        + ToString(profile.SandwichPanel.C_k, numberOfDecimal: 0) + HtmlHelper.MMOutOfBold);
                    if (profile.SandwichPanel.Si < profile.SandwichPanel.S)
                    {
                        sb.AppendLine(HtmlHelper.NewLine);
                        // Append leaves no trailing line break after the verdict, so the caller's
                        // next output follows straight on.
                        sb.Append(GetString(Labels.Panel_Weak_Joint_Not_Permitted));
                    }
                    else
                    {
                        sb.AppendLine(HtmlHelper.NewLine);
                        sb.Append(GetString(Labels.Panel_Strongest_Joint_is_Better));
                    }
                }
            }
        }

        /// <summary>
        /// Emits a header section holding one empty row, used only by the multi-profile joint
        /// table.
        /// </summary>
        private void WriteBoldHeader1Column(StringBuilder stringBuilder)
        {
            stringBuilder.AppendLine(HtmlHelper.BeginTableHeader());
            stringBuilder.AppendLine(HtmlHelper.BeginTableRow());
            stringBuilder.AppendLine(HtmlHelper.EndTableRow());
            stringBuilder.AppendLine(HtmlHelper.EndTableHeader());
        }

        /// <summary>
        /// The converter's result is used as a resource key. If it does not return a string, the
        /// cast yields null and that null is passed to GetString.
        /// </summary>
        /// <summary>
        /// The content with the arrow of the deflection's direction sign after it (or before it).
        /// </summary>
        protected static string GetContentWithDeflectionArrow(object content, double direction, bool arrowAfter)
        {
            // Both parts are joined by string concatenation, so a null content becomes an empty
            // string. For example, arrowAfter true gives "content arrow", and false gives "arrow
            // content".
            return arrowAfter ? content + " " + GetDeflectionArrow(direction) : GetDeflectionArrow(direction) + " " + content;
        }

        protected string GetImposedLoadName(CountryCode countryCode)
        {
            // The country code is mapped to a resource key with the builder's Culture, asking for
            // a string target and no converter parameter.
            return GetString(Converters.ImposedLoadResourceKeyConverter.Instance.Convert(countryCode, typeof(string), null, Culture) as string);
        }

        /// <summary>
        /// Name is looked up through GetString as a resource key while Vallue is written unchanged,
        /// giving one two-cell row in the caller's builder.
        /// </summary>
        public void AddTableRow(string Name, string Vallue, ref StringBuilder sb)
        {
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat(HtmlHelper.GenerateTableData(), GetString(Name));
            sb.AppendFormat(HtmlHelper.GenerateTableData(), Vallue);
            sb.AppendLine(HtmlHelper.EndTableRow());
        }

        /// <summary>
        /// The span data picture's texts: a caption, the loads drawn upward only, snow drifts and
        /// placement left out, the profile name and the material line.
        /// </summary>
        protected static SpanDataViewModel CreateEaveDataViewModel() => new SpanDataViewModel();

        /// <summary>
        /// These setters change the instance passed in and return nothing, so a view model from
        /// CreateEaveDataViewModel is filled by calling them on it one after another.
        /// </summary>
        protected static void FillSameSpanDataSimpleViewModel(SpanDataViewModel viewModel, string caption) => viewModel.CommonData.Caption = caption;

        protected static void FillUpOnly(SpanDataViewModel viewModel) => viewModel.UpOnly = true;

        protected static void HideSnowDrifts(SpanDataViewModel viewModel) => viewModel.SnowDriftsHidden = true;

        protected static void HidePlacement(SpanDataViewModel viewModel) => viewModel.PlacementHidden = true;

        /// <summary>
        /// The name is stored as ProfileA in CommonData, the same object that holds the caption.
        /// </summary>
        protected static void FillProfileNameInSvg(SpanDataViewModel viewModel, string profileName) => viewModel.CommonData.ProfileA = profileName;

        protected static void FillMaterialText(SpanDataViewModel viewModel, string material) => viewModel.Material = material;

        /// <summary>
        /// Renders the scene, fitted into the given size on a drawing canvas, to a PNG under the
        /// file name in OutputDir.
        /// </summary>
        public void GenerateImage(Pelvilor.Common.Scene.Scene2D scene, string fileName, double width, double height, bool border)
        {
            // The canvas is sized and laid out with Measure and Arrange at the requested size
            // before the scene is assigned, so the scene is drawn into a canvas that already has
            // its final bounds.
            var canvas = new Pelvilor.Common.Scene.DrawingCanvas { Width = width, Height = height, RenderType = Pelvilor.Common.Scene.RenderType.Report };
            canvas.Measure(new System.Windows.Size(width, height));
            canvas.Arrange(new System.Windows.Rect(0, 0, width, height));
            canvas.Scene2D = scene;
            // Width and height are cast to int, which drops any fraction, so 300.7 by 200.2
            // renders as 300 by 200 pixels; the border argument is not passed on.
            GenerateImage(canvas, (int)width, (int)height, fileName);
        }
    }
}
