namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>The kinds of project item a purlin screen edits.</summary>
    public enum ModelTypes
    {
        PurlinProject
    }
}
