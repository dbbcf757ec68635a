using System.Configuration;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.Diagnostics;
using Pelvilor.Common.Configuration;

namespace Pelvilor.Common.Properties
{
    [CompilerGenerated()]
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.8.1.0")]
    public sealed class SharedSettings : ApplicationSettingsBase
    {
        private static SharedSettings defaultInstance = ((SharedSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new SharedSettings())));

        public static SharedSettings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [UserScopedSetting()]
        [SettingsProviderAttribute(typeof(SharedSettingsProvider))]
        [DebuggerNonUserCode()]
        [DefaultSettingValue("")]
        public string UICulture
        {
            get
            {
                return ((string)(this["UICulture"]));
            }
            set
            {
                this["UICulture"] = value;
            }
        }
    }
}
