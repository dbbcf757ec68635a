namespace Pelvilor.CalcController.Universal;

/// <summary>
/// Master connection variants of the universal module.
/// </summary>
public enum MasterConnectionUMType
{
    Variant01,
    Variant02,
    Variant03,
    Variant04
}
