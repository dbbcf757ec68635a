namespace ConModeler.ConnectionPlugIn.DataContract
{
    /// <summary>
    /// A connection model entity's properties as the editor gives them for a selected item.
    /// Only the connection editor's interface names it in the build; its members come with the
    /// editor item (ConnEditorItem, not in the build yet).
    /// </summary>
    public class CMEntityInfo
    {
    }
}
