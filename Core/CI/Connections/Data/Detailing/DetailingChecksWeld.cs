using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using SyneLin.Connections.Model;

namespace CI.Connections.Data.Detailing
{
    /// <summary>
    /// The detailing rules a weld breaks; its limits are stated as legs when the settings give
    /// weld sizes by their leg.
    /// </summary>
    public class DetailingChecksWeld : DetailingChecks, IDetailingChecksWeld
    {
        public DetailingChecksWeld(IOpenWeld weld, WeldSizeIndicationMethod weldSizeIndicationMethod)
        {
            Weld = weld;
            UseFilletWeldLegSize = weldSizeIndicationMethod == WeldSizeIndicationMethod.LegSize;
        }

        public IOpenWeld Weld { get; }

        public bool UseFilletWeldLegSize { get; }
    }
}
