namespace PrideZa.Diagnostics.Internal
{
    /// <summary>
    /// Tells the diagnostics who the current user is (name, lasting id, environment type), which the
    /// program implements.
    /// </summary>
    public interface IIdeaCurrentUserInformationGetter
    {
    }
}
