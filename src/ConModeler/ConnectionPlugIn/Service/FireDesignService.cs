/*
 * Builds a steel fire design object from three separate strategies, one each for bolts, welds and
 * plates. Each strategy is chosen from the fire settings that Reset takes from the application
 * settings. The settings are only read when isFire is true. Otherwise every part gets its no-fire
 * strategy. Each request creates new strategy instances, and nothing is cached between calls.
 */
namespace ConModeler.ConnectionPlugIn.Service
{
    using CI.ApplicationSettings;
    using CI.ApplicationSettings.FireDesign;
    using CI.ProjectData;
    using GALVENO.Services.Steel.FireDesign;
    using PrideZa.ConnectionChecks.Service.SteelFire;

    /// <summary>
    /// Service to find right fire design strategy.
    /// </summary>
    public class FireDesignService : IFireDesignService
    {
        /// <summary>
        /// This is set only by Reset. After the parameterless constructor it stays null, so Reset
        /// must supply settings before GetFireDesignService(true) is called.
        /// </summary>
        public ISteelFireDesignSettings FireDesignSettings { get; private set; }

        /// <inheritdoc />
        public FireDesignService()
        {
            // Building with isFire false reads no settings, so this works even though
            // FireDesignSettings is still null. The result is discarded.
            this.CreateFireDesignService(false);
        }

        /// <inheritdoc />
        public FireDesignService(IAppSettings appSettings)
        {
            this.Reset(appSettings);
        }

        /// <inheritdoc />
        public void Reset(IAppSettings appSettings)
        {
            // A null appSettings leaves the property null through the null-conditional call. A
            // settings object of any other type makes the cast throw InvalidCastException.
            this.FireDesignSettings = (ISteelFireDesignSettings)appSettings?.GetSettings(SettingsType.Fire);
        }

        /// <inheritdoc />
        public ISteelFireDesign GetFireDesignService(bool isFire)
        {
            return this.CreateFireDesignService(isFire);
        }

        private ISteelFireDesign CreateFireDesignService(bool isFire)
        {
            // The three strategies are chosen independently. With fire on, bolts and plates can
            // therefore follow different degradation types.
            return new SteelFireDesign(this.GetBoltStrategy(isFire), this.GetWeldStrategy(isFire), this.GetPlateStrategy(isFire));
        }

        private IBoltStrategy GetBoltStrategy(bool isFire)
        {
            if (isFire)
            {
                // ECEN, AISC and CSA each map to their own bolt strategy. Any other degradation
                // value falls through to the no-fire strategy.
                if (this.FireDesignSettings.MaterialDegradationBolts == SteelMaterialDegradationType.MatDegECEN)
                {
                    return new BoltStrategyECEN();
                }
                else if (this.FireDesignSettings.MaterialDegradationBolts == SteelMaterialDegradationType.MatDegAISC)
                {
                    return new BoltStrategyAISC();
                }
                else if (this.FireDesignSettings.MaterialDegradationBolts == SteelMaterialDegradationType.MatDegCSA)
                {
                    return new BoltStrategyCSA();
                }
            }

            return new BoltStrategyNoFireDesign();
        }

        private IWeldStrategy GetWeldStrategy(bool isFire)
        {
            // Welds have a fire strategy only for ECEN. An AISC or CSA setting still gives
            // WeldStrategyNoFireDesign.
            if (isFire && this.FireDesignSettings.MaterialDegradationWelds == SteelMaterialDegradationType.MatDegECEN)
            {
                return new WeldStrategyECEN();
            }

            return new WeldStrategyNoFireDesign();
        }

        private IPlateStrategy GetPlateStrategy(bool isFire)
        {
            if (isFire)
            {
                // This uses the same three-way mapping as bolts, but reads the steel plate
                // setting. Any unlisted value falls back to the no-fire plate strategy.
                if (this.FireDesignSettings.MaterialDegradationSteelPlates == SteelMaterialDegradationType.MatDegECEN)
                {
                    return new PlateStrategyECEN();
                }
                else if (this.FireDesignSettings.MaterialDegradationSteelPlates == SteelMaterialDegradationType.MatDegAISC)
                {
                    return new PlateStrategyAISC();
                }
                else if (this.FireDesignSettings.MaterialDegradationSteelPlates == SteelMaterialDegradationType.MatDegCSA)
                {
                    return new PlateStrategyCSA();
                }
            }

            return new PlateStrategyNoFireDesign();
        }
    }
}
