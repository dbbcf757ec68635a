using System;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data.PlateEditor
{
    /// <summary>
    /// A bolt of the plate as the plate editor received it.
    /// </summary>
    [Serializable]
    [DataContract]
    public class BoltAnchoringData
    {
    }
}
