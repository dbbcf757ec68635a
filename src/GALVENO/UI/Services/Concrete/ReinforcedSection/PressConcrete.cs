namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    /// <summary>
    /// eNoDraw is zero, so the compression zone is not drawn by default.
    /// </summary>
    public enum PressConcrete
    {
        eNoDraw,     // Es wird keine Druckzone dargestellt
        eLine,       // Druckzone wird durch einen klaffenden Querschnitt dargestellt
        eHatch       // Druchzone wird schraffiert
    }
}
