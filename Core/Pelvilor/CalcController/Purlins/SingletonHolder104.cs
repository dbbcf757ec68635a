using System.Collections.Generic;
using Pelvilor.CalcController.Combinations;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Call proxy: the ULS load factors of one load situation, one row per combination, from the
    /// roof combination provider of the data's country (as VariableSpanDataTools reads them).
    /// </summary>
    internal static class SingletonHolder104
    {
        internal static IList<float[]> Invoke(SameSpanData data, LoadSituationType loadSituation) =>
            CombiProvider.GetRoofCombiProvider(data.CountryCode).GetSlsCombinations(null, new CombiProvider.CombiSettings { LoadSituation = loadSituation });
    }
}
