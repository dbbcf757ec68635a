using CI.DataModel;

namespace SyneLin.MprlModel
{
  /// <summary>
  /// The dimensions of a library cross-section.
  /// </summary>
  public interface IDimension : ICopyable
  {
  }
}
