using CI.DataModel;

namespace CI.StructModel.Structure
{
  public class HingeElement1D : ModelItem, IHingeElement1D
  {
    public HingeTypeInDirrection HingeTypeRY { get; set; }

    public HingeTypeInDirrection HingeTypeRZ { get; set; }

    public double InitialStiffnessRY { get; set; }
  }
}
