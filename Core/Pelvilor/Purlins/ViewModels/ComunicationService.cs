using System.ComponentModel;

namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// Carries changes of shared purlin data (such as the overlap elongation) to the open
    /// same-span screens.
    /// </summary>
    public static class ComunicationService
    {
        public static event PropertyChangedEventHandler PropertyChanged;
    }
}
