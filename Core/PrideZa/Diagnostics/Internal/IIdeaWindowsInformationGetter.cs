namespace PrideZa.Diagnostics.Internal
{
    /// <summary>
    /// What the user's system says of the program: the UI language it is told to run in, if any.
    /// </summary>
    public interface IIdeaWindowsInformationGetter
    {
        /// <summary>
        /// The culture name the program's UI is to use whatever its settings say, or null.
        /// </summary>
        string GetAppLocaleOverride();
    }
}
