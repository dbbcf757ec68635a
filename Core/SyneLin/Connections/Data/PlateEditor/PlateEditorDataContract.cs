using System;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data.PlateEditor
{
    /// <summary>
    /// The plate editor's whole state, read from and committed back to it.
    /// </summary>
    [Serializable]
    [DataContract]
    public class PlateEditorDataContract
    {
    }
}
