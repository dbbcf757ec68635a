using System.Runtime.Serialization;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.DataModel.MezzanineFloors
{
    /// <summary>
    /// The user load at one girder joint: its own Value and Value2 (with their load cases) and the
    /// forces of the floor beams on the left and on the right of the joint.
    /// </summary>
    [DataContract]
    public class JointForce : LoadForce
    {
        [DataMember]
        public LoadForce Left { get; set; }

        [DataMember]
        public LoadForce Right { get; set; }
    }
}
