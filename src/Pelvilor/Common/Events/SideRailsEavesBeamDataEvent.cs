using Prism.Events;

namespace Pelvilor.Common.Events
{
    /// <summary>
    /// Message exchanged between tabs about side-rail and eaves-beam data; the reason says whether
    /// data is requested, saved, or the tab is closing.
    /// </summary>
    public class SideRailsEavesBeamDataEvent
    {
        public enum ReasonType
        {
            TabClosing,
            /// <summary>
            /// Request of data by tab
            /// </summary>
            SideRailsDataRequest,
            /// <summary>
            /// REquest of data by tab
            /// </summary>
            EavesBeamDataRequest,
            /// <summary>
            /// Saving of data by tab
            /// </summary>
            Saved,
            SaveModel,
            SaveOnline,
            OTHER_CHANGED,
            SETTING_CHANGED,
            CALCULATION_FAILED,
            CALCULATION_SUCCEEDED,
            BuildingModelinChanged,
            GetDataRequest,
            UpdateModel
        }

        /// <summary>
        /// Reason for event
        /// </summary>
        public ReasonType Reason { get; set; }
    }
}
