/*
 * Lists the purlin modules; IPurlinsTabPageService.GetViewByModule takes one of these values to
 * return that module's view.
 */
using Pelvilor.Common;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using Pelvilor.Purlins.Services;
using Pelvilor.Resources;
using System.Windows;
using Unity;

namespace Pelvilor.Purlins.Project
{
    public enum Modules
    {
        SameSpans,
        VariableSpans,
        BiaxialBending,
        EavesPurlin,
        Cantilever,
        SnowAccumulationModule,
        WindModule,
        SideRails,
        TG
    }
}
