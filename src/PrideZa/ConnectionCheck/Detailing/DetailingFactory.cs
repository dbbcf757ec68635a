/*
 * Chooses the detailing constraints object for a design code. Each code-specific class is built
 * with that code's steel settings, taken from the provider. Each supported code maps to one
 * constraints class, and EN and EN2023 share the EN one.
 */
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using System;

namespace PrideZa.ConnectionCheck.Detailing
{
    public static class DetailingFactory
    {
        public static IDetailingConstraints CreateConstraints(CodeType codeType, ISteelSettingsProvider steelSettingsProvider)
        {
            // steelSettingsProvider.Get is called only for the matched code, so only that code's
            // settings are fetched.
            switch (codeType)
            {
                // EN2023 falls through to EN, so both get the same constraints built from SteelEN
                // settings.
                case CodeType.EN:
                case CodeType.EN2023:
                    return new PrideZa.ConnectionCheck.CodeSpecificCalculations.EN.DetailingConstraintsEN(steelSettingsProvider.Get<SteelEN>());
                case CodeType.AISC:
                    return new PrideZa.ConnectionCheck.CodeSpecificCalculations.AISC.DetailingConstraintsAISC(steelSettingsProvider.Get<SteelUS>());
                case CodeType.CSA:
                    return new PrideZa.ConnectionCheck.CodeSpecificCalculations.CAN.DetailingConstraintsCISC(steelSettingsProvider.Get<SteelCAN>());
                case CodeType.AS:
                    return new PrideZa.ConnectionCheck.CodeSpecificCalculations.AUS.DetailingConstraintsAUS(steelSettingsProvider.Get<SteelAUS>());
                case CodeType.SNIP:
                    return new PrideZa.ConnectionCheck.CodeSpecificCalculations.SNIP.DetailingConstraintsSNIP(steelSettingsProvider.Get<SteelRU>());
                case CodeType.CHN:
                    return new PrideZa.ConnectionCheck.CodeSpecificCalculations.CHN.DetailingConstraintsCHN(steelSettingsProvider.Get<SteelCHN>());
                case CodeType.IND:
                    return new PrideZa.ConnectionCheck.CodeSpecificCalculations.IS.DetailingConstraintsIS(steelSettingsProvider.Get<SteelIND>());
                case CodeType.HK:
                    return new PrideZa.ConnectionCheck.CodeSpecificCalculations.HK.DetailingConstraintsHK(steelSettingsProvider.Get<SteelHKG>());
                // Any code type not listed above throws NotSupportedException naming that code.
                default:
                    throw new NotSupportedException($"Code type '{codeType}' is not supported.");
            }
        }
    }
}
