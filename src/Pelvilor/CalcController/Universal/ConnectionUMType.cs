/*
 * Lists the connection variants of the universal module.
 */
namespace Pelvilor.CalcController.Universal;

public enum ConnectionUMType
{
    Variant01,
    Variant02,
    Variant03,
    Variant04,
    RovnyKoneckReverse,
    UHelnikStandard,
    UHelnikNotch,
    Vlozene
}
