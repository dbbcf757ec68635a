/*
 * Builds the 2D drift scene for the perpendicular case of one snow combination. It follows the
 * same path as SnowDriftsScene2D: the constructor stores its inputs and calls Redraw, which
 * fetches the combination's drift results and adds the outline, length dimension, load labels and
 * hatched beam. It also adds a pinned support hinge, and when s2 is zero it takes the drawing
 * scale from s1 instead.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Pelvilor.Common;
using Pelvilor.Common.Localization;
using Pelvilor.Common.Scene;
using static Pelvilor.Common.Localization.Localization;
using Pelvilor.ClimaLoads.ViewModels.Roof;

namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    /// <summary>
    /// Scene showing perpendicular orientation snow drifting 
    /// </summary>
    public class SnowDriftsScene2DPerpendicular : BaseSnowSource
    {
        /// <summary>
        /// Creates new instance 
        /// </summary>
        /// <param name="dataModel">Data model</param>
        public SnowDriftsScene2DPerpendicular(SnowViewModel dataModel, SnowViewModel.SnowCombinationType snowCombinationType)
        {
            // Both values must be set before Redraw runs, since Redraw reads them to select the
            // results.
            this.dataModel = dataModel;
            this.SnowCombinationType = snowCombinationType;
            Redraw();
        }

        /// <summary>
        /// Get-only; it is fixed at construction.
        /// </summary>
        public SnowViewModel.SnowCombinationType SnowCombinationType { get; }

        private SnowViewModel dataModel;

        private void Redraw()
        {

            Pelvilor.DataModel.Snow.SnowLoadResults snowLoadResults = null;
            // Any other combination type leaves the results null, and nothing is drawn.
            switch (this.SnowCombinationType)
            {
                case SnowViewModel.SnowCombinationType.Permanent:
                    snowLoadResults = dataModel.CalcController().GetPermanentCombinationDrift();
                    break;
                case SnowViewModel.SnowCombinationType.Accidental_1:
                    snowLoadResults = dataModel.CalcController().GetAccidentalCombinationDrift1();
                    break;
                case SnowViewModel.SnowCombinationType.Accidental_2:
                    snowLoadResults = dataModel.CalcController().GetAccidentalCombinationDrift2();
                    break;
            }

            if (snowLoadResults == null)
                return;

            double mainColumnXLocation = 0;
            double mainColumnYlocation = 0;
            double scale = 0;
            // Below 0.0001, s2 counts as zero and s1 sets the scale, so the height stays finite.
            // For s1 = 3 and Lc = 6, scale = 4, the top edge lies on y = 0, and the right-hand
            // drop is s1 / scale = 0.75, which equals Lc / 8.
            if (snowLoadResults.Drifts_s2 < 0.0001)//when s2 is 0
            {
                scale = snowLoadResults.Drifts_s1 / snowLoadResults.Drifts_Lc * 8;
            }
            else
            {
                // Here s2 / scale equals Lc / 8, and the drop s1 / scale equals s1·Lc / (8·s2).
                scale = snowLoadResults.Drifts_s2 / snowLoadResults.Drifts_Lc * 8;
            }

            //main column
            List<(double x, double y)> lines = new List<(double x, double y)>();
            // This outline matches SnowDriftsScene2D. When s2 is zero the top edge is at y = 0, so
            // the lower corners fall below the origin.
            lines.Add((mainColumnXLocation + 0, mainColumnYlocation + snowLoadResults.Drifts_s2 / scale));
            lines.Add((mainColumnXLocation + snowLoadResults.Drifts_Lc * 1.3, mainColumnYlocation + snowLoadResults.Drifts_s2 / scale));
            lines.Add((mainColumnXLocation + snowLoadResults.Drifts_Lc * 1.3, mainColumnYlocation + snowLoadResults.Drifts_s2 / scale - snowLoadResults.Drifts_s1 / scale));
            lines.Add((mainColumnXLocation + snowLoadResults.Drifts_Lc, mainColumnYlocation + snowLoadResults.Drifts_s2 / scale - snowLoadResults.Drifts_s1 / scale));
            lines.Add((mainColumnXLocation + 0, mainColumnYlocation + 0));
            AddPath(lines, BlueBrush, 0.02, true);

       

            // The dimension line is placed at y = -s1 / scale, which is s2 / scale below the lower
            // corners. It therefore moves with the drift depth rather than sitting on a fixed
            // line.
            AddDimension(new Point(0, -snowLoadResults.Drifts_s1 / scale), new Point(snowLoadResults.Drifts_Lc, 0 - snowLoadResults.Drifts_s1 / scale), 25,
                    DimTextPosition.TextTop,
                    Loc("clima.snow.drifts_L").Format(snowLoadResults.Drifts_Lc), null, false, false);


            // Load labels use values converted from main units, while their positions use the
            // scaled heights. The s1 label here is size 12.
            Binding snowBinding = null;
            //s2
            AddText(Loc("clima.snow.drifts_s2").Format(dataModel.CalcController().ConvertFromMainUnits(snowLoadResults.Drifts_s2, Common.UnitConverters.SurfaceLoadConverter)),
            new Point(mainColumnXLocation + 0, 0),
                12, Brushes.Black, Brushes.Transparent, null);
            //s1
            AddText(Loc("clima.snow.drifts_s1").Format(dataModel.CalcController().ConvertFromMainUnits(snowLoadResults.Drifts_s1, Common.UnitConverters.SurfaceLoadConverter)), new Point(mainColumnXLocation + snowLoadResults.Drifts_Lc, snowLoadResults.Drifts_s2 / scale - snowLoadResults.Drifts_s1 / scale),
                12, Brushes.Black, Brushes.Transparent, snowBinding);
            //h
            AddText("h1", new Point(mainColumnXLocation + snowLoadResults.Drifts_Lc * 1.3, snowLoadResults.Drifts_s2 / scale - snowLoadResults.Drifts_s1 / scale),
                12, Brushes.Black, Brushes.Transparent, snowBinding, Alignment.RightBottom);
            //snow
            AddHatchBeam(0, snowLoadResults.Drifts_s2 / scale * 1.3,
                         snowLoadResults.Drifts_s2 / scale / 15,
                         snowLoadResults.Drifts_Lc * 1.3,
                        BlueBrushBeam, 0.016);

            // The hinge offset is s2 / scale plus one tenth of that, which is 1.1·Lc/8 for nonzero
            // s2 and 0 when s2 is zero.
            var shiftHatch = (snowLoadResults.Drifts_s2 / scale) + (snowLoadResults.Drifts_s2 / scale / 10);
            var beamDepth = 0.4;
            // The hinge receives 0 and Lc as its x arguments, the fixed 0.4 depth, the offset
            // above, the Pinned type and one sixth of MainColumnStrokeThickness.
            AddSupportHinge(0, snowLoadResults.Drifts_Lc, beamDepth, shiftHatch, SupportType.Pinned, MainColumnStrokeThickness / 6);
        }
    }
}
