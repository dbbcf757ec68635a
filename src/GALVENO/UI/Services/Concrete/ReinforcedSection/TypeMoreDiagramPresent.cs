namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    /// <summary>
    /// All is zero, so every evaluation point is shown unless Extreme is chosen.
    /// </summary>
    public enum TypeMoreDiagramPresent
    {
        All,      // Darstellung aller Auswertungspunkte
        Extreme   // Nur Darstellung Maximalargumente (NLastmax, NLastmin, Mdmax, Mdmin)
    }
}
