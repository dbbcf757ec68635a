namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// The prefixes of the names a check result gives a bolt or an anchor (with its id after them).
    /// </summary>
    public static class ConnectionBasicConstants
    {
        public const string BoltLabel = "B";

        public const string AnchorLabel = "A";
    }
}
