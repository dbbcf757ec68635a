/*
 * Holds the six reaction components at a node, Rx, Ry, Rz, Mx, My and Mz, along with node and
 * member identifiers, and marks every property for DataContract serialization. Add accumulates
 * another reaction into this one in place, and ShallowCopy gives an independent copy to accumulate
 * into.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Pelvilor.CalcController.Checks
{
    /// <summary>
    /// The debugger view divides the forces by 1000 and rounds them to three places; the moments
    /// are not shown.
    /// </summary>
    [DebuggerDisplay("Rx={System.Math.Round(Rx/1000, 3)}; Ry={System.Math.Round(Ry/1000, 3)}; Rz={System.Math.Round(Rz/1000, 3)};")]
    [DataContract]
    public class Reaction3D
    {
        public Reaction3D(double rx, double ry, double rz, double mx = 0, double my = 0, double mz = 0)
        {
            this.Rx = rx;
            this.Ry = ry;
            this.Rz = rz;
            this.Mx = mx;
            this.My = my;
            this.Mz = mz;
        }

        public Reaction3D()
        {
        }

        [DataMember] public int NodeId { get; set; }

        [DataMember] public string NodeName { get; set; }

        [DataMember] public double Rx { get; set; }
        [DataMember] public double Ry { get; set; }
        [DataMember] public double Rz { get; set; }

        [DataMember] public double Mx { get; set; }
        [DataMember] public double My { get; set; }
        [DataMember] public double Mz { get; set; }
        [DataMember] public int MemberId { get; set; }

        public Reaction3D ShallowCopy()
        {
            return MemberwiseClone() as Reaction3D;
        }

        /// <summary>
        /// Adds only the six force and moment components; NodeId, NodeName and MemberId keep this
        /// instance's values.
        /// </summary>
        internal void Add(Reaction3D rMaster)
        {
            this.Rx += rMaster.Rx;
            this.Ry += rMaster.Ry;
            this.Rz += rMaster.Rz;
            this.Mx += rMaster.Mx;
            this.My += rMaster.My;
            this.Mz += rMaster.Mz;
        }
    }
}
