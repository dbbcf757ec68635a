using System.Collections.Generic;
using CI.DataModel;

namespace CI.StructModel.Loading
{
  public class LoadingItemFactory : ILoadingItemFactory
  {
    private const int DefaultLoadGroupCount = 4;

    private readonly ContainerStorage storage;

    public LoadingItemFactory(ContainerStorage storage)
    {
      this.storage = storage;
    }

    public ILoadCase CreateLoadCase()
    {
      return CreateLoadCase(0);
    }

    public ILoadCase CreateLoadCase(int id)
    {
      return storage.Add<ILoadCase>(new LoadCase { Id = id });
    }

    public ILoadGroup CreateLoadGroup()
    {
      return storage.Add<ILoadGroup>(new LoadGroupEC());
    }

    public ILoadOnLine CreateLoadOnLine()
    {
      return storage.Add<ILoadOnLine>(new LoadOnLine());
    }

    public IPointLoadOnLine CreatePoinLoadOnLine()
    {
      return storage.Add<IPointLoadOnLine>(new PointLoadOnLine());
    }

    public IDictionary<string, ILoadGroup> GetLoadGroups()
    {
      var groups = new Dictionary<string, ILoadGroup>();
      foreach (ILoadGroup group in storage.GetContainer<ILoadGroup>())
      {
        groups[group.Name ?? string.Empty] = group;
      }
      return groups;
    }

    public IDictionary<string, ILoadGroup> RefreshLoadGroupsCache()
    {
      return GetLoadGroups();
    }

    public IDictionary<string, ILoadGroup> InitializeLoadGroup()
    {
      if (!GetLoadGroups().ContainsKey("LG1"))
      {
        for (int i = 1; i <= DefaultLoadGroupCount; i++)
        {
          CreateLoadGroup().Name = "LG" + i;
        }
      }
      return GetLoadGroups();
    }
  }
}
