using SyneLin.MprlModel;

namespace SyneLin.MprlClient.Editor.Commands
{
  /// <summary>
  /// An edited library element and the store it belongs to.
  /// </summary>
  public class UpdateMprlElementCmdArg
  {
    public IStorage Storage { get; set; }

    public IMprlElement MprlElement { get; set; }
  }
}
