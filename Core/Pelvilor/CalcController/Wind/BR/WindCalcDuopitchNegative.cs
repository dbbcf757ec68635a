namespace Pelvilor.CalcController.Wind.BR
{
    /// <summary>
    /// BR duopitch roof with a negative pitch (valley roof), full model: the duopitch table holds the
    /// negative pitches down to -45 degrees, so it computes as the positive one.
    /// </summary>
    public class WindCalcDuopitchNegative : WindCalcDuopitchPositive
    {
    }
}
