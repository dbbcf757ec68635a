namespace PrideZa.ConnectionBasicTypes.Data
{
    /// <summary>
    /// Whether a plate clamped by a bolt is thin in the sense of EN 1993-1-8 3.6.1 (10), where the
    /// bolt's bearing governs and its shear resistance need not be checked.
    /// </summary>
    public class ThinPlateValidity
    {
    }
}
