namespace App
{
    /// <summary>
    /// Shared name constants; as const fields, their values are compiled into every use site.
    /// </summary>
    internal static class AppFileNames
    {
        public const string ProfileFolderName = "Pelvilor";
        public const string KeyConfigFileName = "keyconfig.INI";
        public const string AuthenticationFileName = "Authentication.xml";
    }
}
