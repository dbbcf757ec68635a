namespace Pelvilor.Common
{
    /// <summary>
    /// The form in which the program's help is opened, chosen at the start.
    /// </summary>
    public static class HelpProvider
    {
        public static HelpType HelpType { get; private set; }

        public static void ChangeHelpType(HelpType helpType)
        {
            HelpType = helpType;
        }
    }
}
