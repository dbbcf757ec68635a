using CI.DataModel;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// Creates elements, members, supports and hinges in a model's containers, each getting the next
  /// Id of its kind.
  /// </summary>
  public class StructureItemFactory : IStructureItemFactory
  {
    private readonly ContainerStorage storage;

    public StructureItemFactory(ContainerStorage storage)
    {
      this.storage = storage;
    }

    public IElement1D CreateElement1D()
    {
      return storage.Add<IElement1D>(new Element1D());
    }

    public IMember1D CreateMember1D()
    {
      return storage.Add<IMember1D>(new Member1D());
    }

    public IPointSupportNode CreatePointSupportNode()
    {
      return storage.Add<IPointSupportNode>(new PointSupportNode());
    }

    public IHingeElement1D CreateHingeElement1D()
    {
      return storage.Add<IHingeElement1D>(new HingeElement1D());
    }

    public IAnalysisModelDescriptor CreateAnalysisModelDescriptor()
    {
      return storage.Add<IAnalysisModelDescriptor>(new AnalysisModelDescriptor());
    }
  }
}
