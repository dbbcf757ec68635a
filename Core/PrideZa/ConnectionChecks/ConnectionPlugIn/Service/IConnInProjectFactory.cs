using ConModeler.Data;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service
{
    /// <summary>
    /// Makes a connection of a project, by its key in the project's data, opened for its checks.
    /// </summary>
    public interface IConnInProjectFactory
    {
        IConnectionInProject Create(ConDataContract dataContract, int connectionId);
    }
}
