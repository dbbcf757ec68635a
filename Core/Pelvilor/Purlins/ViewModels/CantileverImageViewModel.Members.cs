namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// Members of the cantilever picture's view model that the load-bar layout reads.
    /// </summary>
    public partial class CantileverImageViewModel
    {
        /// <summary>The calculation model the picture is drawn for: the cantilever screen's view model.</summary>
        public CantileverViewModel CalcModel => Model;
    }
}
