namespace Pelvilor.Purlins.Report
{
    /// <summary>
    /// The resource keys of the purlin reports' texts, each named as its key; GetString gives the
    /// key itself where the resources hold no text for it.
    /// </summary>
    public static class ReportLocalization
    {
        public const string Common_Report_BeamContinuous = nameof(Common_Report_BeamContinuous);
        public const string Common_Report_BeamSameSpan = nameof(Common_Report_BeamSameSpan);
        public const string Common_Report_BeamSleeved = nameof(Common_Report_BeamSleeved);
        public const string Common_Report_BeamStandard = nameof(Common_Report_BeamStandard);
        public const string Common_Report_Deformations = nameof(Common_Report_Deformations);
        public const string Common_WitCheck = nameof(Common_WitCheck);
        public const string Purlins_HeaderLoad_ComparisonDownload = nameof(Purlins_HeaderLoad_ComparisonDownload);
        public const string Purlins_HeaderLoad_ComparisonUplift = nameof(Purlins_HeaderLoad_ComparisonUplift);
        public const string Purlins_HeaderLoad_ControlCheck = nameof(Purlins_HeaderLoad_ControlCheck);
        public const string Purlins_HeaderLoad_Deflection = nameof(Purlins_HeaderLoad_Deflection);
        public const string Purlins_HeaderLoad_Profile = nameof(Purlins_HeaderLoad_Profile);
        public const string Purlins_HeaderLoad_Status = nameof(Purlins_HeaderLoad_Status);
        public const string Purlins_HeaderLoad_Weight = nameof(Purlins_HeaderLoad_Weight);
        public const string Purlins_Report_Beam_TypeCantileverFree = nameof(Purlins_Report_Beam_TypeCantileverFree);
        public const string Purlins_Report_Beam_TypeCantileverRestrained = nameof(Purlins_Report_Beam_TypeCantileverRestrained);
        public const string Purlins_Report_Beam_TypeSandwichPanelAdjacent = nameof(Purlins_Report_Beam_TypeSandwichPanelAdjacent);
        public const string Purlins_Report_Beam_TypeWithSandwichPanelFixed = nameof(Purlins_Report_Beam_TypeWithSandwichPanelFixed);
        public const string Purlins_Report_Cantilever_Bay = nameof(Purlins_Report_Cantilever_Bay);
        public const string Purlins_Report_Chapter_Geometry = nameof(Purlins_Report_Chapter_Geometry);
        public const string Purlins_Report_Chapter_Loads = nameof(Purlins_Report_Chapter_Loads);
        public const string Purlins_Report_Chapter_SandwichPanel = nameof(Purlins_Report_Chapter_SandwichPanel);
        public const string Purlins_Report_Header_Notes_CantileverPart = nameof(Purlins_Report_Header_Notes_CantileverPart);
        public const string Purlins_Report_Header_Notes_GeneralNote = nameof(Purlins_Report_Header_Notes_GeneralNote);
        public const string Purlins_Report_Header_Notes_InternalSupport = nameof(Purlins_Report_Header_Notes_InternalSupport);
        public const string Purlins_Report_Header_Notes_SandwichPanel = nameof(Purlins_Report_Header_Notes_SandwichPanel);
        public const string Purlins_Report_Header_Reinforcement_Full = nameof(Purlins_Report_Header_Reinforcement_Full);
        public const string Purlins_Report_Header_Reinforcement_None = nameof(Purlins_Report_Header_Reinforcement_None);
        public const string Purlins_Report_Header_Reinforcement_Partial = nameof(Purlins_Report_Header_Reinforcement_Partial);
        public const string Purlins_Report_Interal_Bay = nameof(Purlins_Report_Interal_Bay);
        public const string Purlins_Report_Title = nameof(Purlins_Report_Title);
        public const string ReportPrefix_G = nameof(ReportPrefix_G);
        public const string ReportPrefix_L200 = nameof(ReportPrefix_L200);
        public const string ReportPrefix_Red = nameof(ReportPrefix_Red);
        public const string SingleGrafReport_Title = nameof(SingleGrafReport_Title);
    }
}
