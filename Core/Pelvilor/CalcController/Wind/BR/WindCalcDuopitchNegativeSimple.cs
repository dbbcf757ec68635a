namespace Pelvilor.CalcController.Wind.BR
{
    /// <summary>
    /// BR duopitch roof with a negative pitch, simplified model (one dynamic pressure, the larger).
    /// </summary>
    public class WindCalcDuopitchNegativeSimple : WindCalcDuopitchPositiveSimple
    {
    }
}
