/*
 * AlongSpan and AcrossCentres are aliases for 1 and 2, so OneSlope continues at 3.
 */
namespace Pelvilor.DataModel.Snow
{
    public enum SnowTypeLoading
    {
        ConstantSnow,
        ParallelSnow,
        PerpendicularSnow,
        AlongSpan = ParallelSnow,
        AcrossCentres = PerpendicularSnow,
        OneSlope,
        Basic, Drifts,
        Purlin,
        Eaves,
        Stepped
    }
}
