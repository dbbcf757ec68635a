/*
 * Converts Subcodes values to steel code editions and to Eurocode national annexes, and converts
 * annexes back to subcodes. GetEurocodeAnnex and GetSubcodeFromEurocodeAnnex list the same ten
 * pairs in both directions, so a round trip returns the starting value. Any value without an arm
 * throws NotImplementedException.
 */
using System;
using GALVENO.Services.Setup;
using CI.StructModel.CodeEditions;

namespace PrideZa.SharedSettings.Models;

public static class SubcodesExtensions
{
    /// <summary>
    /// Only the six AISC ASD/LRFD editions, the two CSA subcodes and None are mapped. For example,
    /// Aisc36016Lrfd gives AmericanLrfd16, and None gives SteelCodeEdition.None instead of
    /// throwing.
    /// </summary>
    public static SteelCodeEdition GetSteelCodeEdition(this Subcodes subcode)
    {
        return subcode switch
        {
            Subcodes.Aisc36010Asd => SteelCodeEdition.AmericanAsd10,
            Subcodes.Aisc36016Asd => SteelCodeEdition.AmericanAsd16,
            Subcodes.Aisc36022Asd => SteelCodeEdition.AmericanAsd22,
            Subcodes.Aisc36010Lrfd => SteelCodeEdition.AmericanLrfd10,
            Subcodes.Aisc36016Lrfd => SteelCodeEdition.AmericanLrfd16,
            Subcodes.Aisc36022Lrfd => SteelCodeEdition.AmericanLrfd22,
            Subcodes.CsaS1614 => SteelCodeEdition.CanadianS16,
            Subcodes.CsaS1619 => SteelCodeEdition.CanadianS16Supp1,
            Subcodes.None => SteelCodeEdition.None,
            _ => throw new NotImplementedException()
        };
    }

    /// <summary>
    /// The EuConcrete subcode stands for the base annex. Steel subcodes such as the AISC values
    /// throw here.
    /// </summary>
    public static NationalAnnexCode GetEurocodeAnnex(this Subcodes subcode)
    {
        return subcode switch
        {
            Subcodes.Austria => NationalAnnexCode.Austria,
            Subcodes.EuConcrete => NationalAnnexCode.Base,
            Subcodes.Czechia => NationalAnnexCode.Czech,
            Subcodes.Slovak => NationalAnnexCode.Slovak,
            Subcodes.German => NationalAnnexCode.Germany,
            Subcodes.Dutch => NationalAnnexCode.Netherlands,
            Subcodes.Belgium => NationalAnnexCode.Belgium,
            Subcodes.UnitedKingdom => NationalAnnexCode.UnitedKingdom,
            Subcodes.Singapore => NationalAnnexCode.Singapore,
            Subcodes.Poland => NationalAnnexCode.Poland,
            _ => throw new NotImplementedException()
        };
    }

    /// <summary>
    /// This is the exact inverse of GetEurocodeAnnex: Base gives EuConcrete, and Singapore gives
    /// Subcodes.Singapore.
    /// </summary>
    public static Subcodes GetSubcodeFromEurocodeAnnex(this NationalAnnexCode annexCode)
    {
        return annexCode switch
        {
            NationalAnnexCode.Austria => Subcodes.Austria,
            NationalAnnexCode.Base => Subcodes.EuConcrete,
            NationalAnnexCode.Czech => Subcodes.Czechia,
            NationalAnnexCode.Slovak => Subcodes.Slovak,
            NationalAnnexCode.Germany => Subcodes.German,
            NationalAnnexCode.Netherlands => Subcodes.Dutch,
            NationalAnnexCode.Belgium => Subcodes.Belgium,
            NationalAnnexCode.UnitedKingdom => Subcodes.UnitedKingdom,
            NationalAnnexCode.Singapore => Subcodes.Singapore,
            NationalAnnexCode.Poland => Subcodes.Poland,
            _ => throw new NotImplementedException()
        };
    }
}
