using CI.DataModel;
using CI.Geometry3D;

namespace SyneLin.ConnectionPresenter.Structure
{
  /// <summary>
  /// A member's cross-section as the 3D view shows it: its shape in the member's system and that system.
  /// </summary>
  public class MemberSectionVM : IModelItem
  {
    public MemberSectionVM(int id, IRegion3D sectionShape, IMatrix44 lcs)
    {
      Id = id;
      SectionShape = sectionShape;
      LCS = lcs;
    }

    public int Id { get; set; }

    public string Name { get; set; }

    public IRegion3D SectionShape { get; }

    public IMatrix44 LCS { get; }
  }
}
