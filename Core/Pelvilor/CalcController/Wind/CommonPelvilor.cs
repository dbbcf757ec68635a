namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Colours and separators of the wind drawings' legends.
    /// </summary>
    internal static class CommonPelvilor
    {
        internal const string DigitsSeqparatorDecimal = " ";

        internal static class Color
        {
            internal static class Wind
            {
                internal const string White = "#FFFFFFFF", BlackTransparent = "#33000000";
            }
        }

        internal static class Wind
        {
            internal const string XSlashY = " / ";
        }
    }
}
