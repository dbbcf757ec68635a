using Pelvilor.DataModel.Purlins;

namespace Pelvilor.Common
{
    /// <summary>
    /// The user's own display settings for this run: the colour digits of the first and second
    /// negative-deflection lines, starting from the span data's default.
    /// </summary>
    public sealed class CustomUserSettingsData
    {
        private static readonly CustomUserSettingsData instance = new CustomUserSettingsData();

        public static CustomUserSettingsData GetInstance() => instance;

        public int DefaultNegativeDeflectionLine1 { get; set; } = SameSpanData.DefaultNegativeDeflectionColors;

        public int DefaultNegativeDeflectionLine2 { get; set; } = SameSpanData.DefaultNegativeDeflectionColors;
    }
}
