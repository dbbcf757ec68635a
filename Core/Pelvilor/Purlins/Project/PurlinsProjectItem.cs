using System;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.Purlins.Project
{
    /// <summary>
    /// Project item of the Purlins product; Info.Module names the module, which picks the data
    /// type, the settings and the file extension.
    /// </summary>
    public class PurlinsProjectItem : ProjectItemBase
    {
        public PurlinsProjectItem(Modules module) : this(module.ToString())
        {
        }

        public PurlinsProjectItem(string module)
        {
            Info = new ProjectInfo { Product = ProductCategory.Purlins, Module = module };
        }

        /// <summary>
        /// Enum.Parse throws if Info.Module is null or not a Modules member name.
        /// </summary>
        public Modules Module => (Modules)Enum.Parse(typeof(Modules), Info.Module);

        /// <summary>
        /// The country of the stored data, which opens the module's tab.
        /// </summary>
        public CountryCode Country => Data switch
        {
            SameSpanData data => data.CountryCode,
            VariableSpanData data => data.CountryCode,
            _ => throw new NotSupportedException(),
        };

        public override Type GetDataType() => Module switch
        {
            Modules.SameSpans => typeof(SameSpanData),
            Modules.VariableSpans => typeof(VariableSpanData),
            Modules.EavesPurlin => typeof(EavesData),
            _ => throw new NotSupportedException(),
        };

        public override object CalculationSettings() => Data switch
        {
            SameSpanData data => data.CalculationSettings,
            VariableSpanData data => data.CalculationSettings,
            EavesData data => data.CalculationSettings,
            _ => throw new NotSupportedException(),
        };

        public override object CalculationSettingsDefault() => Module switch
        {
            Modules.SameSpans or Modules.VariableSpans => SameSpanDataCalculationSettings.Default,
            Modules.EavesPurlin => EavesCalculationSettings.Default,
            _ => throw new NotSupportedException(),
        };

        /// <summary>
        /// The numbered extensions follow the order of Modules (BiaxialBending's .pfdp3 is not opened).
        /// </summary>
        public override string GetExtension() => Module switch
        {
            Modules.SameSpans => ProjectExtension.evlatra1,
            Modules.VariableSpans => ProjectExtension.evlatra2,
            Modules.BiaxialBending => ProjectExtension.evlatra3,
            Modules.EavesPurlin => ProjectExtension.evlatra4,
            Modules.Cantilever => ProjectExtension.evlatra5,
            _ => throw new NotSupportedException(),
        };
    }
}
