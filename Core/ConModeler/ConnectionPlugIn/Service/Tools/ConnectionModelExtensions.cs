using System.Collections.Generic;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    /// <summary>
    /// The connection model's values the checks read under these names: a bolt's or weld's
    /// temperature from the temperature components of the plates it joins, and the plates each
    /// connector joins.
    /// </summary>
    public static class ConnectionModelExtensions
    {
        public static double GetBoltWeldTemperatureFromConnectedPlatesTemperatureComponents(this IConnectionModel connectionModel, IList<IPlate> plates, double temperature)
        {
            return connectionModel.GetTemperatureFromConnectedPlatesTemperatureComponents(plates, temperature);
        }

        public static IDictionary<int, IList<IPlate>> GetFastenerPlates(this IConnectionModel connectionModel)
        {
            return connectionModel.GetFastenerPlates();
        }
    }
}
