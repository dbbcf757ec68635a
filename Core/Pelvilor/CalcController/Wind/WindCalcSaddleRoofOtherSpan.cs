namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Calculator of the inner spans of a multi-span duopitch roof: it takes the zones and Cpe values of WindCalcSaddleRoof.
    /// </summary>
    public class WindCalcSaddleRoofOtherSpan : WindCalcSaddleRoof
    {
    }
}
