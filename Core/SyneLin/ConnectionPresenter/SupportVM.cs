namespace SyneLin.ConnectionPresenter
{
    /// <summary>
    /// The supports of the connection's scene, picked as one item.
    /// </summary>
    public class SupportVM
    {
    }
}
