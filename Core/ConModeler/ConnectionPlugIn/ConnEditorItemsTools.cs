namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Tools of the connection editor's items.
    /// </summary>
    public static class ConnEditorItemsTools
    {
        /// <summary>
        /// Whether the licence grants the advanced analyses (stiffness, total and maximum capacity,
        /// horizontal tying). Stand-in: no licence in the build grants that module, so it answers no.
        /// </summary>
        public static bool IsAdvancedModuleAvailable()
        {
            return false;
        }
    }
}
