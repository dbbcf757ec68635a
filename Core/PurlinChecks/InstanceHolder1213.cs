using System.Collections.Generic;
using CI.StructModel.Loading;
using Pelvilor.CalcController.Purlins;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: calls SameSpanStructuralModelBuilder.IsClimaticLoad.
    /// </summary>
    internal static class InstanceHolder1213
    {
        internal static bool Call(List<CombiCoefficient> rule) => SameSpanStructuralModelBuilder.IsClimaticLoad(rule);
        internal static bool Evaluate(List<CombiCoefficient> rule) => SameSpanStructuralModelBuilder.IsClimaticLoad(rule);
        internal static bool Execute(List<CombiCoefficient> rule) => SameSpanStructuralModelBuilder.IsClimaticLoad(rule);
    }
}
