namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
    /// <summary>
    /// Whether a fillet weld's size is its throat thickness or its leg size.
    /// </summary>
    public enum WeldSizeIndicationMethod
    {
        Throat,
        LegSize
    }
}
