/*
 * Constant help page file names, one per module or topic, plus one page for the current version
 * notes.
 */
namespace Pelvilor.Common
{
    public static class HelpTopics
    {
        /// <summary>
        /// Casing differs between names (Vaznice.html, Sloup.html versus lower-case pages), and the
        /// value must match the help file name exactly.
        /// </summary>
        public const string PurlinsTopic = "Vaznice.html";
        public const string VariableSpanTopic = "navrh-vaznic---rozdilna-rozpet.html";
        /// <summary>
        /// Same page as VariableSpanTopic with a fragment anchor appended after '#', so the help
        /// opens at one section of that page.
        /// </summary>
        public const string VariableSpanOverlapTopic = "navrh-vaznic---rozdilna-rozpet.html#Presah";
        public const string SameSpanTopic = "navrh-vaznic---stejna-rozpeti-.html";
        public const string CantileverTopic = "konzola.html";
        public const string EavesBeamTopic = "navrh-okapove-vaznice.html";
        public const string MezzanineStructuresTopic = "podlahove-nosniky.html";
        public const string WindTopic = "vetrovy-modul.html";
        public const string FacadeModuleTopic = "fasada.html";
        public const string ColumnModuleTopic = "Sloup.html";
        public const string TrimmerBeamTopic = "vymeny.html";
        public const string TrimmerBeamRoofTopic = "vymeny_strecha.html";
        public const string TrimmerBeamWallTopic = "vymeny_stena.html";
        public const string TrimmerBeamMezzanineTopic = "vymeny_podlaha.html";
        public const string NewsInCurrentVersion = "Current_version.html";
    }
}
