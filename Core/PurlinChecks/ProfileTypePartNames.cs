using Pelvilor.DataModel.Profiles;

namespace PurlinChecks
{
    /// <summary>The names of a member's parts in a joint's paths: "member/part".</summary>
    internal static class ProfileTypePartNames
    {
        public static string GetProfileName(this ProfileType type) => type.ToString();

        public static string GetWebName(this ProfileType type) => "Web";

        public static string GetTopFlangeName(this ProfileType type) => "TopFlange";

        public static string GetBottomFlangeName(this ProfileType type) => "BottomFlange";
    }
}
