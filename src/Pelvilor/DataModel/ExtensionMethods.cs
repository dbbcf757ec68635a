/*
 * Static helpers for load cases, combination formulas and combinations. They turn enum values into
 * display labels or index strings, sort load-case types into permanent and uplift groups, and
 * convert a UI load case into the model's load-case type using the snow flag, country code and
 * optional loading area. They also build a combination's display name and deep-copy any
 * serializable object graph. Every helper is self-contained, shares no state and needs no call
 * order.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Pelvilor.DataModel
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Maps each handled formula to its dotted label, such as e610a to "6.10a". Any other value
        /// gives an empty string rather than throwing.
        /// </summary>
        public static String GetDisplayName(this CombinationFormula combinationFormula)
        {
            switch (combinationFormula)
            {
                case CombinationFormula.e610:
                    return "6.10";
                case CombinationFormula.e610a:
                    return "6.10a";
                case CombinationFormula.e610b:
                    return "6.10b";
                case CombinationFormula.e614b:
                    return "6.14b";
                case CombinationFormula.e611b:
                    return "6.11b";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Exactly six types count as permanent. Every other type returns false, including imposed,
        /// snow and wind cases such as ILh, SN1 and WPr.
        /// </summary>
        public static Boolean IsPermanent(this TypeOfLoadCase typeOfLoadCase)
        {
            if (typeOfLoadCase == TypeOfLoadCase.SW
                || typeOfLoadCase == TypeOfLoadCase.DLr
                || typeOfLoadCase == TypeOfLoadCase.DLw
                || typeOfLoadCase == TypeOfLoadCase.AL
                || typeOfLoadCase == TypeOfLoadCase.PAL
                || typeOfLoadCase == TypeOfLoadCase.PDL)
                return true;
            return false;
        }

        /// <summary>
        /// Only these wind-uplift cases count as uplift. Pressure cases such as WPr and PWP
        /// do not.
        /// </summary>
        public static Boolean IsUplift(this TypeOfLoadCase typeOfLoadCase)
        {
            if (typeOfLoadCase == TypeOfLoadCase.WUr
                || typeOfLoadCase == TypeOfLoadCase.WUw
                || typeOfLoadCase == TypeOfLoadCase.PWU
                || typeOfLoadCase == TypeOfLoadCase.WindUpliftRight
                || typeOfLoadCase == TypeOfLoadCase.WindUpliftLeft
                || typeOfLoadCase == TypeOfLoadCase.CntFlangeInUpliftNegative)
                return true;
            return false;
        }

        /// <summary>
        /// Returns the index as a string, and several types share one. ILab, ILcd and ILe all give
        /// "5", SN1/SN2 give "7" and SAd1/SAd2 give "8". ILh gives "6", so it sorts after the
        /// area-specific imposed cases. Types not listed, such as WindUpliftRight, give "0".
        /// </summary>
        public static String IndexOfLoadCase(this TypeOfLoadCase typeOfLoadCase)
        {
            switch (typeOfLoadCase)
            {
                case TypeOfLoadCase.SW:
                    return "1";
                case TypeOfLoadCase.DLr:
                    return "2";
                case TypeOfLoadCase.DLw:
                    return "3";
                case TypeOfLoadCase.AL:
                    return "4";
                case TypeOfLoadCase.ILh:
                    return "6";
                case TypeOfLoadCase.ILab:
                    return "5";
                case TypeOfLoadCase.ILcd:
                    return "5";
                case TypeOfLoadCase.ILe:
                    return "5";
                case TypeOfLoadCase.SN1:
                    return "7";
                case TypeOfLoadCase.SN2:
                    return "7";
                case TypeOfLoadCase.SAd1:
                    return "8";
                case TypeOfLoadCase.SAd2:
                    return "8";
                case TypeOfLoadCase.WPr:
                    return "9";
                case TypeOfLoadCase.WPw:
                    return "10";
                case TypeOfLoadCase.WUr:
                    return "11";
                case TypeOfLoadCase.WUw:
                    return "12";
                case TypeOfLoadCase.PDL:
                    return "13";
                case TypeOfLoadCase.PAL:
                    return "14";
                case TypeOfLoadCase.PIL:
                    return "15";
                case TypeOfLoadCase.PILab:
                    return "16";
                case TypeOfLoadCase.PILcd:
                    return "17";
                case TypeOfLoadCase.PILe:
                    return "18";
                case TypeOfLoadCase.PSN:
                    return "19";
                case TypeOfLoadCase.PWP:
                    return "20";
                case TypeOfLoadCase.PWU:
                    return "21";
                case TypeOfLoadCase.PLL:
                    return "22";
                default:
                    return "0";
            }
        }

        /// <summary>
        /// The snow flag sn1 only affects SN, choosing SN1 when true and SN2 when false. The
        /// country code and loading area only affect IL, IL2 and PIL. Every other UI type maps
        /// one-to-one to the model type of the same name.
        /// </summary>
        public static TypeOfLoadCase GetTypeOfLoadCase(this TypeOfUILoadCase typeOfLoadCase, Boolean sn1, CountryCode cc, 
            MezzanineFloors.LoadingArea? loadingArea = null)
        {
            switch (typeOfLoadCase)
            {
                case TypeOfUILoadCase.SW:
                    return TypeOfLoadCase.SW;
                case TypeOfUILoadCase.DLr:
                    return TypeOfLoadCase.DLr;
                case TypeOfUILoadCase.DLw:
                    return TypeOfLoadCase.DLw;
                case TypeOfUILoadCase.AL:
                    return TypeOfLoadCase.AL;
                case TypeOfUILoadCase.IL:
                    // The Brazil and non-Brazil branches differ only when no loading area is
                    // given: Br yields ILe and others yield ILh. With an area, both map LivingArea
                    // to ILab, ShoppingArea to ILcd and StorageArea to ILe.
                    if (cc == CountryCode.Br)
                    {
                        if (!loadingArea.HasValue)
                            return TypeOfLoadCase.ILe;
                        switch(loadingArea.Value)
                        {
                            case DataModel.MezzanineFloors.LoadingArea.LivingArea:
                                return TypeOfLoadCase.ILab;
                            case DataModel.MezzanineFloors.LoadingArea.ShoppingArea:
                                return TypeOfLoadCase.ILcd;
                            case DataModel.MezzanineFloors.LoadingArea.StorageArea:
                                return TypeOfLoadCase.ILe;
                        }
                    }
                    else
                    {
                        if (!loadingArea.HasValue)
                            return TypeOfLoadCase.ILh;
                        switch (loadingArea.Value)
                        {
                            case DataModel.MezzanineFloors.LoadingArea.LivingArea:
                                return TypeOfLoadCase.ILab;
                            case DataModel.MezzanineFloors.LoadingArea.ShoppingArea:
                                return TypeOfLoadCase.ILcd;
                            case DataModel.MezzanineFloors.LoadingArea.StorageArea:
                                return TypeOfLoadCase.ILe;
                        }
                    }
                    // Reached only when loadingArea holds a value outside the three handled areas.
                    return TypeOfLoadCase.ILh;
                // IL2 maps by country the opposite way to an area-less IL. Br gives ILh and any
                // other country gives ILe.
                case TypeOfUILoadCase.IL2:
                    if (cc == CountryCode.Br)
                        return TypeOfLoadCase.ILh;
                    return TypeOfLoadCase.ILe;
                case TypeOfUILoadCase.SN:
                    if (sn1)
                        return TypeOfLoadCase.SN1;
                    return TypeOfLoadCase.SN2;
                case TypeOfUILoadCase.SAd1:
                    return TypeOfLoadCase.SAd1;
                case TypeOfUILoadCase.SAd2:
                    return TypeOfLoadCase.SAd2;
                case TypeOfUILoadCase.WPr:
                    return TypeOfLoadCase.WPr;
                case TypeOfUILoadCase.WPw:
                    return TypeOfLoadCase.WPw;
                case TypeOfUILoadCase.WUr:
                    return TypeOfLoadCase.WUr;
                case TypeOfUILoadCase.WUw:
                    return TypeOfLoadCase.WUw;
                case TypeOfUILoadCase.PDL:
                    return TypeOfLoadCase.PDL;
                case TypeOfUILoadCase.PAL:
                    return TypeOfLoadCase.PAL;
                case TypeOfUILoadCase.PIL:
                    // Without an area, PIL becomes PILe for Br and plain PIL elsewhere. With an
                    // area, the country is ignored.
                    if (!loadingArea.HasValue)
                    {
                        if (cc == CountryCode.Br)
                            return TypeOfLoadCase.PILe;
                        return TypeOfLoadCase.PIL;
                    }
                    switch (loadingArea.Value)
                    {
                        case DataModel.MezzanineFloors.LoadingArea.LivingArea:
                            return TypeOfLoadCase.PILab;
                        case DataModel.MezzanineFloors.LoadingArea.ShoppingArea:
                            return TypeOfLoadCase.PILcd;
                        case DataModel.MezzanineFloors.LoadingArea.StorageArea:
                            return TypeOfLoadCase.PILe;
                    }
                    // An unhandled area value breaks out here and ends at the SW fallback below.
                    break;
                case TypeOfUILoadCase.PSN:
                    return TypeOfLoadCase.PSN;
                case TypeOfUILoadCase.PWP:
                    return TypeOfLoadCase.PWP;
                case TypeOfUILoadCase.PWU:
                    return TypeOfLoadCase.PWU;
                case TypeOfUILoadCase.PLL:
                    return TypeOfLoadCase.PLL;
            }
            // Also the result for any UI type the switch does not list.
            return TypeOfLoadCase.SW;
        }

        /// <summary>
        /// Builds the combination's display name, taking the combination as an ordinary parameter.
        /// Example: Index 3, Id 17, LoadSituation "A" and a null horizontal situation give "KZ3
        /// (17) (A )". Null situations become empty strings, but the separating space stays.
        /// </summary>
        public static String GetCombinationVMName(Combination combination)
        {
            var _loadSituation = combination.LoadSituation?.ToString() + " " + combination.LoadSituationHorizontal?.ToString();
            return "KZ" + combination.Index.ToString() + " (" + combination.Id.ToString() + ") (" + _loadSituation + ")";
        }

        /// <summary>
        /// Copies by serializing the whole object graph into memory and reading it back, so every
        /// reachable object must be serializable or Serialize throws. The result shares no
        /// references with the source.
        /// </summary>
        public static T DeepClone<T>(this T a)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, a);
                // Rewinds to the start, because after writing, the position sits at the end and
                // Deserialize would have nothing to read.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
