/*
 * Universal module check results that also carry the selected profile type.
 */
using Pelvilor.DataModel.Profiles;
namespace Pelvilor.CalcController.Universal;

public interface IUniversalModuleResults : ICheckResults
{
    ProfileType SelectedProfileType { get; set; }
}
