/*
 * Maps design-code enum values to countries and code types, and maps countries back to codes. In
 * Codes, Europe, the United States and Australia each have separate concrete and steel members,
 * and both members map to the same country. GetCodeConcrete and GetCodeSteel choose the member for
 * one material when mapping back. Regions with a single member, such as Canada or Russia, return
 * that same member for both materials. Any value without an arm throws NotImplementedException.
 */
using System;
using CI;
using SyneLin.WsLibCssService;

namespace PrideZa.SharedSettings.Models;

public static class CodesExtensions
{
    /// <summary>
    /// The mapping is many-to-one. EuSteel gives Europe, and passing that through GetCodeConcrete
    /// yields EuConcrete, not the starting value.
    /// </summary>
    public static CountryCode GetCountryCode(this Codes code)
    {
        return code switch
        {
            Codes.EuConcrete => CountryCode.Europe,
            Codes.EuSteel => CountryCode.Europe,
            Codes.UsConcrete => CountryCode.UnitedStates,
            Codes.UsSteel => CountryCode.UnitedStates,
            Codes.Canada => CountryCode.Canada,
            Codes.AusConcrete => CountryCode.Australia,
            Codes.Australia => CountryCode.Australia,
            Codes.Russia => CountryCode.Russia,
            Codes.China => CountryCode.China,
            Codes.India => CountryCode.India,
            Codes.HongKong => CountryCode.HongKong,
            Codes.Sia => CountryCode.Singapore,
            Codes.Gfrp => CountryCode.Gfrp,
            _ => throw new NotImplementedException()
        };
    }

    /// <summary>
    /// Singapore maps to Sia and Gfrp to Gfrp. Both are accepted here but have no arm in
    /// GetCodeSteel.
    /// </summary>
    public static Codes GetCodeConcrete(this CountryCode countryCode)
    {
        return countryCode switch
        {
            CountryCode.Europe => Codes.EuConcrete,
            CountryCode.UnitedStates => Codes.UsConcrete,
            CountryCode.Canada => Codes.Canada,
            CountryCode.Australia => Codes.AusConcrete,
            CountryCode.Russia => Codes.Russia,
            CountryCode.China => Codes.China,
            CountryCode.India => Codes.India,
            CountryCode.HongKong => Codes.HongKong,
            CountryCode.Singapore => Codes.Sia,
            CountryCode.Gfrp => Codes.Gfrp,
            _ => throw new NotImplementedException()
        };
    }

    /// <summary>
    /// The steel arms differ from the concrete ones only in EuSteel, UsSteel and Codes.Australia.
    /// Singapore and Gfrp fall to the throwing default.
    /// </summary>
    public static Codes GetCodeSteel(this CountryCode countryCode)
    {
        return countryCode switch
        {
            CountryCode.Europe => Codes.EuSteel,
            CountryCode.UnitedStates => Codes.UsSteel,
            CountryCode.Canada => Codes.Canada,
            CountryCode.Australia => Codes.Australia,
            CountryCode.Russia => Codes.Russia,
            CountryCode.China => Codes.China,
            CountryCode.India => Codes.India,
            CountryCode.HongKong => Codes.HongKong,
            _ => throw new NotImplementedException()
        };
    }

    /// <summary>
    /// Both members of a region give one CodeType; for example, UsSteel and UsConcrete both give
    /// CodeType.UsConcrete. Gfrp has no arm and throws here, although GetCountryCode accepts it.
    /// </summary>
    public static CodeType GetCodeType(this Codes code)
    {
        return code switch
        {
            Codes.EuConcrete => CodeType.EC2,
            Codes.EuSteel => CodeType.EC2,
            Codes.UsConcrete => CodeType.UsConcrete,
            Codes.UsSteel => CodeType.UsConcrete,
            Codes.Canada => CodeType.Canada,
            Codes.AusConcrete => CodeType.Australia,
            Codes.Australia => CodeType.Australia,
            Codes.Russia => CodeType.Russia,
            Codes.China => CodeType.China,
            Codes.India => CodeType.India,
            Codes.HongKong => CodeType.HongKong,
            Codes.Sia => CodeType.SingaporeConcrete,
            _ => throw new NotImplementedException()
        };
    }
}
