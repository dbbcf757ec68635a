using System.Drawing;
using CI.ApplicationSettings.PreDesign;
using CI.Units;
using GALVENO.Services.Common.Setup;
using PrideZa.SharedSettings.Helpers;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings.Providers
{
    /// <summary>
    /// The general settings a new user starts with, in metric or imperial units. The metric units are
    /// the program's own defaults (055's DefaultUnits setting); the imperial ones are their US
    /// customary twins.
    /// </summary>
    internal static class GeneralSettingsDefaults
    {
        internal static GeneralSettings Create(EUnitSystem unitSystem)
        {
            bool metric = unitSystem == EUnitSystem.METRIC;
            UnitSettingItem U(string key, string metricSign, string imperialSign, int decimals, UnitFormat format = UnitFormat.Decimal)
                => new UnitSettingItem { Key = key, Sign = metric ? metricSign : imperialSign, Decimals = decimals, Format = format };

            return new GeneralSettings
            {
                Customization = new Customization
                {
                    Localization = new Localization
                    {
                        Language = "en-US",
                        DefaultProjectFolder = string.Empty,
                        DefaultUnitSystem = unitSystem,
                        Logo = CustomerLogoHelpers.GetDefaultLogo(),
                    },
                },
                NewProjectDefaults = new NewProjectDefaults
                {
                    InitialSettings = new InitialSettings
                    {
                        SteelCode = metric ? Codes.EuSteel : Codes.UsSteel,
                        ConcreteCode = metric ? Codes.EuConcrete : Codes.UsConcrete,
                        SteelSubcode = metric ? Subcodes.None : Subcodes.Aisc36022Lrfd,
                        ConcreteSubcode = metric ? Subcodes.EuConcrete : Subcodes.None,
                    },
                },
                PresentationUnits = new PresentationUnits
                {
                    Main = new Main
                    {
                        LengthStructure = U("StructLength", "m", "ft", 2),
                        LengthCrossSection = U("CssLength", "mm", "in", metric ? 0 : 2),
                        PlateOrWeldThickness = U("PlateOrWeldThickness", "mm", "in", metric ? 1 : 3),
                        Angle = U("Angle", "°", "°", 1),
                        Force = U("Force", "kN", "kip", 1),
                        Moment = U("Moment", "kNm", "kip-ft", 1),
                        Stress = U("Stress", "MPa", "ksi", 1),
                        Temperature = U("Temperature", "°C", "°F", 0),
                        Coefficient = U("Coefficient", "-", "-", 2),
                        Curvature = U("Curvature", "1/m", "1/ft", 4),
                        Time = U("Time", "d", "d", 1),
                        ShortTime = U("ShortTime", "s", "s", 0),
                        RelativeHumidity = U("RelHumidity", "%", "%", 1),
                    },
                    Material = new Material
                    {
                        Mass = U("Mass", "kg", "lb", 0),
                        UnitWeight = U("UnitWeight", "kg/m3", "lb/ft3", 0),
                        CoefficientOfThermalExpansion = U("TempCoeff", "1e-6/K", "1e-6/°F", 0),
                        ThermalConductivity = U("ThermalConductivity", "W/(m.K)", "BTU/(h.ft.°F)", 2, UnitFormat.Automatic),
                        SpecificHeat = U("SpecificHeat", "kJ/(kg.K)", "BTU/(lb.°F)", 2, UnitFormat.Automatic),
                        HeatTransferConvection = U("HeatTransferConvection", "W/(m2.K)", "BTU/(h.ft2.°F)", 2, UnitFormat.Automatic),
                    },
                    Results = new Results
                    {
                        Displacement = U("Deflection", "mm", "in", metric ? 1 : 2),
                        Rotation = U("Rotation", "mrad", "mrad", 1),
                        SteelStrain = U("StrainSteel", "%", "%", 1),
                        ConcreteStrain = U("Strain", "1e-4", "1e-4", 1),
                        CrackWidth = U("CrackWidth", "mm", "in", 3),
                        AxialStiffness = U("AxialStiffness", "MN", "kip", 0),
                        FlexuralStiffness = U("FlexStiffness", "MNm2", "kip-ft2", 0),
                        RotationalStiffness = U("RotationalStiffness", "MNm/rad", "kip-ft/rad", 1),
                        ReinforcementRatio = U("ReinfRatio", "%", "%", 2),
                        Utilization = U("CheckValue", "%", "%", 1),
                        ReinforcementSlip = U("ReinforcementSlip", "mm", "in", 3),
                    },
                },
                ApplicationUnits = new ApplicationUnits
                {
                    NewEntityRounding = new NewEntityRounding
                    {
                        PlateDimensions = metric ? 0.005 : 0.00635,
                        PlateThickness = metric ? 0.001 : 0.0015875,
                        BoltSpacing = metric ? 0.005 : 0.00635,
                        WeldSize = metric ? 0.001 : 0.0015875,
                        OtherEntityRounding = metric ? PreferredRounding.EuropeanUnits : PreferredRounding.Imperial,
                    },
                    ControllerIncrements = new ControllerIncrements { WeldSize = metric ? 0.001 : 0.0015875 },
                },
                Graphics = new Models.Graphics
                {
                    Colors = new Colors
                    {
                        BackgroundTop = Color.White,
                        BackgroundBottom = Color.LightSteelBlue,
                        Members = Color.SteelBlue,
                        Plates = Color.SlateGray,
                        Bolts = Color.DimGray,
                        Welds = Color.DarkOrange,
                        Concrete = Color.LightGray,
                        Wall = Color.Tan,
                        Timber = Color.BurlyWood,
                        CurrentSelection = Color.Magenta,
                        ConcreteSupports = Color.Gray,
                        SteelSupports = Color.DarkBlue,
                        ConcreteLoad = Color.DarkRed,
                        SteelLoad = Color.Red,
                        LeaderLine = Color.Black,
                        ReinforcementBars = Color.DarkGreen,
                        ReinforcementStirrups = Color.ForestGreen,
                        Tendon = Color.Purple,
                        BearingPlates = Color.DarkSlateGray,
                    },
                    ResultsPresentation = new ResultsPresentation { PaletteReinforcementType = PaletteReinforcementType.Discrete, PaletteFontSize = 12 },
                    Scene3d = new Scene3d
                    {
                        UseHardwareAcceleration = true,
                        EnableAntialiasing = true,
                        AntialiasingSampleNumber = Sampling.Four,
                        ShadeVisibility = true,
                        Use1dTextures = true,
                        ModeForIncompatibleGraphicAdapters = false,
                        Standard3dGraphics = RendererType.DirectX,
                    },
                },
                AdvancedSettings = new AdvancedSettings { DeveloperMode = new DeveloperMode { TabActive = false } },
            };
        }
    }
}
