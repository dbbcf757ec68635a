namespace Pelvilor.Purlins.Report
{
    /// <summary>
    /// The format a purlin report hands the unit converters and its own formatting for its result
    /// cells: "default" keeps the converter's own decimals.
    /// </summary>
    public static class TemplateCheckWITResult
    {
        public const string Instance = "default";
    }
}
