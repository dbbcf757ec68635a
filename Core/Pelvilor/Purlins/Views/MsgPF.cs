namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// Labels of the expert rows that OptionsView adds under the "solid_fitters" switch (no part holds
    /// their texts; each is its name in words).
    /// </summary>
    internal static class MsgPF
    {
        public const string OPTIONS_Y_LINE_BY_BOTTOM_FLANGE = "Y line by bottom flange";
        public const string OPTIONS_BETA_Y_RELATIVE = "Beta y relative";
        public const string OPTIONS_BETA_Y_RELATIVE_TT = "Beta y taken relative to the span";
        public const string OPTIONS_SECTION_DESC_FOR_MINUS_L1 = "Section for -L1";
        public const string OPTIONS_SPAN_LIMIT_LOAD_ARR = "Span limit load fractions";
        public const string OPTIONS_SPAN_LIMIT_LOAD_ARR_TT = "Load fractions of the span limits, five a row";
        public const string OPTIONS_SECTION_DESC_FOR_PLUS_M1 = "Section for +M1";
        public const string OPTIONS_MOMENTS_END_SUP_WITH_TWO_SPANS = "End support moments with two spans";
        public const string OPTIONS_MOMENTS_END_SUP_WITH_TWO_SPANS_TT = "End support moments taken from a two-span beam";
    }
}
