using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A load effect of the connection (Ident type: cnLoads): the ids of the internal forces it
    /// applies to the members.
    /// </summary>
    [Serializable]
    [WsDataRecordAttribute]
    [DataContract]
    public class LoadEffectData
    {
        /// <summary>
        /// What a load effect is analysed for.
        /// </summary>
        public enum ePurpose
        {
            Common,
            MaxCapacityCalculation,
            HorizontalTyingCalculation
        }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool IsActive { get; set; } = true;

        [DataMember]
        public ePurpose Purpose { get; set; }

        [DataMember]
        public List<int> InternalForces { get; set; } = new List<int>();

        /// <summary>
        /// The load case of the connection model to analyse: each of the load effect's internal
        /// forces (found by id among the given ones) on its member, at the member's begin
        /// (reference point 0) or end (1). A load effect of none of the given forces makes none.
        /// </summary>
        public ConnectionCalcCase ToCM(IConnectionModel model, IDictionary<int, InternalForcesData> forces)
        {
            var calcCase = new ConnectionCalcCase { Id = Id, Name = Name, Model = model };
            foreach (int id in InternalForces ?? new List<int>())
            {
                if (forces != null && forces.TryGetValue(id, out InternalForcesData f))
                {
                    calcCase.ForcesOnSegments.Add(new InternalForceOnSegmentData
                    {
                        BeamSegmentId = f.BeamId,
                        Position = f.IsBegin ? 0 : 1,
                        N = f.N,
                        Qy = f.Vy,
                        Qz = f.Vz,
                        Mx = f.Mx,
                        My = f.My,
                        Mz = f.Mz
                    });
                }
            }

            return calcCase.ForcesOnSegments.Count > 0 ? calcCase : null;
        }

        /// <summary>
        /// Copies onto an existing instance; the list of forces is a new one.
        /// </summary>
        public static void Copy(LoadEffectData from, LoadEffectData to)
        {
            to.Id = from.Id;
            to.Name = from.Name;
            to.IsActive = from.IsActive;
            to.Purpose = from.Purpose;
            to.InternalForces = from.InternalForces != null ? new List<int>(from.InternalForces) : null;
        }
    }
}
