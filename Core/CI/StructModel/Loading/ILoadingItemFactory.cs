using System.Collections.Generic;

namespace CI.StructModel.Loading
{
  /// <summary>
  /// Creates the loading items of a model and adds them to it.
  /// </summary>
  public interface ILoadingItemFactory
  {
    /// <summary>
    /// A new load case with the next free Id.
    /// </summary>
    ILoadCase CreateLoadCase();

    /// <summary>
    /// A new load case with the given Id; it takes the place of a case that had that Id.
    /// </summary>
    ILoadCase CreateLoadCase(int id);

    ILoadGroup CreateLoadGroup();

    ILoadOnLine CreateLoadOnLine();

    IPointLoadOnLine CreatePoinLoadOnLine();

    /// <summary>
    /// The model's load groups by name.
    /// </summary>
    IDictionary<string, ILoadGroup> GetLoadGroups();

    /// <summary>
    /// The model's load groups by name, read again from its container.
    /// </summary>
    IDictionary<string, ILoadGroup> RefreshLoadGroupsCache();

    /// <summary>
    /// The model's load groups by name, after creating the default groups LG1 to LG4 when the model
    /// has none of them.
    /// </summary>
    IDictionary<string, ILoadGroup> InitializeLoadGroup();
  }
}
