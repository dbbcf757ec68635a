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
        /// decides the factors of the PSN case alone. The other cases are fixed and always added
        /// in the same order.
        /// </summary>
        public override List<LoadCase> CreateLoadCases(LoadCaseSettings loadCaseSettings)
        {
            List<LoadCase> loadCases = new List<LoadCase>();

            // One variable is reused for every case. Each case is a new object and is added before
            // the variable is reassigned.
            LoadCase lc = null;

            //LC combination of SW
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.SW), TypeOfLoadCase.SW, CombinationStructure.C, 1.35f, ξ, float.NaN, float.NaN, float.NaN);
            loadCases.Add(lc);

            //LC combination of DLr
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.DLr), TypeOfLoadCase.DLr, CombinationStructure.A_STR_GEO, 1.35f, ξ, float.NaN, float.NaN, float.NaN);
            loadCases.Add(lc);

            //LC combination of DLw
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.DLw), TypeOfLoadCase.DLw, CombinationStructure.C_A_B_Line, 1.35f, ξ, float.NaN, float.NaN, float.NaN);
            loadCases.Add(lc);

            //LC combination of AL
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.AL), TypeOfLoadCase.AL, CombinationStructure.A_STR_GEO, 1.35f, ξ, float.NaN, 1f, float.NaN);
            loadCases.Add(lc);

            //LC combination of ILh
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.ILh), TypeOfLoadCase.ILh, CombinationStructure.B, 1.5f, float.NaN, 0.7f, 0.2f, 0.0f);
            loadCases.Add(lc);

            //LC combination of ILab
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.ILab), TypeOfLoadCase.ILab, CombinationStructure.A, 1.5f, float.NaN, 0.7f, 0.5f, 0.3f);
            loadCases.Add(lc);

            //LC combination of ILcd
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.ILcd), TypeOfLoadCase.ILcd, CombinationStructure.A,
                                                                 1.5f, float.NaN, 0.7f, 0.7f, 0.6f);
            loadCases.Add(lc);

            //LC combination of ILe
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.ILe), TypeOfLoadCase.ILe, CombinationStructure.A,
                                                                1.5f, float.NaN, 1f, 0.9f, 0.8f);
            loadCases.Add(lc);

            //LC combination of SN1
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.SN1), TypeOfLoadCase.SN1, CombinationStructure.B, 1.5f, float.NaN, 0.5f, 0.2f, 0.0f);
            loadCases.Add(lc);

            //LC combination of SN2
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.SN2), TypeOfLoadCase.SN2, CombinationStructure.B, 1.5f, float.NaN, 0.7f, 0.5f, 0.2f);
            loadCases.Add(lc);

            //LC without factors
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.SAd1), TypeOfLoadCase.SAd1, CombinationStructure.B, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN);
            loadCases.Add(lc);

            //LC without factors
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.SAd2), TypeOfLoadCase.SAd2, CombinationStructure.B, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN);
            loadCases.Add(lc);

            //LC combination of WPr
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.WPr), TypeOfLoadCase.WPr, CombinationStructure.B, 1.5f, float.NaN, 0.6f, 0.2f, 0.0f);
            loadCases.Add(lc);

            //LC combination of WPw
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.WPw), TypeOfLoadCase.WPw, CombinationStructure.C_A_B_Line, 1.5f, float.NaN, 0.6f, 0.2f, 0.0f);
            loadCases.Add(lc);

            //LC combination of WUr
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.WUr), TypeOfLoadCase.WUr, CombinationStructure.B, 1.5f, float.NaN, 0.6f, 0.2f, 0.0f);
            loadCases.Add(lc);

            //LC combination of WUw
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.WUw), TypeOfLoadCase.WUw, CombinationStructure.C_A_B_Line, 1.5f, float.NaN, 0.6f, 0.2f, 0.0f);
            loadCases.Add(lc);

            //LC combination of PDL
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.PDL), TypeOfLoadCase.PDL, CombinationStructure.C, 1.35f, ξ, float.NaN, float.NaN, float.NaN);
            loadCases.Add(lc);

            //LC combination of PAL
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.PAL), TypeOfLoadCase.PAL, CombinationStructure.A_STR_GEO, 1.35f, ξ, float.NaN, 1f, float.NaN);
            loadCases.Add(lc);

            //LC combination of PIL
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.PIL), TypeOfLoadCase.PIL, CombinationStructure.B, 1.5f, float.NaN, 0.7f, 0.2f, 0.0f);
            loadCases.Add(lc);

            //LC combination of PILab
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.PILab), TypeOfLoadCase.PILab, CombinationStructure.A, 1.5f, float.NaN, 0.7f, 0.5f, 0.3f);
            loadCases.Add(lc);

            //LC combination of PILcd
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.PILcd), TypeOfLoadCase.PILcd, CombinationStructure.A,
                                                                 1.5f, float.NaN, 0.7f, 0.7f, 0.6f);
            loadCases.Add(lc);

            //LC combination of PILe
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.PILe), TypeOfLoadCase.PILe, CombinationStructure.A,
                                                                1.5f, float.NaN, 1f, 0.9f, 0.8f);
            loadCases.Add(lc);

            //LC combination of PSN
            if (loadCaseSettings.Altitude <= 1000)
            {
                // Same factors as SN1, but filed under TypeOfLoadCase.PSN.
                lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.PSN), TypeOfLoadCase.PSN, CombinationStructure.B, 1.5f, float.NaN, 0.5f, 0.2f, 0.0f);
            }
            else
            {
                // Same factors as SN2.
                lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.PSN), TypeOfLoadCase.PSN, CombinationStructure.B, 1.5f, float.NaN, 0.7f, 0.5f, 0.2f);
            }
            loadCases.Add(lc);

            //LC combination of PWP
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.PWP), TypeOfLoadCase.PWP, CombinationStructure.C_A_B_Line, 1.5f, float.NaN, 0.6f, 0.2f, 0.0f);
            loadCases.Add(lc);

            //LC combination of PWU
            lc = new LoadCase(LoadCaseHelper.GetLoadCaseName(TypeOfLoadCase.PWU), TypeOfLoadCase.PWU, CombinationStructure.C_A_B_Line, 1.5f, float.NaN, 0.6f, 0.2f, 0.0f);
            loadCases.Add(lc);

            return loadCases;
        }
    }
}
