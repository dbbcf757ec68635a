using System.Collections.Generic;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Universal;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// The loads the universal structural model puts on its load cases: main loads from the first
    /// load set, edge loads from the second (used where a load area picks it), and the loads that
    /// are the same on every area.
    /// </summary>
    public static class LoadAreaHelper
    {
        public static IDictionary<TypeOfLoadCase, double> GetMainLoads(UniversalData data) => GetLoads(data.Load);

        /// <summary>
        /// Without a second load set the edge areas carry the first one.
        /// </summary>
        public static IDictionary<TypeOfLoadCase, double> GetEdgeLoads(UniversalData data) => GetLoads(data.IsLoads2 ? data.Load2 : data.Load);

        /// <summary>
        /// Every load of this data model belongs to a load set, so no load is area-independent.
        /// </summary>
        public static IDictionary<TypeOfLoadCase, double> GetUniformLoads(UniversalData data) => new Dictionary<TypeOfLoadCase, double>();

        /// <summary>
        /// Gravity loads act in the web plane; wind pressure and uplift go to the pressure and
        /// suction cases, uplift with its sign reversed.
        /// </summary>
        private static IDictionary<TypeOfLoadCase, double> GetLoads(Load load) => new Dictionary<TypeOfLoadCase, double>
        {
            { TypeOfLoadCase.TypicalMomentM3, load.DeadLoad + load.SupplementaryLoad + load.ImposedLoad + load.SnowLoad },
            { TypeOfLoadCase.PressureQp, load.WindPressure },
            { TypeOfLoadCase.SuctionQm, -load.WindUplift }
        };
    }
}
