using System;
using System.Runtime.Serialization;
using SyneLin.Common;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A library command of the connection (Ident type: cnOpCommand): the command's type (CommandId) and
    /// its data as a library item.
    /// </summary>
    [Serializable]
    [WsDataRecordAttribute]
    [DataContract]
    public class OpCommandData
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public Guid CommandId { get; set; }

        [DataMember]
        public bool IsActive { get; set; } = true;

        [DataMember]
        public LibItemData Data { get; set; }

        /// <summary>True for an operation read in with the connection, false for one the user added.</summary>
        [DataMember]
        public bool Imported { get; set; }

        /// <summary>
        /// Copies every field onto an existing instance; Data is cloned, so the copy never shares
        /// the library item.
        /// </summary>
        public static void Copy(OpCommandData from, OpCommandData to)
        {
            to.Id = from.Id;
            to.Name = from.Name;
            to.CommandId = from.CommandId;
            to.IsActive = from.IsActive;
            to.Imported = from.Imported;
            to.Data = from.Data?.Clone();
        }
    }
}
