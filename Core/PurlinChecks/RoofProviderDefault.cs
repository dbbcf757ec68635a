using System.Collections.Generic;
using Pelvilor.CalcController.Combinations;
using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// Combination rows of the roof presets (ULS factors after altitude and ψ0) (PresetExtensions); CZ and EN take it as it is, the other countries
    /// of the family derive from it.
    /// </summary>
    internal class RoofProviderDefault : CombiProvider
    {
        public override CountryCode CountryCode => CountryCode.CZ;

        protected override IList<float[]> GetSlsUdpCombinations()
        {
            return PresetExtensions.GetBaseRows();
        }

        protected override IList<float[]> GetSlsWuplCombinations()
        {
            return PresetExtensions.GetFlatProfile();
        }

        protected override IList<float[]> GetUlsUdpCombinations(double altitude, float psi0)
        {
            return PresetExtensions.BuildScaledProfiles(altitude, psi0);
        }

        protected override IList<float[]> GetUlsWuplCombinations()
        {
            return PresetExtensions.GetHeavyProfile();
        }

        protected override IList<float[]> GetUlsAcExsdCombinations()
        {
            return PresetExtensions.GetPairedProfiles();
        }

        protected override IList<float[]> GetUlsAcExsfCombinations()
        {
            return PresetExtensions.GetLightProfile();
        }

        protected override IList<float[]> GetSpecialUdpCombinations()
        {
            return PresetExtensions.GetBaseRows();
        }

        protected override IList<float[]> GetUlsUdpAccidental_1Combinations(float psi0)
        {
            return PresetExtensions.GetExtendedProfile();
        }

        protected override IList<float[]> GetUlsUdpAccidental_2Combinations(float psi0)
        {
            return PresetExtensions.GetTrailingProfile();
        }
    }
}
