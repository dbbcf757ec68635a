namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The choices of the connection editor's properties.
    /// </summary>
    public static class EditorPropertyEnums
    {
        /// <summary>
        /// Which load cases the check results show (CheckSetupData.CurrentExtremCaseItemData): the
        /// extreme of all cases, or the case chosen (CheckSetupData.ActualIdLoadCase).
        /// </summary>
        public enum eExtremities_CaseItem
        {
            Min = 0,
            LoadCase = 1
        }
    }
}
