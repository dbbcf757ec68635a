/*
 * Lists master connection variants for the universal module, including one-side, two-side, single,
 * double and reversed forms.
 */
namespace Pelvilor.CalcController.Universal;

public enum MasterConnectionUMType
{
    Variant01,
    Variant02,
    Variant03,
    Variant04,
    RolledConnection,
    OneSideConnection,
    OneSideConnectionDouble,
    TwoSideConnection,
    Single,
    Double,
    Reverse,
    RovnyKonecReverse
}
