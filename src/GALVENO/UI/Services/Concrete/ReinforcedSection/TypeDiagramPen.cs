namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    /// <summary>
    /// Standard is zero and keeps the report designer's pen; the others override its colour.
    /// </summary>
    public enum TypeDiagramPen
    {
        Standard,                 // Standardmaessig wird der Stift des ReportDesigners uebernommen
        DifferentColor,           // Erzeugung von unterschiedlichem farbigem Stift je Linie
        Black                     // Stift mit schwarzer Farbe
    }
}
