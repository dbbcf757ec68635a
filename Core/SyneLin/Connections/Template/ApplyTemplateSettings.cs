namespace SyneLin.Connections.Template
{
  /// <summary>
  /// The defaults a template is applied with: the plate and weld materials and the cleats' and
  /// stiffening members' cross-sections ("#id" of the connection's items, or library names), and
  /// whether the template's own materials are kept. It gives the connection builder no settings
  /// text of its own.
  /// </summary>
  public class ApplyTemplateSettings : IApplyTemplateSettings
  {
    public string PlateMaterial { get; set; }

    public string WeldMaterial { get; set; }

    public string ProfileName { get; set; }

    public string StiffMemberCrossSectionName { get; set; }

    public bool UseMatFromOrigin { get; set; }

    public string AdditionalSettingsText { get; set; }

    public string EndpointSettingsText { get; set; }

    public string AdditionalAddedMembersSettingsText { get; set; }

    public string AdditionalCleatsSettingsText { get; set; }
  }
}
