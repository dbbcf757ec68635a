using System.Runtime.Serialization;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// One row of a wall member's extreme forces for the ClimaLoad export sheet: the extreme
    /// axial force, shears and moments with the accompanying moments, the design load and the
    /// critical length about z.
    /// </summary>
    [DataContract]
    public class WallSectionForces
    {
        [DataMember] public double maxN { get; set; }
        [DataMember] public double maxVy { get; set; }
        [DataMember] public double maxMy { get; set; }
        [DataMember] public double odpMz { get; set; }
        [DataMember] public double odpMy { get; set; }
        [DataMember] public double maxMz { get; set; }
        [DataMember] public double Qdd { get; set; }
        [DataMember] public double Lcrz { get; set; }
    }
}
