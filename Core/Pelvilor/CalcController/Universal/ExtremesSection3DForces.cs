using System.Runtime.Serialization;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// The extreme section forces of one member over the combinations of a load situation: the
    /// largest magnitudes of Nx, My, Mz and Vz, with the Mz that goes with the largest My
    /// (NzMy1) and the My that goes with the largest Mz (NzMz1). VzPosiByM keeps the largest
    /// moment the caller passes with each combination; Vxz holds the value of the last one.
    /// </summary>
    [DataContract]
    public class ExtremesSection3DForces
    {
        [DataMember]
        public double Nx { get; set; }

        [DataMember]
        public double My { get; set; }

        [DataMember]
        public double NzMy1 { get; set; }

        [DataMember]
        public double Mz { get; set; }

        [DataMember]
        public double NzMz1 { get; set; }

        [DataMember]
        public double Vz { get; set; }

        [DataMember]
        public double VzPosiByM { get; set; }

        [DataMember]
        public double Vxz { get; set; }
    }
}
