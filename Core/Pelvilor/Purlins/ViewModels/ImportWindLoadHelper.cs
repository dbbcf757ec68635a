using Pelvilor.DataModel.Purlins;

namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>Wind loads taken over from the wind module into a same-span purlin.</summary>
    public static class ImportWindLoadHelper
    {
        /// <summary>The purlin holds wind zones worked out from the wind module.</summary>
        public static bool HasWindPressures(SameSpanData data) => data.WorkingDataZones?.Count > 0;
    }
}
