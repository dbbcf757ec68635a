namespace Pelvilor.Common.Report
{
    /// <summary>
    /// Keys under which a wind report's drawings are handed in, and the number format of its
    /// coefficients.
    /// </summary>
    public abstract partial class ReportBuilderBase
    {
        protected const string ReportCanvasKeyRoofCpeSide = "RoofCpeSide";
        protected const string ReportCanvasKeyRoofCpiSide = "RoofCpiSide";
        protected const string ReportCanvasKeyRoofW10 = "RoofW10";
        protected const string ReportCanvasKeyRoofW10Side = "RoofW10Side";
        protected const string ReportCanvasKeyWindCpe = "WindCpe";
        protected const string ReportCanvasKeyWindCpeSide = "WindCpeSide";
        protected const string ReportCanvasKeyWindCpi = "WindCpi";
        protected const string ReportCanvasKeyWindCpiSide = "WindCpiSide";
        protected const string ReportCanvasKeyWindW10 = "WindW10";
        protected const string ReportCanvasKeyWindW10Side = "WindW10Side";
        protected const string ReportCanvasKeyGutterOverhangRoofCpe = "GutterOverhangRoofCpe";
        protected const string ReportCanvasKeyGutterOverhangWall = "GutterOverhangWall";
        protected const string ReportCanvasKeyAtic = "Atic";
        protected const string ReportCanvasKeyAticSide = "AticSide";

        /// <summary>
        /// A coefficient as the report tables show it: three decimals in the report's culture.
        /// </summary>
        protected string ScaleFormat(double value)
        {
            return value.ToString("F3", Culture);
        }
    }
}
