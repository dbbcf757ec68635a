namespace SyneLin.Common
{
    /// <summary>
    /// A web service that gives its parameters (the connection editor). No caller in the build reads
    /// a member of it.
    /// </summary>
    public interface IParametersService
    {
    }
}
