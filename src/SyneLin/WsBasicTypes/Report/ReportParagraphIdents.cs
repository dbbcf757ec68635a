/*
 * Holds report paragraph identifiers as compile-time string constants, so every caller uses the
 * same spelling.
 */
namespace SyneLin.WsBasicTypes.Report
{
    public static class ReportParagraphIdents
    {
        public const string ProjectData = "RP_ProjectData";
        public const string ProjectMaterials = "RP_ProjectMaterials";
        public const string ProjectSettings = "RP_ProjectSettings";
        public const string TheoreticalBackground = "RP_TheoreticalBackground";
        public const string SoftwareInfo = "RP_SoftwareInfo";
        public const string Paragraph = "RP_Paragraph";
        public const string ProjectItems = "RP_ProjectItems";
        public const string SummaryBriefResults = "RP_SummaryBriefResults";
        public const string ProjectCrossSections = "RP_ProjectCrossSections";
        public const string Explanations = "RP_Explanations";
        /// <summary>
        /// Every value here starts with "RP_", but this is the only one that also ends with an
        /// underscore.
        /// </summary>
        public const string ProjectItem = "RP_ProjectItem_";
        public const string CalculationPresumptions = "RP_CalculationPresumptions";
        public const string Connections = "RP_Connections";
    }
}
