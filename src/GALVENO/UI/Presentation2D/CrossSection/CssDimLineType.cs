namespace GALVENO.UI.Presentation2D.CrossSection
{
    public enum CssDimLineType
    {
        /// <summary>
        /// Standard dimensioning; the other values restrict dimension lines to outer edges,
        /// optionally adding the centre of gravity.
        /// </summary>
        Standard,
        BoundDimLinesInclLeftBottomCentreOfGravity, // Bemaszung zwischen Aussenkanten und Schwerpunkt
        OnlyBoundDimLines                           // Bemasung nur zwischen Aussenkanten
    }
}
