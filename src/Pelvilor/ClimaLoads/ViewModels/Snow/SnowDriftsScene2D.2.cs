/*
 * Builds a 2D scene of a roof snow drift for one snow combination. The constructor stores the view
 * model and the combination type, then calls Redraw. Redraw fetches that combination's drift
 * results and, if there are any, adds a blue drift outline, a length dimension, load labels and a
 * hatched beam. Heights are scaled so the top of the outline sits at one eighth of the drift
 * length.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Pelvilor.Common;
using Pelvilor.Common.Scene;
using static Pelvilor.Common.Localization.Localization;
namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    /// <summary>
    /// Scene showing snow drifting at roof
    /// </summary>
    public class SnowDriftsScene2D : BaseSnowSource
    {
        /// <summary>
        /// Creates new instance 
        /// </summary>
        /// <param name="dataModel">Data model</param>
        /// <param name="snowCombinationType">type of combination</param>
        public SnowDriftsScene2D(SnowViewModel dataModel, SnowViewModel.SnowCombinationType snowCombinationType)
        {
            // Both values must be stored before Redraw, because Redraw reads them to choose and
            // fetch the results; the shapes are built here, at construction.
            this.dataModel = dataModel;
            this.snowCombinationType = snowCombinationType;
            Redraw();
        }
        /// <summary>
        /// Get-only, so it is fixed at construction; it picks which drift results Redraw requests.
        /// </summary>
        public SnowViewModel.SnowCombinationType snowCombinationType { get; }

        private SnowViewModel  dataModel;

        private void Redraw()
        {

            Pelvilor.DataModel.Snow.SnowLoadResults snowLoadResults=null;
            // A combination type not listed here leaves the results null, so the method returns
            // without adding any shapes.
            switch (snowCombinationType)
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
            // This is parsed as (s2 / Lc) * 8, so s2 / scale equals Lc / 8 whatever the load. For
            // s2 = 2 and Lc = 4, scale = 4 and the top edge lies at y = 0.5.
            double scale = snowLoadResults.Drifts_s2 / snowLoadResults.Drifts_Lc*8;

            //main column
            List<(double x, double y)> lines = new List<(double x, double y)>();
            // The outline runs along the top from x = 0 to 1.3·Lc, drops by s1 / scale at the
            // right, steps back to x = Lc and then slopes to the origin. With s1 = 1 in the
            // example above, the drop is 0.25, so the lower edge is at y = 0.25.
            lines.Add((mainColumnXLocation + 0, mainColumnYlocation + snowLoadResults.Drifts_s2 / scale));
            lines.Add((mainColumnXLocation + snowLoadResults.Drifts_Lc * 1.3, mainColumnYlocation + snowLoadResults.Drifts_s2 / scale));
            lines.Add((mainColumnXLocation + snowLoadResults.Drifts_Lc * 1.3, mainColumnYlocation + snowLoadResults.Drifts_s2 / scale - snowLoadResults.Drifts_s1 / scale));
            lines.Add((mainColumnXLocation + snowLoadResults.Drifts_Lc, mainColumnYlocation + snowLoadResults.Drifts_s2 / scale - snowLoadResults.Drifts_s1 / scale));
            lines.Add((mainColumnXLocation + 0, mainColumnYlocation + 0));
            AddPath(lines, BlueBrush, 0.02, true);

            // The dimension sits on the fixed line y = -1. Lc goes into its label without unit
            // conversion, unlike the load texts below.
            AddDimension(new Point(0,-1), new Point(snowLoadResults.Drifts_Lc, -1), 25,
                    DimTextPosition.TextTop,
                    Loc("clima.snow.drifts_L").Format(snowLoadResults.Drifts_Lc), null, false, false);

            // The s2 and s1 labels show loads converted from main units through the surface-load
            // converter, but they are placed at scaled heights: s2 at the origin, s1 and the h1
            // marker at the lower corners. The hatch beam values also come from s2 / scale, which
            // gives 1.3·Lc/8 and Lc/120.
            Binding snowBinding = null;
            //s2
            AddText(Loc("clima.snow.drifts_s2").Format(dataModel.CalcController().ConvertFromMainUnits(snowLoadResults.Drifts_s2, Common.UnitConverters.SurfaceLoadConverter)),
            new Point(mainColumnXLocation + 0, 0),
                12, Brushes.Black, Brushes.Transparent, null);
            //s1
            AddText(Loc("clima.snow.drifts_s1").Format(dataModel.CalcController().ConvertFromMainUnits(snowLoadResults.Drifts_s1, Common.UnitConverters.SurfaceLoadConverter)), new Point(mainColumnXLocation + snowLoadResults.Drifts_Lc, snowLoadResults.Drifts_s2 / scale - snowLoadResults.Drifts_s1 / scale),
                11, Brushes.Black, Brushes.Transparent, snowBinding);
            //h
            AddText("h1", new Point(mainColumnXLocation + snowLoadResults.Drifts_Lc * 1.3, snowLoadResults.Drifts_s2 / scale - snowLoadResults.Drifts_s1 / scale),
                12, Brushes.Black, Brushes.Transparent, snowBinding, Alignment.RightBottom);
            //snow
            AddHatchBeam(0, snowLoadResults.Drifts_s2 / scale * 1.3,
                         snowLoadResults.Drifts_s2 / scale / 15,
                         snowLoadResults.Drifts_Lc * 1.3,
                        BlueBrushBeam, 0.016);
        }
    }
}
