namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    /// <summary>
    /// NoMark is zero, so by default points are not marked.
    /// </summary>
    public enum MarkShapePoints
    {
        NoMark,          // Nicht darstellen
        CircleFill,      // Kreis ausgefüllt
        SquareFill       // Quadrat ausgefüllt
    }
}
