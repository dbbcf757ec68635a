namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Calculator of the penultimate span of a multi-span monopitch (rack) roof: it takes the zones and Cpe values of WindCalcRackRoofOtherSpan.
    /// </summary>
    public class WindCalcRackRoofPenultimateSpan : WindCalcRackRoofOtherSpan
    {
    }
}
