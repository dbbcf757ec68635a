namespace ConDesignProposer.Common
{
    /// <summary>
    /// The category of connections a pre-design proposes from. Only the connection editor's
    /// interface names it in the build.
    /// </summary>
    public enum Category
    {
    }
}
