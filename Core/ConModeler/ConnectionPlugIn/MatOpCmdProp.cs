using System;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A library command's choice of a material of the project, by its id.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MatOpCmdProp
    {
        [DataMember]
        public int MatId { get; set; }
    }
}
