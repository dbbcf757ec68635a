using CI.ApplicationSettings.PreDesign;

namespace ConModeler.ConnectionPlugIn.Service.PDesign
{
    /// <summary>
    /// The pre-design of connection items: the settings new items are sized with.
    /// </summary>
    public interface IPreDesignService
    {
        IPDSettings PreDesignSettings { get; }
    }
}
