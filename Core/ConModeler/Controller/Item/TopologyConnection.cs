namespace ConModeler.Controller.Item
{
    /// <summary>
    /// A connection's topology recipe (its members and how they meet), whose topology code the
    /// editor gives. Only the connection editor's interface names it in the build.
    /// </summary>
    public class TopologyConnection
    {
    }
}
