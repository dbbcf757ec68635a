using System;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data.PlateEditor
{
    /// <summary>
    /// What the plate editor shows of a plate and does not edit.
    /// </summary>
    [Serializable]
    [DataContract]
    public class PlateEditorReadOnlyData
    {
    }
}
