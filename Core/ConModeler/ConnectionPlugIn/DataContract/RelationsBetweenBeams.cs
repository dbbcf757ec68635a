using CI.StructModel.Libraries.CrossSection;

namespace ConModeler.ConnectionPlugIn.DataContract
{
    /// <summary>
    /// How two members of a connection stand to each other: their cross-sections' kinds and the
    /// joint's shape ("Line", "Corner", "T", "T2", "Cross"; null when none fits).
    /// </summary>
    public class RelationsBetweenBeams
    {
        public CrossSectionType ConnectedMemberCSS { get; set; }

        public CrossSectionType MainMemberCSS { get; set; }

        public string Topology { get; set; }
    }
}
