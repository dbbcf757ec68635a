namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Texts in the middle of the rack roof's phi drawing: the symbol, the value and the angle.
    /// </summary>
    public enum CenterPhiTypes
    {
        Phi,
        Hodnota,
        Uhel
    }
}
