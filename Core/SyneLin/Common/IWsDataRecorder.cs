namespace SyneLin.Common
{
    /// <summary>
    /// A web service whose data is written through the workspace's data records (the connection
    /// editor). No caller in the build reads a member of it.
    /// </summary>
    public interface IWsDataRecorder
    {
    }
}
