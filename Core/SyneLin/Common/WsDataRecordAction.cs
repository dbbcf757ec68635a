namespace SyneLin.Common
{
    /// <summary>
    /// What a recorded change does to its collection. The other names are the same three actions as
    /// their writers name them; a replaced value is an edit of its key.
    /// </summary>
    public enum WsDataRecordAction
    {
        eAdd,
        eDelete,
        eEdit,
        Add = eAdd,
        Added = eAdd,
        Delete = eDelete,
        Modified = eEdit,
        Update = eEdit,
        Updated = eEdit,
        Replaced = eEdit
    }
}
