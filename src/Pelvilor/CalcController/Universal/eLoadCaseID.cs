/*
 * Numbers load case kinds from 1 for self weight, each next member one higher, so dSnowLoadAc is
 * 9.
 */
namespace Pelvilor.CalcController.Universal;

public enum eLoadCaseID
{
    eSelfWeight = 1,
    eDeadLoad,
    eSupplementaryLoad,
    eImposedLoad,
    eImposedPointLoad,
    eSnowLoad,
    eWindPressure,
    eWindUplift,
    dSnowLoadAc
}
