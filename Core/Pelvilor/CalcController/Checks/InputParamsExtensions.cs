using System.Collections.Generic;
using Pelvilor.DataModel;

namespace Pelvilor.CalcController.Checks
{
    /// <summary>
    /// Builds the design input straight from a loadings map, as the side-rail controller does.
    /// </summary>
    public static class InputParamsExtensions
    {
        public static InputParams CalculateInputParams(this IDictionary<TypeOfLoadCase, double> loads, double loadWidth, IList<CombinationCritical> combinations,
            double deflectionLimit, double deflectionLimit2, double ned, float psi0, bool addSnowAc)
        {
            return new InputParams(loads, loadWidth, combinations, deflectionLimit, deflectionLimit2, ned, psi0, addSnowAc);
        }

        /// <summary>
        /// The fire variant: the caller passes the fire axial force; the loads are combined the same way.
        /// </summary>
        public static InputParams CalculateInputParamsFR(this IDictionary<TypeOfLoadCase, double> loads, double loadWidth, IList<CombinationCritical> combinations,
            double deflectionLimit, double deflectionLimit2, double ned, float psi0, bool addSnowAc)
        {
            return loads.CalculateInputParams(loadWidth, combinations, deflectionLimit, deflectionLimit2, ned, psi0, addSnowAc);
        }
    }
}
