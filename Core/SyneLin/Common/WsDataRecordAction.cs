namespace SyneLin.Common
{
    /// <summary>
    /// What a recorded change does to its collection.
    /// </summary>
    public enum WsDataRecordAction
    {
        eAdd,
        eDelete,
        eEdit,
        Add = eAdd,
        Modified = eEdit
    }
}
