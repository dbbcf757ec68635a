using System;
using System.Runtime.Serialization;
using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A template applied to the connection (Ident type: cnAppliedTemplate).
    /// </summary>
    [Serializable]
    [WsDataRecordAttribute]
    [DataContract]
    public class AppliedTemplate
    {
        [DataMember]
        public int Id { get; set; }

        public static void Copy(AppliedTemplate from, AppliedTemplate to)
        {
            to.Id = from.Id;
        }
    }
}
