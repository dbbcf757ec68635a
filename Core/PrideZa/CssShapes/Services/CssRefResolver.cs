using System.Linq;
using PrideZa.CssData.Data;
using PrideZa.UserMprl;
using SyneLin.MPRL;
using SyneLin.MprlModel;

namespace PrideZa.CssShapes.Services
{
  /// <summary>
  /// Finds a reference's cross-section in the library (by its table and name) or in the user's own
  /// library (by its id, among the general sections for a general one).
  /// </summary>
  public class CssRefResolver : ICssRefResolver
  {
    private readonly IGetMprlElement getMprlElement;
    private readonly IUserMprlDatabaseService userMprlDatabaseService;

    public CssRefResolver(IGetMprlElement getMprlElement, IUserMprlDatabaseService userMprlDatabaseService)
    {
      this.getMprlElement = getMprlElement;
      this.userMprlDatabaseService = userMprlDatabaseService;
    }

    public string GetName(CssRef cssRef)
    {
      switch (cssRef)
      {
        case CssRef.Mprl mprl:
          var filter = new MprlFilter { ContainerType = TableContainerType.CrossSections };
          return getMprlElement?.GetMprlElement(mprl.ElementName, mprl.TableId, filter, null)?.Name;
        case CssRef.Custom { IsGeneralCss: true } custom when userMprlDatabaseService != null:
          return userMprlDatabaseService.GcssRepository.Get(custom.Id).GetAwaiter().GetResult()?.Name;
        case CssRef.Custom custom when userMprlDatabaseService != null:
          return userMprlDatabaseService.CssRepository.Get(custom.Id).GetAwaiter().GetResult()?.Name;
        default:
          return null;
      }
    }
  }
}
