namespace GALVENO.UI.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
		
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
		
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
		
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.004")]
        public double HeightTextDimension
        {
            get
            {
                return ((double)(this["HeightTextDimension"]));
            }
            set
            {
                this["HeightTextDimension"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.004")]
        public double DistDimLines
        {
            get
            {
                return ((double)(this["DistDimLines"]));
            }
            set
            {
                this["DistDimLines"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DistDimLinesAuto
        {
            get
            {
                return ((bool)(this["DistDimLinesAuto"]));
            }
            set
            {
                this["DistDimLinesAuto"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FixedTextHeightForDimension
        {
            get
            {
                return ((bool)(this["FixedTextHeightForDimension"]));
            }
            set
            {
                this["FixedTextHeightForDimension"] = value;
            }
        }
    }
}
