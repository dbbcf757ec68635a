namespace SyneLin.Common
{
    /// <summary>
    /// How the records written to a plug-in item came: inserted, updated or deleted.
    /// </summary>
    public enum WsDataRecorder_WriteType
    {
        Insert = 0,
        Update = 1,
        Delete = 2
    }
}
