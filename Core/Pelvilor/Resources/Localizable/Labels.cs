namespace Pelvilor.Resources.Localizable
{
    /// <summary>
    /// Labels of the report tables. The report builders pass most of them through GetString, which
    /// gives the translation where the resources hold one and the label itself otherwise; symbols
    /// and subscripts are written as they stand.
    /// </summary>
    public static class Labels
    {
        public const string IdeaReportFile = "IdeaReportFile";
        public const string Panel_Header = "Sandwich panel";
        public const string Panel_Name = "Panel";
        public const string Panel_RWTH = "RWTH";
        public const string Panel_D = "D";
        public const string Panel_Ck = "Ck";
        public const string Panel_RPTE = "RPTE";
        public const string RPTE = "RPTE";
        public const string Sigma = "σ";
        public const string Sigma45_PlaneFaceSheet = "σ45";
        public const string Subscript_s = "s";
        public const string Subscript_c = "c";
        public const string Subscript_K = "K";
        public const string Type1 = "Type 1";
        public const string Type2 = "Type 2";
        public const string Panel_Weak_Joint = "Weak joint";
        public const string Panel_Strong_Joint = "Strong joint";
        public const string Panel_Weaker_Joint = "Weaker joint";
        public const string Panel_Stronger_Joint = "Stronger joint";
        public const string Panel_Connector_e1_Unit = "e1";
        public const string Panel_Connector_e2_Unit = "e2";
        public const string Panel_Weak_Joint_Not_Permitted = "Weak joint not permitted";
        public const string Panel_Strongest_Joint_is_Better = "Strongest joint is better";
    }
}
