using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.Common;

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
