using System;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A library command's choice of one part of the connection (a member, a plate, a work plane, a
    /// concrete block), by the id the part's filter lists it under.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SelectOpCmdProp : ISelectOpCmdProp
    {
        [DataMember]
        public int ActualId { get; set; }
    }
}
