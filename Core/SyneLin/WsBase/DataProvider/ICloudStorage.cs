namespace SyneLin.WsBase.DataProvider
{
    /// <summary>
    /// A data provider whose project data of type T can be kept in the cloud.
    /// </summary>
    public interface ICloudStorage<T>
    {
    }
}
