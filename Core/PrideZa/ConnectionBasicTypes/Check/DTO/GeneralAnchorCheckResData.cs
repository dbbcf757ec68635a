namespace PrideZa.ConnectionBasicTypes.Check.DTO
{
    /// <summary>
    /// Results particular to a general (bolt or washer plate) anchor.
    /// </summary>
    public class GeneralAnchorCheckResData
    {
    }
}
