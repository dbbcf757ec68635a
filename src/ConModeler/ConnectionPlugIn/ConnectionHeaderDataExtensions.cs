/*
 * Extension helpers on the connection header: typed access to its code-dependent data, and
 * translation of its analysis check type into the analysis model's enum.
 */
using AnalysisModel;

namespace ConModeler.ConnectionPlugIn
{
    public static class ConnectionHeaderDataExtensions
    {
        /// <summary>
        /// Returns null when CodeDependentData is null or holds the other code's type.
        /// </summary>
        public static ConnectionHeaderDataAISC GetAISCData(this ConnectionHeaderData header)
        {
            return header.CodeDependentData as ConnectionHeaderDataAISC;
        }

        public static ConnectionHeaderDataCSA GetCSAData(this ConnectionHeaderData header)
        {
            return header.CodeDependentData as ConnectionHeaderDataCSA;
        }

		public static ConnectionAnalysisTypeCheck ToConnectionAnalysisTypeCheck(this ConnectionHeaderData.AnalysisCheckType analysisCheckType)
        {
            // The eight core members map one to one. Aliases share their values, so Normal gives
            // eStress, and FireResistance, Fire or FIRE give eFireResistance.
            switch (analysisCheckType)
            {
                case ConnectionHeaderData.AnalysisCheckType.eStress:
                    return ConnectionAnalysisTypeCheck.eStress;
                case ConnectionHeaderData.AnalysisCheckType.eStiffness:
                    return ConnectionAnalysisTypeCheck.eStiffness;
                case ConnectionHeaderData.AnalysisCheckType.eMaxCapacity:
                    return ConnectionAnalysisTypeCheck.eMaxCapacity;
                case ConnectionHeaderData.AnalysisCheckType.eTotalCapacity:
                    return ConnectionAnalysisTypeCheck.eTotalCapacity;
                case ConnectionHeaderData.AnalysisCheckType.eFatigue:
                    return ConnectionAnalysisTypeCheck.eFatigue;
                case ConnectionHeaderData.AnalysisCheckType.eFireResistance:
                    return ConnectionAnalysisTypeCheck.eFireResistance;
                case ConnectionHeaderData.AnalysisCheckType.eHorizontalTying:
                    return ConnectionAnalysisTypeCheck.eHorizontalTying;
                case ConnectionHeaderData.AnalysisCheckType.eTotalCapacityLoadLevels:
                    return ConnectionAnalysisTypeCheck.eTotalCapacityLoadLevels;
                default:
                    // Every other value, from Cutting through FEA or any undefined number, becomes
                    // eTotalCapacityLoadLevels.
                    return ConnectionAnalysisTypeCheck.eTotalCapacityLoadLevels;
            }
        }
    }
}
