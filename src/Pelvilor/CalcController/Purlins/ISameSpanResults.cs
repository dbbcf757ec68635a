/*
 * Same-span check results, extended with settable loading results, purlin stability restriction,
 * selected profile type, 3D load-case reactions and country code.
 */
using System.Collections.Generic;
using CI.StructModel.Structure;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
namespace Pelvilor.CalcController.Purlins;

/// <summary>
/// Same span calc module results interface
/// </summary>
public interface ISameSpanResults : ICheckResults
{
    IList<LoadingResult> LoadingResults { get; set; }
    StabilityRestriction PurlinStability { get; set; }
    ProfileType SelectedProfileType { get; set; }
    LoadCasesModelReaction3D Reactions { get; set; }
    CountryCode CountryCode { get; set; }
}
