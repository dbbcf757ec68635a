/*
 * Holds primary and secondary profile types with a reset hook.
 */
using Pelvilor.DataModel.Profiles;
namespace Pelvilor.CalcController.Universal;

public interface IProfileTypeSettings
{
    ProfileType ProfileType { get; set; }
    ProfileType ProfileTypeSecondary { get; set; }

    void OnResetProfileType();
}
