using System;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A library command's choice of a bolt assembly of the project, by its id.
    /// </summary>
    [Serializable]
    [DataContract]
    public class BoltAssemblyOpCmdProp
    {
        [DataMember]
        public int Id { get; set; }
    }
}
