/*
 * Builds a 2D snow drift drawing for one load combination at construction time. It selects the
 * matching SnowLoadResults, derives one vertical scale factor, then adds a filled drift polygon
 * and a length dimension placed by the scaled s1 height. After that it adds labels for s2, s1 and
 * Lc, a beam rectangle and, last, load arrows. Horizontal positions come from Lc and vertical ones
 * from the loads divided by the factor, so the picture keeps its proportions whatever the load
 * magnitudes.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using Pelvilor.Common;
using Pelvilor.Common.Scene;
using static Pelvilor.ClimaLoads.ViewModels.Snow.SnowViewModel;

namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    public class SnowDriftsScene2DPerpendicular : BaseSnowSource
    {
        /// <summary>
        /// These are read once, because the private UpdateScene2DVisualization is called only from
        /// the constructor.
        /// </summary>
        private readonly SnowViewModel _dataModel;
        private readonly SnowCombinationType _snowCombinationType;

        #region Constructors

        /// <summary>
        /// Assignment must precede the drawing call, which reads the view model and switches on the
        /// combination type through the property.
        /// </summary>
        public SnowDriftsScene2DPerpendicular(SnowViewModel dataModel, SnowCombinationType snowCombinationType)
        {
            _dataModel = dataModel;
            _snowCombinationType = snowCombinationType;
            UpdateScene2DVisualization();
        }

        #endregion Constructors

        #region Properties

        public SnowCombinationType SnowCombinationType => _snowCombinationType;
        #endregion Properties

        #region Class implementation

        /// <summary>
        /// Let h2 = s2/factorY and h1 = s1/factorY. The polygon top runs along h2 to 1.3·Lc, drops
        /// by h1, returns to x = Lc and slopes to the origin.
        /// </summary>
        private void UpdateScene2DVisualization()
        {
            DataModel.Snow.SnowLoadResults snowLoadResults = null;

            // A combination type that matches no case leaves the results null, so the method
            // returns without drawing.
            switch (SnowCombinationType)
            {
                case SnowCombinationType.Permanent:
                    snowLoadResults = _dataModel.SnowLoadResults;
                    break;

                case SnowCombinationType.Accidental_1:
                    snowLoadResults = _dataModel.SnowLoadResultsAcc_1;
                    break;

                case SnowCombinationType.Accidental_2:
                    snowLoadResults = _dataModel.SnowLoadResultsAcc_2;
                    break;
            }

            if (snowLoadResults is null)
            {
                return;
            }

            double x = 0;
            double y = 0;

            double factorY = 0;

            // The 0.0001 threshold treats a near-zero s2 as zero. Then s1 = 1 and Lc = 4 give
            // factorY = 2, so s1 is drawn 0.5 = Lc/8 high and every h2 term becomes 0.
            if (snowLoadResults.Drifts_s2 < 0.0001)
            {
                /// ak je s2 == 0, tak sa bude zaujmať iba o výšku s1
                factorY = snowLoadResults.Drifts_s1 / snowLoadResults.Drifts_Lc * 8;
            }
            else
            {
                // Example: s2 = 2 and Lc = 4 give factorY = 4, so s2 maps to 0.5 = Lc/8 and s1 = 1
                // maps to 0.25.
                factorY = snowLoadResults.Drifts_s2 / snowLoadResults.Drifts_Lc * 8;
            }

            // In the zero-s2 example (h2 = 0, h1 = 0.5) the vertices are (0, 0), (5.2, 0), (5.2,
            // -0.5), (4, -0.5) and (0, 0), so the drift lies below y = 0.
            List<(double X, double Y)> PolyPoints = new List<(double X, double Y)>
            {
                ( (x  + 0),  (y + snowLoadResults.Drifts_s2 / factorY) ),
                ( (x + snowLoadResults.Drifts_Lc * 1.3), (y + snowLoadResults.Drifts_s2 / factorY) ),
                ( (x + snowLoadResults.Drifts_Lc * 1.3), (y + snowLoadResults.Drifts_s2 / factorY - snowLoadResults.Drifts_s1 / factorY) ),
                ( (x + snowLoadResults.Drifts_Lc), (y + snowLoadResults.Drifts_s2 / factorY - snowLoadResults.Drifts_s1 / factorY) ),
                ( (x + 0), (y + 0) )
            };

            DrawFilledPolygon(PolyPoints, BlueBrush, 0.02);

            // The dimension line sits at y = -h1 and so moves with the scaled s1 height. With h1 =
            // 0.25 it is drawn at y = -0.25 from x = 0 to Lc.
            Dimension2D dimension =
                CreateDimension(
                    new Point { X = 0, Y = -snowLoadResults.Drifts_s1 / factorY },
                    new Point { X = snowLoadResults.Drifts_Lc, Y = 0 - snowLoadResults.Drifts_s1 / factorY },
                    25,
                    DimTextPosition.Middle,
                    snowLoadResults.Drifts_Lc, null
                    );

            System.Windows.Data.Binding textBinding = null; 

            var fontSize = 11;
            string s_2Formatted = ToString(snowLoadResults.Drifts_s2, UnitConverters.SurfaceLoadConverter);

            string s_1Formatted = ToString(snowLoadResults.Drifts_s1, UnitConverters.SurfaceLoadConverter);

            // The s2 label is placed at the origin and the s1 label at the inner corner (Lc, h2 -
            // h1), both aligned bottom-right.
            ISceneItem s_2Text =
                AddText(s_2Formatted, new Point { X = x + 0, Y = 0 },
                        fontSize, System.Windows.Media.Brushes.Black,
                        System.Windows.Media.Brushes.Transparent, textBinding,
                        Alignment.BottomRight);

            ISceneItem s_1Text =
                AddText(s_1Formatted, new Point { X = x + snowLoadResults.Drifts_Lc, Y = snowLoadResults.Drifts_s2 / factorY - snowLoadResults.Drifts_s1 / factorY },
                    fontSize, System.Windows.Media.Brushes.Black,
                    System.Windows.Media.Brushes.Transparent, textBinding,
                    Alignment.BottomRight);


            string strDrifts_Lc = ToString(snowLoadResults.Drifts_Lc, UnitConverters.GLConverter, null, true);

            // The label is anchored at the outer lower corner (1.3·Lc, h2 - h1) with bottom-left
            // alignment, so it starts at the polygon's right edge.
            ISceneItem driftsLengthText = AddText($"L<tspan alignment-baseline=\"central\">c</tspan> = {strDrifts_Lc}",
                                  new Point { X = x + snowLoadResults.Drifts_Lc * 1.3, Y = snowLoadResults.Drifts_s2 / factorY - snowLoadResults.Drifts_s1 / factorY },
                                  fontSize, System.Windows.Media.Brushes.Black,
                                  System.Windows.Media.Brushes.Transparent, textBinding,
                                  Alignment.BottomLeft);



            // The arguments scale with h2 or Lc. For h2 = 0.5 and Lc = 4 they are 0.65, about
            // 0.033 and 5.2.
            DrawMainRect(0.0, snowLoadResults.Drifts_s2 / factorY * 1.3, snowLoadResults.Drifts_s2 / factorY / 15,
                    snowLoadResults.Drifts_Lc * 1.3, BlueBrushBeam, 0.016);

            // šípky
            var factorX = snowLoadResults.Drifts_s2 / factorY;
            // factorX equals the scaled s2 height h2, so xMin = h2/10. For h2 = 0.5 the second
            // AddArrows argument becomes 0.65 + 0.05 = 0.7, which is 0.05 beyond the 0.65 used for
            // the rectangle.
            var xMin = factorX / 10;
            var yMin = 0.4;   // manuálne zistený vhodný rozsah
            // The unscaled s2 load is passed to AddArrows twice, as roofLoad and as Drifts_s2,
            // along with the raw s1 and Lc, so only the position argument depends on factorY.
            var roofLoad = snowLoadResults.Drifts_s2;

            // The last argument makes the arrow stroke a sixth of MainColumnStrokeThickness.
            AddArrows(roofLoad, factorX * 1.3 + xMin, yMin, snowLoadResults.Drifts_Lc,
                      snowLoadResults.Drifts_s1, roofLoad,
                      snowLoadResults.Drifts_s2, MainColumnStrokeThickness / 6);
        }

        #endregion Class implementation
    }
}
