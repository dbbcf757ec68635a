using System;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data.PlateEditor
{
    /// <summary>
    /// The plate outline and openings the plate editor edits.
    /// </summary>
    [Serializable]
    [DataContract]
    public class PlateEditorEditableData
    {
    }
}
