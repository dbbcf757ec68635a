using SyneLin.Connections.Model;

namespace SyneLin.ResultsConnectionPresenter
{
    /// <summary>
    /// A weld's plastic weld elements in the results' scene, standing for the weld.
    /// </summary>
    public class PlasticWeldPlateVM
    {
        public IWeld Weld { get; set; }
    }
}
