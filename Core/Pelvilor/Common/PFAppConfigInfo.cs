namespace Pelvilor.Common
{
    /// <summary>
    /// The program's folder name under the user's local application data.
    /// </summary>
    public static class PFAppConfigInfo
    {
        public const string AppName = "Pelvilor";
    }
}
