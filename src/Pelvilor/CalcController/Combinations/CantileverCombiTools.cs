/*
 * Turns a cantilever's input data into what the combination code needs. The SLS and ULS methods
 * pick the roof combination provider for the country and pass it the altitude and load situation.
 * GetLoads maps each load case type to its value, with extra cases depending on country, snow
 * altitude and the accidental-snow flags. GetLoadsForSnowLoad returns the same values as a
 * positional array whose length depends on country.
 */
using System;
using System.Collections.Generic;
using Pelvilor.CalcController.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Combinations
{
    public static class CantileverCombiTools
    {
        /// <summary>
        /// The first argument to the provider is always null, so only altitude and load situation
        /// reach it through the settings.
        /// </summary>
        public static IList<Single[]> GetSlsCombinations(this CantileverData data, LoadSituationType loadSituation)
        {
            var loadCaseSettings = new CombiProvider.CombiSettings();
            loadCaseSettings.Altitude = data.Altitude;
            loadCaseSettings.LoadSituation = loadSituation;

            var slsCombi = CombiProvider.GetRoofCombiProvider(data.CountryCode);
            return slsCombi.GetSlsCombinations(null, loadCaseSettings);
        }

        /// <summary>
        /// Builds the same settings as the SLS method but asks the provider for ULS combinations.
        /// </summary>
        public static IList<Single[]> GetUlsCombinations(this CantileverData data, LoadSituationType loadSituation)
        {
            var loadCaseSettings = new CombiProvider.CombiSettings();
            loadCaseSettings.Altitude = data.Altitude;
            loadCaseSettings.LoadSituation = loadSituation;

            var ulsCombi = CombiProvider.GetRoofCombiProvider(data.CountryCode);
            return ulsCombi.GetUlsCombinations(null, loadCaseSettings);
        }

        public static IDictionary<TypeOfLoadCase, Double> GetLoads(this CantileverData data)
        {
            var loads = new Dictionary<TypeOfLoadCase, Double>
            {
                {TypeOfLoadCase.DLr, data.DeadLoad},
                {TypeOfLoadCase.AL, data.SupplementaryLoad},
            };

            // Luxembourg has a second imposed load under ILe. Other countries get only ILh, and
            // ImposedLoad2 is ignored for them.
            if (data.CountryCode == CountryCode.LU)
            {
                loads.Add(TypeOfLoadCase.ILh, data.ImposedLoad);
                loads.Add(TypeOfLoadCase.ILe, data.ImposedLoad2);
            }
            else
            {
                loads.Add(TypeOfLoadCase.ILh, data.ImposedLoad);
            }

            if (data.SnowData != null)
            {
                // With snow data, an altitude below 1000 gives SN1, while 1000 and above gives
                // SN2. For example, 999 maps to SN1 and 1000 to SN2. Without snow data the value
                // always goes under SN1.
                switch (data.SnowData.Altitude < 1000)
                {
                    case true:
                        loads.Add(TypeOfLoadCase.SN1, data.SnowLoad);
                        break;
                    default:
                        loads.Add(TypeOfLoadCase.SN2, data.SnowLoad);
                        break;
                }
            }
            else
            {
                loads.Add(TypeOfLoadCase.SN1, data.SnowLoad);
            }

            loads.Add(TypeOfLoadCase.WPr, data.WindPressure);
            // Uplift is stored with its sign flipped, so a WindUplift of 0.5 becomes -0.5 here.
            loads.Add(TypeOfLoadCase.WUr, -data.WindUplift);

            // The two accidental cases are added only when their flags are set, so callers must
            // not assume SAd1 or SAd2 is present.
            if (data.IsSnowLoadAccidental)
            {
                loads.Add(TypeOfLoadCase.SAd1, data.SnowLoadAccidental);
            }

            if (data.IsSnowLoadAccidental2)
            {
                loads.Add(TypeOfLoadCase.SAd2, data.SnowLoadAccidental2);
            }

            return loads;
        }

        /// <summary>
        /// Positions matter, not keys. The LU array has 9 entries with ImposedLoad2 at index 4,
        /// which shifts SnowLoad to index 6 and WindPressure to index 7. Other countries get 8
        /// entries, with SnowLoad at 5 and WindPressure at 6. Uplift and accidental snow are not
        /// included.
        /// </summary>
        public static IList<Double> GetLoadsForSnowLoad(this CantileverData data)
        {
            if (data.CountryCode == CountryCode.LU)
            {
                return new[]
                {
                    0, data.DeadLoad, data.SupplementaryLoad, data.ImposedLoad,
                    data.ImposedLoad2, 0, data.SnowLoad, data.WindPressure, 0
                };
            }

            return new[]
            {
                0, data.DeadLoad, data.SupplementaryLoad, data.ImposedLoad,
                0, data.SnowLoad, data.WindPressure, 0
            };
        }

        /// <summary>
        /// Returns null when any of the snow-extended, wind-extended or point-force flags is set.
        /// Otherwise it returns the simple load map from GetLoads.
        /// </summary>
        private static IDictionary<TypeOfLoadCase, Double> ManualLoadCasesIfNeeded(this CantileverData data)
        {
            if (data.IsSnowExtended || data.IsWindExtended || data.IsPointForce)
            {
                return null;
            }

            return data.GetLoads();
        }
    }
}
