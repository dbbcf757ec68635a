/*
 * Adds side-rail projects to the application. SideRailsModule registers one singleton tab page
 * service and hooks it up for the Purlins and Steel product categories. SideRailsProjectItem is
 * the saved project type. It sets its product category and file extension, and names
 * SideRailsData2 as its data type. After loading, it upgrades older calculation settings by
 * version number. Outside the talvedex edition, it can also switch off an enabled normal force.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Ioc;
using Prism.Modularity;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.SideRails.Services;
using Pelvilor.SideRails.ViewModels;
using Pelvilor.DataModel.SideRails;
using Pelvilor.Common.Properties;
using PrideZa.Diagnostics;
using Unity;
using Unity.Resolution;

namespace Pelvilor.SideRails
{
    public class SideRailsModule : IModule
    {
        /// <summary>
        /// Prism calls RegisterTypes before this method, so ISideRailsTabPageService can already be
        /// resolved here. Because it is registered as a singleton, Purlins and Steel receive the
        /// same instance.
        /// </summary>
        public void OnInitialized(IContainerProvider containerProvider)
        {
            // Register
            containerProvider.Resolve<IProjectItemDispatcherTabService>()
                .RegisterModuleTabService(ProductCategory.Purlins,
                containerProvider.Resolve<ISideRailsTabPageService>());

            containerProvider.Resolve<IProjectItemDispatcherTabService>()
                .RegisterModuleTabService(ProductCategory.Steel,
                containerProvider.Resolve<ISideRailsTabPageService>());
        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Register
            containerRegistry.RegisterSingleton<ISideRailsTabPageService, SideRailsTabPageService>();


        }
    }

    /// <summary>
    /// Represents a ProjectItem for SideRails Purlins/Steel
    /// </summary>
    public class SideRailsProjectItem : ProjectItemBase
    {
        /// <summary>
        /// A new item starts as Purlins. Other code is expected to change Product for steel items.
        /// </summary>
        public SideRailsProjectItem()
        {
            Info = new ProjectInfo { Product = ProductCategory.Purlins }; // Always set ProductCategory correctly!
        }

        /// <summary>
        /// The module is stored as text in Info.Module. Enum.Parse throws if that text is null or
        /// is not a member name of Modules.
        /// </summary>
        public Modules Module
        {
            get => (Modules)Enum.Parse(typeof(Modules), Info.Module);
            set => Info.Module = value.ToString();
        }

        public override Type GetDataType() => typeof(SideRailsData2);

        public override string GetExtension() => ".pfdsr";

        /// <summary>
        /// The base class runs first, then the upgrade steps run in order. Each step applies only
        /// to data saved below its version number. A version 0 file goes through all three steps,
        /// so its SlendernessLimLower ends up as a copy of the default, not as the array changed in
        /// the first step. Data of any other type is left untouched.
        /// </summary>
        public override void OnDeserialized()
        {
            base.OnDeserialized();
            if (Data is SideRailsData2 data)
            {
                if (data.Version < 1 && data.CalculationSettings?.SlendernessLimLower != null)
                {
#pragma warning disable S1104 // Fields should not have public accessibility
                    data.CalculationSettings.SlendernessLimLower[0] = 1;
#pragma warning disable S1104 // Fields should not have public accessibility
                }
                // ToArray gives the item its own array instead of sharing the default settings'
                // array.
                if (data.Version < 2 && data.CalculationSettings != null)
                {
                    var def = SideRailsCalculationSettings.Default;
                    data.CalculationSettings.Eta = def.Eta.ToArray();
                }
                if (data.Version < 3 && data.CalculationSettings != null)
                {
                    var def = SideRailsCalculationSettings.Default;
                    data.CalculationSettings.SlendernessLimLower = def.SlendernessLimLower.ToArray();
                }
            }
        }

        /// <summary>
        /// This throws if Data is not a SideRailsData2.
        /// </summary>
        public override object CalculationSettings() => ((SideRailsData2)Data).CalculationSettings;

        public override object CalculationSettingsDefault() => SideRailsCalculationSettings.Default;

        /// <summary>
        /// Outside the talvedex edition, an enabled non-zero normal force is switched off and its
        /// property name is returned; the value itself is kept. Otherwise the list is empty.
        /// </summary>
        public override IList<string> OnResetMetSetData()
        {
            if (!CommandLineArgs.Contains("talvedex"))
            {
                var data = Data as SideRailsData2;
                if (data != null && data.IsNormalForceEnabled && data.NormalForce != 0)
                {
                    data.IsNormalForceEnabled = false;
                    return new[] { nameof(SideRailsData2.NormalForce) };
                }
            }
            return new string[0];
        }
    }
}
