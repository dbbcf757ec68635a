namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// The typology of a connection: its members and how they meet, which design items are matched by.
    /// </summary>
    public class ConTypology
    {
        /// <summary>The bearing member (the column).</summary>
        public ConTypologyMember BearingMember { get; set; } = new ConTypologyMember();

        public ConTypologyMember ColumnData { get => BearingMember; set => BearingMember = value; }

        /// <summary>The members connected to the bearing one, in order.</summary>
        public System.Collections.Generic.List<ConTypologyMember> ConnectedMembers { get; set; } = new System.Collections.Generic.List<ConTypologyMember>();
    }
}
