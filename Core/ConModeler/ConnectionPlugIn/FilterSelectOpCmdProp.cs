using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The parts a library command's selection offers: one record a part, with the id the selection
    /// stores, the name shown and the kind of part.
    /// </summary>
    [Serializable]
    [DataContract]
    public class FilterSelectOpCmdProp
    {
        /// <summary>A new, empty filter (each call its own list, as the callers fill it).</summary>
        public static FilterSelectOpCmdProp Default => new FilterSelectOpCmdProp();

        [DataMember]
        public List<Rec> List { get; set; } = new List<Rec>();

        [Serializable]
        [DataContract]
        public class Rec
        {
            [DataMember]
            public int Id { get; set; }

            [DataMember]
            public string Name { get; set; }

            [DataMember]
            public EntityType EntityType { get; set; }

            /// <summary>The plate's index among its member's plates, for a plate of a member.</summary>
            [DataMember]
            public int BeamPlateIndex { get; set; }
        }
    }
}
