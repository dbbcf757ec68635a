using CI.StructModel.Libraries.CrossSection;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A part of a connection made of a cross-section (a member).
  /// </summary>
  public interface IConnectedPart : IConnectionPart
  {
    ICrossSection CrossSection { get; set; }
  }
}
