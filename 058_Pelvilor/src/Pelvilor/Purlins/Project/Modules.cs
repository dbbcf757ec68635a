using Pelvilor.Common;
using Pelvilor.Common.Code;
using Pelvilor.Common.Code.Messaging;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using Pelvilor.Purlins.Services;
using Pelvilor.Purlins.ViewModels.HelperModules.EavesPurlin;
using Pelvilor.Purlins.ViewModels.HelperModules.SnowAccumulation;
using Pelvilor.Purlins.ViewModels.HelperModules.WindModule;
using Pelvilor.Purlins.ViewModels.SameSpan;
using Pelvilor.Purlins.Views.HelperModules.EavesPurlin;
using Pelvilor.Purlins.Views.HelperModules.SnowAccumulation;
using Pelvilor.Purlins.Views.HelperModules.WindModule;
using Pelvilor.Purlins.Views.SameSpan;
using Pelvilor.Resources;
using System.Windows;
using Unity;

namespace Pelvilor.Purlins.Project
{
    /// <summary>
    /// Design modules; IPurlinsTabPageService.GetViewByModule maps each member to a view. Values
    /// follow declaration order from zero, so inserting or reordering members changes any stored
    /// integer values.
    /// </summary>
    public enum Modules
    {
        SameSpans,
        VariableSpans,
        BiaxialBending,
        EavesPurlin,
        Cantilever,
        SnowAccumulationModule,
        WindModule,
        SideRails
    }
}
