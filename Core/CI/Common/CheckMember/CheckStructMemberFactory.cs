using CI.DataModel;

namespace CI.Common.CheckMember
{
  /// <summary>
  /// Creates design members in the container storage of a structural model.
  /// </summary>
  public class CheckStructMemberFactory : ICheckStructMemberFactory
  {
    private readonly IContainerStorage storage;

    public CheckStructMemberFactory(IContainerStorage storage)
    {
      this.storage = storage;
    }

    public IDesignMember CreateDesignMember(int id)
    {
      var designMember = new DesignMember { Id = id };
      storage.GetContainer<IDesignMember>().Add(designMember);
      return designMember;
    }
  }
}
