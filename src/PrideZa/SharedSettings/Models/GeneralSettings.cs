/*
 * Object tree for general settings. GeneralSettings is the root, then come sections, then groups,
 * and the leaf properties hold unit settings, colors, numbers, flags and bytes. A leaf's property
 * path matches the form of a settings Key: WindowsUserProvider looks up
 * "Customization/Localization/Logo@01", which follows
 * GeneralSettings.Customization.Localization.Logo. Apart from Scene3d.ToString, every type here is
 * plain get/set data with no logic.
 */
using PrideZa.SharedSettings.Attributes;

namespace PrideZa.SharedSettings.Models;

/// <summary>
/// Implementing IRoot, along with the implicit parameterless constructor, lets this type serve as
/// TRoot for UnitSystemFactoryProvider, which requires IRoot and new().
/// </summary>
public class GeneralSettings : IRoot
{
    public Customization Customization { get; set; }
    public NewProjectDefaults NewProjectDefaults { get; set; }
    public PresentationUnits PresentationUnits { get; set; }
    public ApplicationUnits ApplicationUnits { get; set; }
    public Graphics Graphics { get; set; }
    public AdvancedSettings AdvancedSettings { get; set; }
}

public class Customization
{
    public Localization Localization { get; set; }
}

public class NewProjectDefaults
{
    public InitialSettings InitialSettings { get; set; }
}

public class PresentationUnits
{
    public Main Main { get; set; }
    public Material Material { get; set; }
    public Results Results { get; set; }
}

public class Graphics
{
    public Colors Colors { get; set; }
    public ResultsPresentation ResultsPresentation { get; set; }
    public Scene3d Scene3d { get; set; }
}

public class ApplicationUnits
{
    public NewEntityRounding NewEntityRounding { get; set; }
    public ControllerIncrements ControllerIncrements { get; set; }
}

public class Localization
{
    [CurrentVersion(4)]
    public string Language { get; set; }
    public string DefaultProjectFolder { get; set; }
    public CI.Units.EUnitSystem DefaultUnitSystem { get; set; }
    /// <summary>
    /// These are raw image bytes. When WindowsUserProvider writes an entry under this path, it also
    /// copies the bytes to the PNG file from CustomerLogoHelpers.GetCustomerLogoFilePath.
    /// </summary>
    public byte[] Logo { get; set; }
}

public class InitialSettings
{
    /// <summary>
    /// Steel and concrete codes are stored separately because Codes has a distinct member per
    /// material for some regions. CodesExtensions.GetCodeSteel and GetCodeConcrete derive each one
    /// from a CountryCode.
    /// </summary>
    public Codes SteelCode { get; set; }
    
    /// <summary>
    /// ConcreteCode carries CurrentVersion 2, unlike the untagged SteelCode beside it.
    /// </summary>
    [CurrentVersion(2)]
    public Codes ConcreteCode { get; set; }
    /// <summary>
    /// SubcodesExtensions turns subcodes into steel code editions or Eurocode national annexes,
    /// depending on the subcode.
    /// </summary>
    public Subcodes SteelSubcode { get; set; }
    public Subcodes ConcreteSubcode { get; set; }
}

public class AdvancedSettings
{
    public DeveloperMode DeveloperMode { get; set; }
}

/// <summary>
/// Holds general-purpose display units, each one a UnitSettingItem; Material and Results group the
/// units for material properties and analysis output.
/// </summary>
public class Main
{
    public CI.Units.UnitSettingItem LengthStructure { get; set; }
    public CI.Units.UnitSettingItem LengthCrossSection { get; set; }
    public CI.Units.UnitSettingItem PlateOrWeldThickness { get; set; }
    public CI.Units.UnitSettingItem Angle { get; set; }
    public CI.Units.UnitSettingItem Force { get; set; }
    public CI.Units.UnitSettingItem Moment { get; set; }
    public CI.Units.UnitSettingItem Stress { get; set; }
    public CI.Units.UnitSettingItem Temperature { get; set; }
    public CI.Units.UnitSettingItem Coefficient { get; set; }
    public CI.Units.UnitSettingItem Curvature { get; set; }
    public CI.Units.UnitSettingItem Time { get; set; }
    public CI.Units.UnitSettingItem ShortTime { get; set; }
    public CI.Units.UnitSettingItem RelativeHumidity { get; set; }
}

public class Material
{
    public CI.Units.UnitSettingItem Mass { get; set; }
    public CI.Units.UnitSettingItem UnitWeight { get; set; }
    public CI.Units.UnitSettingItem CoefficientOfThermalExpansion { get; set; }
    public CI.Units.UnitSettingItem ThermalConductivity { get; set; }
    public CI.Units.UnitSettingItem SpecificHeat { get; set; }
    public CI.Units.UnitSettingItem HeatTransferConvection { get; set; }
}

public class Results
{
    public CI.Units.UnitSettingItem Displacement { get; set; }
    public CI.Units.UnitSettingItem Rotation { get; set; }
    public CI.Units.UnitSettingItem SteelStrain { get; set; }
    public CI.Units.UnitSettingItem ConcreteStrain { get; set; }
    public CI.Units.UnitSettingItem CrackWidth { get; set; }
    public CI.Units.UnitSettingItem AxialStiffness { get; set; }
    public CI.Units.UnitSettingItem FlexuralStiffness { get; set; }
    public CI.Units.UnitSettingItem RotationalStiffness { get; set; }
    public CI.Units.UnitSettingItem ReinforcementRatio { get; set; }
    public CI.Units.UnitSettingItem Utilization { get; set; }
    public CI.Units.UnitSettingItem ReinforcementSlip { get; set; }
}

/// <summary>
/// Holds numeric rounding steps for new entities. Other entities use a preferred-rounding setting
/// instead of a single number.
/// </summary>
public class NewEntityRounding
{
    public double PlateDimensions { get; set; }
    public double PlateThickness { get; set; }
    public double BoltSpacing { get; set; }
    public double WeldSize { get; set; }
    public CI.ApplicationSettings.PreDesign.PreferredRounding OtherEntityRounding { get; set; }
}

public class ControllerIncrements
{
    public double WeldSize { get; set; }
}

/// <summary>
/// Holds display colors for the 3D scene. The background is given as separate top and bottom
/// colors.
/// </summary>
public class Colors
{
    public System.Drawing.Color BackgroundTop { get; set; }
    public System.Drawing.Color BackgroundBottom { get; set; }
    public System.Drawing.Color Members { get; set; }
    public System.Drawing.Color Plates { get; set; }
    public System.Drawing.Color Bolts { get; set; }
    public System.Drawing.Color Welds { get; set; }
    public System.Drawing.Color Concrete { get; set; }
    public System.Drawing.Color Wall { get; set; }
    public System.Drawing.Color Timber { get; set; }
    public System.Drawing.Color CurrentSelection { get; set; }
    public System.Drawing.Color ConcreteSupports { get; set; }
    public System.Drawing.Color SteelSupports { get; set; }
    public System.Drawing.Color ConcreteLoad { get; set; }
    public System.Drawing.Color SteelLoad { get; set; }
    public System.Drawing.Color LeaderLine { get; set; }
    public System.Drawing.Color ReinforcementBars { get; set; }
    public System.Drawing.Color ReinforcementStirrups { get; set; }
    public System.Drawing.Color Tendon { get; set; }
    public System.Drawing.Color BearingPlates { get; set; }
}

public class ResultsPresentation
{
    public PaletteReinforcementType PaletteReinforcementType { get; set; }
    public int PaletteFontSize { get; set; }
}

/// <summary>
/// Holds rendering options. Sampling and RendererType come from the graphics service setup types.
/// </summary>
public class Scene3d
{
    public bool UseHardwareAcceleration { get; set; }
    public bool EnableAntialiasing { get; set; }
    public GALVENO.Services.Common.Setup.Sampling AntialiasingSampleNumber { get; set; }
    public bool ShadeVisibility { get; set; }
    public bool Use1dTextures { get; set; }
    public bool ModeForIncompatibleGraphicAdapters { get; set; }
    public GALVENO.Services.Common.Setup.RendererType Standard3dGraphics { get; set; }

    /// <summary>
    /// Produces one "Name: value" line per property, each ended by AppendLine's newline, for
    /// example "UseHardwareAcceleration: True". Enum values print their member names.
    /// </summary>
    public override string ToString()
    {
        var sb = new System.Text.StringBuilder();
        sb.AppendLine($"UseHardwareAcceleration: {UseHardwareAcceleration}");
        sb.AppendLine($"EnableAntialiasing: {EnableAntialiasing}");
        sb.AppendLine($"AntialiasingSampleNumber: {AntialiasingSampleNumber}");
        sb.AppendLine($"ShadeVisibility: {ShadeVisibility}");
        sb.AppendLine($"Use1dTextures: {Use1dTextures}");
        sb.AppendLine($"ModeForIncompatibleGraphicAdapters: {ModeForIncompatibleGraphicAdapters}");
        sb.AppendLine($"Standard3dGraphics: {Standard3dGraphics}");
        return sb.ToString();
    }
}

/// <summary>
/// Holds one flag; TabActive is its only setting.
/// </summary>
public class DeveloperMode
{
    public bool TabActive { get; set; }
}
