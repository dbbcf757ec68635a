namespace ConModeler.Controller
{
    /// <summary>
    /// How a member's loads of an imported connection map onto this connection's member.
    /// Only the connection editor's interface names it in the build.
    /// </summary>
    public class BeamLoadsImportMappingData
    {
    }
}
