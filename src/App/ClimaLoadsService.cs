/*
 * Resolves module views through the Unity container and casts each result to ModuleViewBase; the
 * parameterless wind overload uses the country code from application settings.
 */
using Pelvilor.ClimaLoads.Services;
using Pelvilor.ClimaLoads.Views.Snow;
using Pelvilor.ClimaLoads.Views.Wind;
using Pelvilor.Common;
using Pelvilor.DataModel;
using System;
using Unity;
using Unity.Resolution;

namespace App
{
    internal class ClimaLoadsService : IClimaLoadsService
    {
        private readonly IApplicationSettings applicationSettings;
        private readonly IUnityContainer container;

        public ClimaLoadsService(IUnityContainer container, IApplicationSettings applicationSettings)
        {
            this.container = container;
            this.applicationSettings = applicationSettings;
        }
        public ModuleViewBase GetSnowView(CountryCode countryCode)
        {          
            // The country code is not consulted, so every country gets SnowView.
            return (ModuleViewBase)container.Resolve(typeof(SnowView));
        }
        public ModuleViewBase GetWindView()
        {
            return this.GetWindView(applicationSettings.CountryCode);
        }

        public ModuleViewBase GetWindView(CountryCode countryCode)
        {
            // The cast throws InvalidCastException if the resolved object does not derive from
            // ModuleViewBase.
            return (ModuleViewBase)container.Resolve(this.GetWindModuleType(countryCode));
        }

        private Type GetWindModuleType(CountryCode countryCode)
        {
            // Brazil and Australia share WindBRView; any other country code falls through to
            // WindView.
            if (countryCode == CountryCode.Brazil || countryCode == CountryCode.Australia)
            {
                return typeof(WindBRView);
            }
            else
            {
                return typeof(WindView);
            }
        }
    }
}
