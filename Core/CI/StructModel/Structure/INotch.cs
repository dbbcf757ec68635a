using CI.DataModel;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// A notch cut at a member's end.
  /// </summary>
  public interface INotch : IModelItem
  {
    NotchType NotchType { get; }

    double WidthUpper { get; }

    double WidthLower { get; }

    double Height { get; }
  }
}
