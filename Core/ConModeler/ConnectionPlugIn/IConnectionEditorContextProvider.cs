namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Gives the context of the connection being edited.
    /// </summary>
    public interface IConnectionEditorContextProvider
    {
        IConnectionEditorContext ActualContext { get; }
    }
}
