using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;

namespace PrideZa.Public
{
    /// <summary>
    /// A connection project read from its content: opened once, then its connections taken by id.
    /// </summary>
    public interface IConnectionProject
    {
        void Open();

        IConnectionInProject GetConnection(int connectionId);
    }
}
