using System;

namespace SyneLin.MprlClient.ViewModel
{
  /// <summary>
  /// The user database's sections of one shape, in the library tree.
  /// </summary>
  public class UserMprlTypeTreeItemVM : TreeItemVM
  {
    public UserMprlTypeTreeItemVM(string name, Guid shapeId)
      : base(name, Level.Group, null)
    {
      ShapeId = shapeId;
    }

    public Guid ShapeId { get; }
  }
}
