using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using CI.SceneDrw2D;
using GALVENO.Results.Presenter;

namespace SyneLin.ResultsConnectionPresenter
{
    /// <summary>
    /// The colour scale of a connection's 2D results: Steps bands from blue (the scale's minimum) over
    /// green and yellow to red (its maximum), and its legend over the range the results were last
    /// drawn with (ResultsSettingsGlobal.ColorScaleMin, ColorScaleMax).
    /// </summary>
    public static class SpectrumPresenter
    {
        public const int Steps = 10;

        private const double BandWidth = 0.01;

        private const double BandHeight = 0.005;

        /// <summary>
        /// The colour of the band the value falls in (the middle band where the range is empty).
        /// </summary>
        public static Color GetColor(double value, double min, double max)
        {
            int band = max > min ? (int)Math.Min(Steps - 1, Math.Max(0, Math.Floor((value - min) / (max - min) * Steps))) : Steps / 2;
            double hue = 240.0 * (1.0 - (band / (double)(Steps - 1)));
            double x = 1.0 - Math.Abs(((hue / 60.0) % 2) - 1.0);
            (double r, double g, double b) = hue < 60 ? (1.0, x, 0.0) : hue < 120 ? (x, 1.0, 0.0) : hue < 180 ? (0.0, 1.0, x) : hue < 240 ? (0.0, x, 1.0) : (x, 0.0, 1.0);
            return Color.FromRgb((byte)(255 * r), (byte)(255 * g), (byte)(255 * b));
        }

        /// <summary>
        /// The legend: a column of the scale's bands, the lowest at the bottom, each labelled with its
        /// lower bound and the top with the maximum, under the title (the result's name where none is
        /// given).
        /// </summary>
        public static Scene2D CreateColorSpectrum(IResultsData resultsData, string title)
        {
            var scene = new Scene2D();
            var settings = resultsData?.ResultsSettings;
            double min = settings?.ResultsSettingsGlobal?.ColorScaleMin ?? 0.0;
            double max = settings?.ResultsSettingsGlobal?.ColorScaleMax ?? 0.0;
            var black = new Scene2D.Brush(Colors.Black);
            for (int i = 0; i <= Steps; i++)
            {
                double y = i * BandHeight;
                double bound = min + ((max - min) * i / Steps);
                if (i < Steps)
                {
                    var band = new[] { new Point(0, y), new Point(BandWidth, y), new Point(BandWidth, y + BandHeight), new Point(0, y + BandHeight) };
                    scene.AddPolygon(band, new Scene2D.Brush(GetColor(bound, min, max)), new Scene2D.Pen(Colors.Black, 1));
                }

                scene.AddText(bound.ToString("G4", CultureInfo.CurrentCulture), BandHeight * 0.6, new Point(BandWidth * 1.2, y), 0.0, Scene2D.TextAlign.Start, black);
            }

            scene.AddText(title ?? settings?.ActResultsProp?.Name ?? string.Empty, BandHeight * 0.8, new Point(0, (Steps + 1) * BandHeight), 0.0, Scene2D.TextAlign.Start, black);
            return scene;
        }
    }
}
