using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Pelvilor.DataModel
{
    /// <summary>
    /// Extension helpers that map the load-case and combination enums of the purlin model to
    /// display text, numbers and internal load cases.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Turns a combination formula into its label, e.g. e610a gives "6.10a". Formulas not
        /// listed here give no text.
        /// </summary>
        public static String GetDisplayName(this Purlins.CombinationFormula combinationFormula)
        {
            switch (combinationFormula)
            {
                case Purlins.CombinationFormula.e610:
                    return "6.10";
                case Purlins.CombinationFormula.e610a:
                    return "6.10a";
                case Purlins.CombinationFormula.e610b:
                    return "6.10b";
                case Purlins.CombinationFormula.e614b:
                    return "6.14b";
                case Purlins.CombinationFormula.e611b:
                    return "6.11b";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Lists the load cases that count as permanent. Any case not listed here, including every
        /// uplift case, is treated as variable.
        /// </summary>
        public static Boolean IsPermanent(this Purlins.TypeOfLoadCase typeOfLoadCase)
        {
            if (typeOfLoadCase == Purlins.TypeOfLoadCase.SW
                || typeOfLoadCase == Purlins.TypeOfLoadCase.DLr
                || typeOfLoadCase == Purlins.TypeOfLoadCase.DLw
                || typeOfLoadCase == Purlins.TypeOfLoadCase.AL
                || typeOfLoadCase == Purlins.TypeOfLoadCase.PAL
                || typeOfLoadCase == Purlins.TypeOfLoadCase.PDL)
                return true;
            return false;
        }

        /// <summary>
        /// Only these three wind-uplift cases count as uplift. Pressure cases such as WPr and PWP
        /// do not.
        /// </summary>
        public static Boolean IsUplift(this Purlins.TypeOfLoadCase typeOfLoadCase)
        {
            if (typeOfLoadCase == Purlins.TypeOfLoadCase.WUr
                || typeOfLoadCase == Purlins.TypeOfLoadCase.WUw
                || typeOfLoadCase == Purlins.TypeOfLoadCase.PWU)
                return true;
            return false;
        }

        /// <summary>
        /// Gives the number shown for a load case. The numbers are not unique: ILab, ILcd and ILe
        /// all give "5", SN1 and SN2 give "7", and SAd1 and SAd2 give "8". They also do not follow
        /// the enum order, since ILh is "6" after the area cases' "5". Unlisted cases give "0".
        /// </summary>
        public static String IndexOfLoadCase(this Purlins.TypeOfLoadCase typeOfLoadCase)
        {
            switch (typeOfLoadCase)
            {
                case Purlins.TypeOfLoadCase.SW:
                    return "1";
                case Purlins.TypeOfLoadCase.DLr:
                    return "2";
                case Purlins.TypeOfLoadCase.DLw:
                    return "3";
                case Purlins.TypeOfLoadCase.AL:
                    return "4";
                case Purlins.TypeOfLoadCase.ILh:
                    return "6";
                case Purlins.TypeOfLoadCase.ILab:
                    return "5";
                case Purlins.TypeOfLoadCase.ILcd:
                    return "5";
                case Purlins.TypeOfLoadCase.ILe:
                    return "5";
                case Purlins.TypeOfLoadCase.SN1:
                    return "7";
                case Purlins.TypeOfLoadCase.SN2:
                    return "7";
                case Purlins.TypeOfLoadCase.SAd1:
                    return "8";
                case Purlins.TypeOfLoadCase.SAd2:
                    return "8";
                case Purlins.TypeOfLoadCase.WPr:
                    return "9";
                case Purlins.TypeOfLoadCase.WPw:
                    return "10";
                case Purlins.TypeOfLoadCase.WUr:
                    return "11";
                case Purlins.TypeOfLoadCase.WUw:
                    return "12";
                case Purlins.TypeOfLoadCase.PDL:
                    return "13";
                case Purlins.TypeOfLoadCase.PAL:
                    return "14";
                case Purlins.TypeOfLoadCase.PIL:
                    return "15";
                case Purlins.TypeOfLoadCase.PILab:
                    return "16";
                case Purlins.TypeOfLoadCase.PILcd:
                    return "17";
                case Purlins.TypeOfLoadCase.PILe:
                    return "18";
                case Purlins.TypeOfLoadCase.PSN:
                    return "19";
                case Purlins.TypeOfLoadCase.PWP:
                    return "20";
                case Purlins.TypeOfLoadCase.PWU:
                    return "21";
                case Purlins.TypeOfLoadCase.PLL:
                    return "22";
                default:
                    return "0";
            }
        }

        /// <summary>
        /// Maps a user-facing load case to the internal case. sn1 only matters for SN, and cc only
        /// matters for IL, IL2 and PIL without a loading area. A case not matched by any branch
        /// falls through to SW.
        /// </summary>
        public static Purlins.TypeOfLoadCase GetTypeOfLoadCase(this Purlins.TypeOfUILoadCase typeOfLoadCase, Boolean sn1, CountryCode cc, 
            MezzanineFloors.LoadingArea? loadingArea)
        {
            switch (typeOfLoadCase)
            {
                case Purlins.TypeOfUILoadCase.SW:
                    return Purlins.TypeOfLoadCase.SW;
                case Purlins.TypeOfUILoadCase.DLr:
                    return Purlins.TypeOfLoadCase.DLr;
                case Purlins.TypeOfUILoadCase.DLw:
                    return Purlins.TypeOfLoadCase.DLw;
                case Purlins.TypeOfUILoadCase.AL:
                    return Purlins.TypeOfLoadCase.AL;
                case Purlins.TypeOfUILoadCase.IL:
                    // Without a loading area, Brazil uses ILe and other countries use ILh. With an
                    // area, both branches map the same way.
                    if (cc == CountryCode.Br)
                    {
                        if (!loadingArea.HasValue)
                            return Purlins.TypeOfLoadCase.ILe;
                        switch(loadingArea.Value)
                        {
                            case DataModel.MezzanineFloors.LoadingArea.LivingArea:
                                return Purlins.TypeOfLoadCase.ILab;
                            case DataModel.MezzanineFloors.LoadingArea.ShoppingArea:
                                return Purlins.TypeOfLoadCase.ILcd;
                            case DataModel.MezzanineFloors.LoadingArea.StorageArea:
                                return Purlins.TypeOfLoadCase.ILe;
                        }
                    }
                    else
                    {
                        if (!loadingArea.HasValue)
                            return Purlins.TypeOfLoadCase.ILh;
                        switch (loadingArea.Value)
                        {
                            case DataModel.MezzanineFloors.LoadingArea.LivingArea:
                                return Purlins.TypeOfLoadCase.ILab;
                            case DataModel.MezzanineFloors.LoadingArea.ShoppingArea:
                                return Purlins.TypeOfLoadCase.ILcd;
                            case DataModel.MezzanineFloors.LoadingArea.StorageArea:
                                return Purlins.TypeOfLoadCase.ILe;
                        }
                    }
                    // Reached when the loading area has a value not listed in either switch.
                    return Purlins.TypeOfLoadCase.ILh;
                // The country choice is reversed from IL: Brazil gets ILh and every other country
                // gets ILe.
                case Purlins.TypeOfUILoadCase.IL2:
                    if (cc == CountryCode.Br)
                        return Purlins.TypeOfLoadCase.ILh;
                    return Purlins.TypeOfLoadCase.ILe;
                case Purlins.TypeOfUILoadCase.SN:
                    if (sn1)
                        return Purlins.TypeOfLoadCase.SN1;
                    return Purlins.TypeOfLoadCase.SN2;
                case Purlins.TypeOfUILoadCase.SAd1:
                    return Purlins.TypeOfLoadCase.SAd1;
                case Purlins.TypeOfUILoadCase.SAd2:
                    return Purlins.TypeOfLoadCase.SAd2;
                case Purlins.TypeOfUILoadCase.WPr:
                    return Purlins.TypeOfLoadCase.WPr;
                case Purlins.TypeOfUILoadCase.WPw:
                    return Purlins.TypeOfLoadCase.WPw;
                case Purlins.TypeOfUILoadCase.WUr:
                    return Purlins.TypeOfLoadCase.WUr;
                case Purlins.TypeOfUILoadCase.WUw:
                    return Purlins.TypeOfLoadCase.WUw;
                case Purlins.TypeOfUILoadCase.PDL:
                    return Purlins.TypeOfLoadCase.PDL;
                case Purlins.TypeOfUILoadCase.PAL:
                    return Purlins.TypeOfLoadCase.PAL;
                case Purlins.TypeOfUILoadCase.PIL:
                    // When no area is given, only this step depends on the country. Once an area
                    // is given, the country is ignored.
                    if (!loadingArea.HasValue)
                    {
                        if (cc == CountryCode.Br)
                            return Purlins.TypeOfLoadCase.PILe;
                        return Purlins.TypeOfLoadCase.PIL;
                    }
                    switch (loadingArea.Value)
                    {
                        case DataModel.MezzanineFloors.LoadingArea.LivingArea:
                            return Purlins.TypeOfLoadCase.PILab;
                        case DataModel.MezzanineFloors.LoadingArea.ShoppingArea:
                            return Purlins.TypeOfLoadCase.PILcd;
                        case DataModel.MezzanineFloors.LoadingArea.StorageArea:
                            return Purlins.TypeOfLoadCase.PILe;
                    }
                    // An unlisted area value leaves the switch and ends at the SW fallback below.
                    break;
                case Purlins.TypeOfUILoadCase.PSN:
                    return Purlins.TypeOfLoadCase.PSN;
                case Purlins.TypeOfUILoadCase.PWP:
                    return Purlins.TypeOfLoadCase.PWP;
                case Purlins.TypeOfUILoadCase.PWU:
                    return Purlins.TypeOfLoadCase.PWU;
                case Purlins.TypeOfUILoadCase.PLL:
                    return Purlins.TypeOfLoadCase.PLL;
            }
            return Purlins.TypeOfLoadCase.SW;
        }

        /// <summary>
        /// Builds a label such as "KZ3 (17) (A B)" from Index 3 and Id 17. A null load situation
        /// adds no text, but the separating space stays, so both null give "KZ3 (17) ( )".
        /// </summary>
        public static String GetCombinationVMName(Purlins.Combination combination)
        {
            var _loadSituation = combination.LoadSituation?.ToString() + " " + combination.LoadSituationHorizontal?.ToString();
            return "KZ" + combination.Index.ToString() + " (" + combination.Id.ToString() + ") (" + _loadSituation + ")";
        }

        /// <summary>
        /// Copies the object through a binary serialize and deserialize round trip. Every object
        /// reachable from a must be serializable, or the copy throws.
        /// </summary>
        public static T DeepClone<T>(this T a)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, a);
                // Serialize leaves the stream at its end, so it is rewound before Deserialize
                // reads from the start.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
