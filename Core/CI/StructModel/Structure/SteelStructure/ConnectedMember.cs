using CI.DataModel;

namespace CI.StructModel.Structure.SteelStructure
{
  public class ConnectedMember : IConnectedMember
  {
    public ConnectedMember(IConnectionPoint connectionPoint)
    {
      ConnectionPoint = connectionPoint;
    }

    public IConnectionPoint ConnectionPoint { get; }

    public IModelItem Member { get; set; }

    public bool IsBearing { get; set; }

    public bool IsContinuous { get; set; }

    public int LocationFlag { get; private set; }

    public void SetLocationFlag(int locationFlag)
    {
      LocationFlag = locationFlag;
    }

    public IModelItem GetDesignMember()
    {
      return Member;
    }
  }
}
