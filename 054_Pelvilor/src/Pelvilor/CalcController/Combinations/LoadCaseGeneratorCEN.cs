using System.Collections.Generic;
using Pelvilor.Common.Combinations;
using Pelvilor.DataModel;

namespace Pelvilor.CalcController.Combinations
{
    /// <summary>
    /// Builds the fixed list of load cases under the European rules. Each case carries its
    /// combination structure, the partial safety factor, the reduction factor ξ and three
    /// combination factors. NaN marks a factor that does not apply to that case.
    /// </summary>
    public class LoadCaseGeneratorCEN : LoadCaseGenerator
    {
        /// <summary>
        /// Reduction factor, given only to cases with a partial factor of 1.35; cases with 1.5 pass
        /// NaN in its place. Each generator class declares its own copy of this constant, so a
        /// change here does not reach the Czech or Polish sets.
        /// </summary>
        public const float ξ = 0.8518518f;

        public LoadCaseGeneratorCEN()
            : base()
        {
        }

        /// <summary>
        /// Returns a new list on every call. Only Altitude is read from the settings, and it
        /// decides the factors of the Snow case alone. The other cases are fixed and always added
        /// in the same order.
        /// </summary>
        public override List<LoadCase> CreateLoadCases(LoadCaseSettings loadCaseSettings)
        {
            List<LoadCase> loadCases = new List<LoadCase>();

            // One variable is reused for every case. Each case is a new object and is added before
            // the variable is reassigned.
            LoadCase lc = null;

            // LC combination of permanent
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.Permanent), TypeOfLoadCase.Permanent, CombinationStructure.C, 1.35f, ξ, float.NaN, float.NaN, float.NaN);
            loadCases.Add(lc);

            //LC combination of electrical connection ≤ 1kV
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.LowVoltageElectricalConnection), TypeOfLoadCase.LowVoltageElectricalConnection, CombinationStructure.A_STR_GEO, 1.35f, ξ, float.NaN, float.NaN, float.NaN);
            loadCases.Add(lc);

            //LC combination of ice for first line
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.IceForFirstLine), TypeOfLoadCase.IceForFirstLine, CombinationStructure.C_A_B_Line, 1.35f, ξ, float.NaN, float.NaN, float.NaN);
            loadCases.Add(lc);

            //LC combination of short
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.Short), TypeOfLoadCase.Short, CombinationStructure.A_STR_GEO, 1.35f, ξ, float.NaN, 1f, float.NaN);
            loadCases.Add(lc);

            //LC combination of wind
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.Wind), TypeOfLoadCase.Wind, CombinationStructure.B, 1.5f, float.NaN, 0.7f, 0.2f, 0.0f);
            loadCases.Add(lc);

            //LC combination of traffic
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.Traffic), TypeOfLoadCase.Traffic, CombinationStructure.A, 1.5f, float.NaN, 0.7f, 0.5f, 0.3f);
            loadCases.Add(lc);

            //LC combination of climatic actions with temperature -> 3
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.WindTemperature), TypeOfLoadCase.WindTemperature, CombinationStructure.A,
                                                                 1.5f, float.NaN, 0.7f, 0.7f, 0.6f);
            loadCases.Add(lc);

            //LC combination of climatic actions with ice -> 3.ice
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.WindIce), TypeOfLoadCase.WindIce, CombinationStructure.A,
                                                                1.5f, float.NaN, 1f, 0.9f, 0.8f);
            loadCases.Add(lc);

            //LC combination of snow up to 1000 m
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.SnowUpTo1000m), TypeOfLoadCase.SnowUpTo1000m, CombinationStructure.B, 1.5f, float.NaN, 0.5f, 0.2f, 0.0f);
            loadCases.Add(lc);

            //LC combination of snow above 1000 m
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.SnowAbove1000m), TypeOfLoadCase.SnowAbove1000m, CombinationStructure.B, 1.5f, float.NaN, 0.7f, 0.5f, 0.2f);
            loadCases.Add(lc);

            //LC without factors
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.UserDefined1), TypeOfLoadCase.UserDefined1, CombinationStructure.B, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN);
            loadCases.Add(lc);

            //LC without factors
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.UserDefined2), TypeOfLoadCase.UserDefined2, CombinationStructure.B, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN);
            loadCases.Add(lc);

            //LC combination of ice on structure
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.IceStructure), TypeOfLoadCase.IceStructure, CombinationStructure.B, 1.5f, float.NaN, 0.6f, 0.2f, 0.0f);
            loadCases.Add(lc);

            //LC combination of ice on line
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.IceLine), TypeOfLoadCase.IceLine, CombinationStructure.C_A_B_Line, 1.5f, float.NaN, 0.6f, 0.2f, 0.0f);
            loadCases.Add(lc);

            //LC combination of thunder on structure
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.ThunderStructure), TypeOfLoadCase.ThunderStructure, CombinationStructure.B, 1.5f, float.NaN, 0.6f, 0.2f, 0.0f);
            loadCases.Add(lc);

            //LC combination of thunder on line
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.ThunderLine), TypeOfLoadCase.ThunderLine, CombinationStructure.C_A_B_Line, 1.5f, float.NaN, 0.6f, 0.2f, 0.0f);
            loadCases.Add(lc);

            //LC combination of secondary permanent
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.PermanentSecondary), TypeOfLoadCase.PermanentSecondary, CombinationStructure.C, 1.35f, ξ, float.NaN, float.NaN, float.NaN);
            loadCases.Add(lc);

            //LC combination of secondary short
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.ShortSecondary), TypeOfLoadCase.ShortSecondary, CombinationStructure.A_STR_GEO, 1.35f, ξ, float.NaN, 1f, float.NaN);
            loadCases.Add(lc);

            //LC combination of secondary wind
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.WindSecondary), TypeOfLoadCase.WindSecondary, CombinationStructure.B, 1.5f, float.NaN, 0.7f, 0.2f, 0.0f);
            loadCases.Add(lc);

            //LC combination of secondary traffic
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.TrafficSecondary), TypeOfLoadCase.TrafficSecondary, CombinationStructure.A, 1.5f, float.NaN, 0.7f, 0.5f, 0.3f);
            loadCases.Add(lc);

            //LC combination of secondary climatic actions with temperature
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.WindTemperatureSecondary), TypeOfLoadCase.WindTemperatureSecondary, CombinationStructure.A,
                                                                 1.5f, float.NaN, 0.7f, 0.7f, 0.6f);
            loadCases.Add(lc);

            //LC combination of secondary climatic actions with ice
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.WindIceSecondary), TypeOfLoadCase.WindIceSecondary, CombinationStructure.A,
                                                                1.5f, float.NaN, 1f, 0.9f, 0.8f);
            loadCases.Add(lc);

            //LC combination of snow -> snow
            if (loadCaseSettings.Altitude <= 1000)
            {
                // Same factors as SnowUpTo1000m, but filed under TypeOfLoadCase.Snow.
                lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.Snow), TypeOfLoadCase.Snow, CombinationStructure.B, 1.5f, float.NaN, 0.5f, 0.2f, 0.0f);
            }
            else
            {
                // Same factors as SnowAbove1000m.
                lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.Snow), TypeOfLoadCase.Snow, CombinationStructure.B, 1.5f, float.NaN, 0.7f, 0.5f, 0.2f);
            }
            loadCases.Add(lc);

            //LC combination of ice
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.Ice), TypeOfLoadCase.Ice, CombinationStructure.C_A_B_Line, 1.5f, float.NaN, 0.6f, 0.2f, 0.0f);
            loadCases.Add(lc);

            //LC combination of thunder
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.Thunder), TypeOfLoadCase.Thunder, CombinationStructure.C_A_B_Line, 1.5f, float.NaN, 0.6f, 0.2f, 0.0f);
            loadCases.Add(lc);

            return loadCases;
        }
    }
}
