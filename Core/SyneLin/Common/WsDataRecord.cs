namespace SyneLin.Common
{
    /// <summary>
    /// One recorded change of a workspace data contract: the collection it edits (Type, a
    /// TypeIdent name), the key (Id), the new value and what was done.
    /// </summary>
    public class WsDataRecord
    {
        public WsDataRecordAction Action { get; set; }

        public string Type { get; set; }

        public int Id { get; set; }

        public object Value { get; set; }
    }
}
