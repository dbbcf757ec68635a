using CI.DataModel;

namespace CI.StructModel.Loading
{
  public class LoadGroupEC : ModelItem, ILoadGroupEC
  {
    public LoadGroupType GroupType { get; set; }

    public Relation Relation { get; set; }
  }
}
