namespace Pelvilor.Resources
{
    /// <summary>
    /// Names of the spans of a cantilever purlin in its results and reports.
    /// </summary>
    public static class Purlins
    {
        public static string VerticalDeflectionRafterCalcReport_EndSpan => "End span";

        public static string VerticalDeflectionRafterCalcReport_FirstInternalSpan => "First internal span";

        public static string VerticalDeflectionRafterCalcReport_SecondInternalSpan => "Second internal span";
    }
}
