using System;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data.PlateEditor
{
    /// <summary>
    /// How the plate editor draws its picture.
    /// </summary>
    [Serializable]
    [DataContract]
    public class PlateEditorSetup
    {
    }
}
