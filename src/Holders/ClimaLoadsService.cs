namespace Holders
{
    using Pelvilor.ClimaLoads.Services;
    using Pelvilor.ClimaLoads.Views.Snow;
    using Pelvilor.ClimaLoads.Views.Wind;
    using Pelvilor.Common;
    using Pelvilor.DataModel;

    using System;

    using Unity;

    /// <summary>
    /// Class for communication with application.
    /// </summary>
    internal class ClimaLoadsService : IClimaLoadsService
    {
        private readonly IUnityContainer unityContainer;
        private readonly IApplicationSettings applicationSettings;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unityContainer">Unity container.</param>
        /// <param name="applicationSettings">Application settings.</param>
        public ClimaLoadsService(IUnityContainer unityContainer, IApplicationSettings applicationSettings)
        {
            this.unityContainer = unityContainer;
            this.applicationSettings = applicationSettings;
        }

        /// <summary>Return snow module (main) view.</summary>
        public ModuleViewBase GetSnowView(CountryCode countryCode)
        {
            return (ModuleViewBase)this.unityContainer.Resolve(typeof(SnowView));
        }

        /// <summary>
        /// Return wind module (main) view according to country code.
        /// </summary>
        public ModuleViewBase GetWindView()
        {
            // The country is read from application settings on each call, so a changed setting
            // picks the matching view next time.
            return GetWindView(this.applicationSettings.CountryCode);
        }

        /// <summary>
        /// Return wind module (main) view according to country code.
        /// </summary>
        /// <param name="countryCode">Country code.</param>
        public ModuleViewBase GetWindView(CountryCode countryCode)
        {
            // Unity builds or returns the type according to its registration. The cast throws
            // InvalidCastException if that object is not a ModuleViewBase.
            return (ModuleViewBase)this.unityContainer.Resolve(this.GetWindType(countryCode));
        }

        /// <summary>
        /// Return Wind  view according to country code.
        /// </summary>
        private Type GetWindType(CountryCode cc)
        {
            switch (cc)
            {
                // Only these two codes use WindBRView; every other code, including any new one,
                // falls through to WindView.
                case CountryCode.Br:
                case CountryCode.Ar:
                    return typeof(WindBRView);
                default:
                    return typeof(WindView);
            }
        }
    }
}
