using Pelvilor.Common;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    /// <summary>
    /// Help topics of the wind screen.
    /// </summary>
    public static class Strings
    {
        public const string HelpWindMain = HelpTopics.WindTopic;
    }
}
