namespace SyneLin.ConnectionHelper
{
  /// <summary>
  /// How a connection is imported from an open model: with or without the wizard, and the design
  /// code (a name of SyneLin.OpenModel.CountryCode) it is checked to.
  /// </summary>
  public class IdeaConImportSettings
  {
    public bool UseWizard { get; set; }

    public bool OnePageWizard { get; set; }

    public bool StartPrideZaApp { get; set; }

    public bool CanChangeDesignCodeInWizard { get; set; }

    public string DesignCode { get; set; }

    /// <summary>True to keep every linear combination; false to evaluate only the critical ones.</summary>
    public bool ExportAllLinearCombination { get; set; }
  }
}
