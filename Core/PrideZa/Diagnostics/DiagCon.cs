namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The diagnostics' shared logger factory.
    /// </summary>
    public static class DiagCon
    {
        public static IdeaLogFactory LogFactory => IdeaLogFactory.Default;
    }
}
