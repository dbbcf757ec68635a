/*
 * Builds a 2D drawing of a snow drift for one load combination as soon as the object is
 * constructed. It picks the matching SnowLoadResults from the view model and derives one vertical
 * scale factor from the loads and Lc. With that factor it adds a filled drift polygon, a length
 * dimension, labels for s2, s1 and Lc, and a beam rectangle. Horizontal positions come from Lc and
 * vertical ones from the loads divided by the factor.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using Pelvilor.Common;
using Pelvilor.Common.Scene;
using static Pelvilor.ClimaLoads.ViewModels.Snow.SnowViewModel;

namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    public class SnowDriftsScene2D: BaseSnowSource
    {
        /// <summary>
        /// The scene is built once from these values, because the private
        /// UpdateScene2DVisualization is called only from the constructor.
        /// </summary>
        private readonly SnowViewModel _dataModel;
        private readonly SnowCombinationType _snowCombinationType;

        #region Constructors

        /// <summary>
        /// Both fields must be assigned before UpdateScene2DVisualization runs, since it reads the
        /// view model and switches on the combination type through the property.
        /// </summary>
        public SnowDriftsScene2D(SnowViewModel dataModel, SnowCombinationType snowCombinationType)
        {
            _dataModel = dataModel;
            _snowCombinationType = snowCombinationType;
            UpdateScene2DVisualization();
        }

        #endregion Constructors

        #region Properties

        public SnowCombinationType snowCombinationType => _snowCombinationType;
        #endregion Properties

        #region Class implementation

        /// <summary>
        /// Let h2 = s2/factorY and h1 = s1/factorY. The polygon runs along h2 from x = 0 to 1.3·Lc,
        /// drops by h1 at the right end, returns to x = Lc, then slopes back to the origin.
        /// </summary>
        private void UpdateScene2DVisualization()
        {
            DataModel.Snow.SnowLoadResults snowLoadResults = null;

            // A combination type that matches no case leaves the results null, so nothing is
            // drawn.
            switch (snowCombinationType)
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

            // This also exits when the selected results property is itself null, leaving the scene
            // empty.
            if (snowLoadResults is null)
            {
                return;
            }

            double x = 0;
            double y = 0;

            // This scales the loads so the s2 height always becomes Lc/8 in drawing units.
            // Example: s2 = 2 and Lc = 4 give factorY = 4, so s2/factorY = 0.5 = 4/8, and s1 = 1
            // maps to 0.25. With s2 below 0.0001, s1 sets the scale instead.
            double factorY = (snowLoadResults.Drifts_s2 < 0.0001 ? snowLoadResults.Drifts_s1 : snowLoadResults.Drifts_s2) / snowLoadResults.Drifts_Lc * 8;

            // With s2 = 2, s1 = 1 and Lc = 4 (factorY = 4) the vertices are (0, 0.5), (5.2, 0.5),
            // (5.2, 0.25), (4, 0.25) and (0, 0), so the top edge reaches 30 % past Lc.
            List < (double X, double Y) > PolyPoints = new List<(double X, double Y)>
            {
                ( (x  + 0),  (y + snowLoadResults.Drifts_s2 / factorY) ),
                ( (x + snowLoadResults.Drifts_Lc * 1.3), (y + snowLoadResults.Drifts_s2 / factorY) ),
                ( (x + snowLoadResults.Drifts_Lc * 1.3), (y + snowLoadResults.Drifts_s2 / factorY - snowLoadResults.Drifts_s1 / factorY) ),
                ( (x + snowLoadResults.Drifts_Lc), (y + snowLoadResults.Drifts_s2 / factorY - snowLoadResults.Drifts_s1 / factorY) ),
                ( (x + 0), (y + 0) )
            };

            DrawFilledPolygon(PolyPoints, BlueBrush, 0.02);

            // The dimension spans x = 0 to Lc at a fixed y of -1 and shows Lc as its value,
            // independent of the load scale.
            Dimension2D dimension =
                CreateDimension(
                    new Point { X = 0, Y = -1 },
                    new Point { X = snowLoadResults.Drifts_Lc, Y = -1 },
                    25,
                    DimTextPosition.Middle,
                    snowLoadResults.Drifts_Lc, null
                    );

            System.Windows.Data.Binding textBinding = null;

            var fontSize = 11;
            // Both loads go through the surface-load converter, while Lc below uses
            // UnitConverters.GLConverter instead.
            string s_2Formatted = ToString(snowLoadResults.Drifts_s2, UnitConverters.SurfaceLoadConverter);

            string s_1Formatted = ToString(snowLoadResults.Drifts_s1, UnitConverters.SurfaceLoadConverter);

            // The s2 label sits at the origin and the s1 label at the inner corner (Lc, h2 - h1),
            // both aligned bottom-right.
            ISceneItem s_2Text =
                AddText(s_2Formatted, new Point { X = x + 0, Y = 0 }, fontSize, System.Windows.Media.Brushes.Black, System.Windows.Media.Brushes.Transparent, textBinding, Alignment.BottomRight);

            ISceneItem s_1Text =
                AddText(s_1Formatted, new Point { X = x + snowLoadResults.Drifts_Lc, Y = snowLoadResults.Drifts_s2 / factorY - snowLoadResults.Drifts_s1 / factorY }, fontSize, System.Windows.Media.Brushes.Black, System.Windows.Media.Brushes.Transparent, textBinding, Alignment.BottomRight);


            // The Lc label shows the drift length with its unit.
            string strDrifts_Lc = ToString(snowLoadResults.Drifts_Lc, UnitConverters.GLConverter, null, true);

            // The label is anchored at the outer lower corner (1.3·Lc, h2 - h1) with bottom-left
            // alignment, and its text carries a tspan element around the c.
            ISceneItem driftsLengthText = AddText($"L<tspan alignment-baseline=\"central\">c</tspan> = {strDrifts_Lc}",
                                  new Point { X = x + snowLoadResults.Drifts_Lc * 1.3, Y = snowLoadResults.Drifts_s2 / factorY - snowLoadResults.Drifts_s1 / factorY }, fontSize, System.Windows.Media.Brushes.Black, System.Windows.Media.Brushes.Transparent, textBinding, Alignment.BottomLeft);



            // Every rectangle argument scales with h2 or Lc. In the example above they come to
            // 0.65, about 0.033 and 5.2, so the beam keeps its proportion to the drift.
            DrawMainRect(0.0, snowLoadResults.Drifts_s2 / factorY * 1.3, snowLoadResults.Drifts_s2 / factorY / 15, snowLoadResults.Drifts_Lc * 1.3, BlueBrushBeam, 0.016);

        }

        #endregion Class implementation
    }
}
