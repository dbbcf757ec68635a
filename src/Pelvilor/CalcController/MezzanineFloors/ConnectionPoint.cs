using Pelvilor.DataModel.Profiles;
using System.Diagnostics;

namespace Pelvilor.CalcController.MezzanineFloors
{
    /// <summary>
    /// DTO of nodal point. It is describe one line with nodes, beamA,  beambB are nodes.
    /// </summary>
    [DebuggerDisplay("{BeamA}, {BeamB}")]
    public class ConnectionPoint
    {
        private BeamWrapper beamA;

        private BeamWrapper beamB;

        public ConnectionPoint(BeamWrapper beam)
        {
            SetBeams(beam);
        }
        /// <summary>
        /// Two beams without Marking both go to BeamB, leaving BeamA null and BeamAIndex -1.
        /// </summary>
        public ConnectionPoint(BeamWrapper beam1, BeamWrapper beam2)
        {
            SetBeams(beam1);
            SetBeams(beam2);
        }

        /// <summary>
        /// Node connection of the first beam
        /// </summary>
        public BeamWrapper BeamA
        {
            get => this.beamA;
            set => this.beamA = value;
        }

        /// <summary>
        /// Beam index of BeamA
        /// </summary>
        public int BeamAIndex => this.BeamA != null ? this.BeamA.BeamIndex : -1;

        /// <summary>
        /// Node connection of the second beam
        /// </summary>
        public BeamWrapper BeamB
        {
            get => this.beamB;
            set => this.beamB = value;
        }

        /// <summary>
        /// Beam index of BeamB
        /// </summary>
        public int BeamBIndex => this.BeamB != null ? this.BeamB.BeamIndex : -1;

        /// <summary>
        /// Slot choice depends on the Marking parameter, not on argument order: a beam with Marking
        /// goes to BeamA, any other to BeamB. Two beams of the same kind land in one slot, and the
        /// later one replaces the earlier.
        /// </summary>
        private void SetBeams(BeamWrapper beam)
        {
            if (beam.Name == Constants.TOP_FLANGE)
            {
                this.BeamA = beam;
            }
            else
            {
                this.BeamB = beam;
            }
        }
    }
}
