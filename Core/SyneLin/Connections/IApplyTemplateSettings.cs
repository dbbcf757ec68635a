namespace SyneLin.Connections
{
  /// <summary>
  /// What a user sets when a template is applied: settings text for the template, its end points,
  /// its added members and its cleats.
  /// </summary>
  public interface IApplyTemplateSettings
  {
    string AdditionalSettingsText { get; }

    string EndpointSettingsText { get; }

    string AdditionalAddedMembersSettingsText { get; }

    string AdditionalCleatsSettingsText { get; }

    bool AdditionalSettingsIsEmpty() => string.IsNullOrEmpty(AdditionalSettingsText) && string.IsNullOrEmpty(EndpointSettingsText) && string.IsNullOrEmpty(AdditionalAddedMembersSettingsText) && string.IsNullOrEmpty(AdditionalCleatsSettingsText);
  }
}
