namespace ConModeler.Controller
{
    /// <summary>
    /// The answer of copying a connection's loads to another connection.
    /// Only the connection editor's interface names it in the build.
    /// </summary>
    public class CopyLoadsResponse
    {
    }
}
