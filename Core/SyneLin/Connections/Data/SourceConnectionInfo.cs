using System.Collections.Generic;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// What a template needs of its source connection: the materials, cross-sections and members it uses.
  /// </summary>
  public class SourceConnectionInfo
  {
    public MaterialsInTemplate MaterialsInTemplate { get; set; } = new MaterialsInTemplate();

    public List<CrossSectionInTemplate> MaterialsCrossSection { get; set; } = new List<CrossSectionInTemplate>();

    public List<MemberInTemplate> MaterialsMember { get; set; } = new List<MemberInTemplate>();

    public List<CrossSectionInTemplate> CrossSections => MaterialsCrossSection;
  }
}
