using System;
using System.Runtime.Serialization;
using SyneLin.WsLib;

namespace ConModeler.Data
{
    /// <summary>
    /// The data a project of connections holds once for all its connections: its code setup (the
    /// setup's library item type and values).
    /// </summary>
    [Serializable]
    [DataContract]
    public class ConMainData
    {
        [DataMember]
        public WsLibData CodeSetup { get; set; } = new WsLibData();
    }
}
