namespace ConModeler.ConnectionPlugIn.DataContract
{
    /// <summary>
    /// How two members of a connection stand to each other.
    /// Only the connection editor's interface names it in the build; its members come with the
    /// editor item (ConnEditorItem, not in the build yet).
    /// </summary>
    public class RelationsBetweenBeams
    {
    }
}
