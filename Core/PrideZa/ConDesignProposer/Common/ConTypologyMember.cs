namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// A member of a connection's typology: its id in the connection (BeamId, MemberId), the id of
    /// the member it stands for (ConnectedBeamId, CrsMemberId) and the node (its place) it is at.
    /// </summary>
    public class ConTypologyMember
    {
        public int BeamId { get; set; }

        public int MemberId { get => BeamId; set => BeamId = value; }

        public int ConnectedBeamId { get; set; }

        public int CrsMemberId { get => ConnectedBeamId; set => ConnectedBeamId = value; }

        public int NodeId { get; set; }
    }
}
