using System;
using System.Runtime.Serialization;
using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The internal forces at one end of a member of the connection (Ident type: cnIForces).
    /// </summary>
    [Serializable]
    [WsDataRecordAttribute]
    [DataContract]
    public class InternalForcesData
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int BeamId { get; set; }

        [DataMember]
        public bool IsBegin { get; set; }

        [DataMember]
        public double N { get; set; }

        [DataMember]
        public double Vy { get; set; }

        [DataMember]
        public double Vz { get; set; }

        [DataMember]
        public double Mx { get; set; }

        [DataMember]
        public double My { get; set; }

        [DataMember]
        public double Mz { get; set; }

        public static void Copy(InternalForcesData from, InternalForcesData to)
        {
            to.Id = from.Id;
            to.BeamId = from.BeamId;
            to.IsBegin = from.IsBegin;
            to.N = from.N;
            to.Vy = from.Vy;
            to.Vz = from.Vz;
            to.Mx = from.Mx;
            to.My = from.My;
            to.Mz = from.Mz;
        }
    }
}
