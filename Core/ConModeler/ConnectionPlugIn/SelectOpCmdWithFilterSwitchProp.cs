using System;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A library command's choice of a connection part: the kind of part and the id of the one
    /// chosen.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SelectOpCmdWithFilterSwitchProp : SelectOpCmdProp
    {
        [DataMember]
        public RequiredPartType PartType { get; set; }
    }
}
