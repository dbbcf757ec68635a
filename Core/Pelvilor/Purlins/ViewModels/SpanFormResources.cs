namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// Texts of the same-span test workbook export:
    /// valued as their keys, as the program's other missing resource keys; the date and time
    /// formats are the culture's short date and long time.
    /// </summary>
    internal static class SpanFormResources
    {
        internal static string Input_SheetName => nameof(Input_SheetName);

        internal static string Output_SheetName => nameof(Output_SheetName);

        internal static string Test_date_format => "d";

        internal static string Test_time_format => "T";

        internal static string Test_VvRd_STAND => nameof(Test_VvRd_STAND);

        internal static string NOT_EVALUATED => nameof(NOT_EVALUATED);

        internal static string ERROR => nameof(ERROR);

        internal static string SFormulaFactors_Huge_Compression => nameof(SFormulaFactors_Huge_Compression);
    }
}
