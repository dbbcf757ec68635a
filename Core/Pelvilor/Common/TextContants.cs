namespace Pelvilor.Common
{
    /// <summary>
    /// Culture names the program's start compares the UI language with.
    /// </summary>
    public static class TextContants
    {
        /// <summary>
        /// English, the UI language a system language without its own translation falls back to.
        /// </summary>
        public const string American = "en";

        public const string France = "fr";
    }
}
