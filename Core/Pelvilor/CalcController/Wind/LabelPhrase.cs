namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Dimension captions of the arched roof drawing; %value% is replaced by the dimension.
    /// </summary>
    internal static class LabelPhrase
    {
        internal const string Format001 = "d = %value% mm";
        internal const string Format002 = "f = %value% mm";
        internal const string Format003 = "%value% mm";
        internal const string Format006 = "%value%";
        internal const string HC001 = "h = %value% mm";
    }
}
