namespace Pelvilor.Common.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.5.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<ArrayOfUnitSettingItem xmlns:xsi=" +
            "\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema" +
            "\">\r\n  <UnitSettingItem>\r\n    <Key>StructLength</Key>\r\n    <Sign>m</Sign>\r\n    <Decimals>" +
            "2</Decimals>\r\n    <Format>Decimal</Format>\r\n  </UnitSettingItem>\r\n  <UnitSettingItem>" +
            "\r\n    <Key>CssLength</Key>\r\n    <Sign>mm</Sign>\r\n    <Decimals>0</Decimals>\r\n    <Format" +
            ">Decimal</Format>\r\n  </UnitSettingItem>\r\n  <UnitSettingItem>\r\n    <Key>PlateOrWeldThick" +
            "ness</Key>\r\n    <Sign>mm</Sign>\r\n    <Decimals>1</Decimals>\r\n    <Format>Decimal</Format>\r" +
            "\n  </UnitSettingItem>\r\n  <UnitSettingItem>\r\n    <Key>Angle</Key>\r\n    <Sign>°</Sign>\r\n   " +
            " <Decimals>1</Decimals>\r\n    <Format>Decimal</Format>\r\n  </UnitSettingItem>\r\n  <UnitSettin" +
            "gItem>\r\n    <Key>Force</Key>\r\n    <Sign>kN</Sign>\r\n    <Decimals>1</Decimals>\r\n    <Forma" +
            "t>Decimal</Format>\r\n  </UnitSettingItem>\r\n  <UnitSettingItem>\r\n    <Key>Moment</Key>\r\n " +
            "   <Sign>kNm</Sign>\r\n    <Decimals>1</Decimals>\r\n    <Format>Decimal</Format>\r\n  </UnitSett" +
            "ingItem>\r\n  <UnitSettingItem>\r\n    <Key>Stress</Key>\r\n    <Sign>MPa</Sign>\r\n    <Decimals>" +
            "1</Decimals>\r\n    <Format>Decimal</Format>\r\n  </UnitSettingItem>\r\n  <UnitSettingItem>\r\n " +
            "   <Key>Temperature</Key>\r\n    <Sign>°C</Sign>\r\n    <Decimals>0</Decimals>\r\n    <Format>Dec" +
            "imal</Format>\r\n  </UnitSettingItem>\r\n  <UnitSettingItem>\r\n    <Key>Time</Key>\r\n    <Sign>d</" +
            "Sign>\r\n    <Decimals>1</Decimals>\r\n    <Format>Decimal</Format>\r\n  </UnitSettingItem>\r\n  <U" +
            "nitSettingItem>\r\n    <Key>Coefficient</Key>\r\n    <Sign>-</Sign>\r\n    <Decimals>2</Decimals>\r" +
            "\n    <Format>Decimal</Format>\r\n  </UnitSettingItem>\r\n  <UnitSettingItem>\r\n    <Key>RelHumid" +
            "ity</Key>\r\n    <Sign>%</Sign>\r\n    <Decimals>1</Decimals>\r\n    <Format>Decimal</Format>\r\n  <" +
            "/UnitSettingItem>\r\n  <UnitSettingItem>\r\n    <Key>Mass</Key>\r\n    <Sign>kg</Sign>\r\n    <Decim" +
            "als>0</Decimals>\r\n    <Format>Decimal</Format>\r\n  </UnitSettingItem>\r\n  <UnitSettingItem>" +
            "\r\n    <Key>UnitWeight</Key>\r\n    <Sign>kg/m3</Sign>\r\n    <Decimals>0</Decimals>\r\n    <Forma" +
            "t>Decimal</Format>\r\n  </UnitSettingItem>\r\n  <UnitSettingItem>\r\n    <Key>TempCoeff</Key>\r\n  " +
            "  <Sign>1e-6/K</Sign>\r\n    <Decimals>0</Decimals>\r\n    <Format>Decimal</Format>\r\n  </UnitSet" +
            "tingItem>\r\n  <UnitSettingItem>\r\n    <Key>Deflection</Key>\r\n    <Sign>mm</Sign>\r\n    <Decimal" +
            "s>1</Decimals>\r\n    <Format>Decimal</Format>\r\n  </UnitSettingItem>\r\n  <UnitSettingItem>\r\n " +
            "   <Key>Rotation</Key>\r\n    <Sign>mrad</Sign>\r\n    <Decimals>1</Decimals>\r\n    <Format>Decima" +
            "l</Format>\r\n  </UnitSettingItem>\r\n  <UnitSettingItem>\r\n    <Key>Strain</Key>\r\n    <Sign>1e-" +
            "4</Sign>\r\n    <Decimals>1</Decimals>\r\n    <Format>Decimal</Format>\r\n  </UnitSettingItem>\r\n " +
            " <UnitSettingItem>\r\n    <Key>StrainSteel</Key>\r\n    <Sign>%</Sign>\r\n    <Decimals>1</Decimals>" +
            "\r\n    <Format>Decimal</Format>\r\n  </UnitSettingItem>\r\n  <UnitSettingItem>\r\n    <Key>Curvatu" +
            "re</Key>\r\n    <Sign>1/m</Sign>\r\n    <Decimals>4</Decimals>\r\n    <Format>Decimal</Format>\r\n  " +
            "</UnitSettingItem>\r\n  <UnitSettingItem>\r\n    <Key>CrackWidth</Key>\r\n    <Sign>mm</Sign>\r\n    <" +
            "Decimals>3</Decimals>\r\n    <Format>Decimal</Format>\r\n  </UnitSettingItem>\r\n  <UnitSettingIt" +
            "em>\r\n    <Key>ReinforcementSlip</Key>\r\n    <Sign>mm</Sign>\r\n    <Decimals>3</Decimals>\r\n    " +
            "<Format>Decimal</Format>\r\n  </UnitSettingItem>\r\n  <UnitSettingItem>\r\n    <Key>AxialStiffnes" +
            "s</Key>\r\n    <Sign>MN</Sign>\r\n    <Decimals>0</Decimals>\r\n    <Format>Decimal</Format>\r\n  <" +
            "/UnitSettingItem>\r\n  <UnitSettingItem>\r\n    <Key>FlexStiffness</Key>\r\n    <Sign>MNm2</Sign>" +
            "\r\n    <Decimals>0</Decimals>\r\n    <Format>Decimal</Format>\r\n  </UnitSettingItem>\r\n  <UnitS" +
            "ettingItem>\r\n    <Key>ReinfRatio</Key>\r\n    <Sign>%</Sign>\r\n    <Decimals>2</Decimals>\r\n   " +
            " <Format>Decimal</Format>\r\n  </UnitSettingItem>\r\n  <UnitSettingItem>\r\n    <Key>CheckValue</" +
            "Key>\r\n    <Sign>%</Sign>\r\n    <Decimals>1</Decimals>\r\n    <Format>Decimal</Format>\r\n  </UnitS" +
            "ettingItem>\r\n  <UnitSettingItem>\r\n    <Key>ShortTime</Key>\r\n    <Sign>s</Sign>\r\n    <Decimal" +
            "s>0</Decimals>\r\n    <Format>Decimal</Format>\r\n  </UnitSettingItem>\r\n  <UnitSettingItem>\r\n " +
            "   <Key>ThermalConductivity</Key>\r\n    <Sign>W/(m.K)</Sign>\r\n    <Decimals>2</Decimals>\r\n    " +
            "<Format>Automatic</Format>\r\n  </UnitSettingItem>\r\n  <UnitSettingItem>\r\n    <Key>SpecificHea" +
            "t</Key>\r\n    <Sign>kJ/(kg.K)</Sign>\r\n    <Decimals>2</Decimals>\r\n    <Format>Automatic</Forma" +
            "t>\r\n  </UnitSettingItem>\r\n  <UnitSettingItem>\r\n    <Key>RotationalStiffness</Key>\r\n    <Si" +
            "gn>MNm/rad</Sign>\r\n    <Decimals>1</Decimals>\r\n    <Format>Decimal</Format>\r\n  </UnitSettingIt" +
            "em>\r\n</ArrayOfUnitSettingItem>")]
        public string DefaultUnits {
            get {
                return ((string)(this["DefaultUnits"]));
            }
            set {
                this["DefaultUnits"] = value;
            }
        }
    }
}
