/*
 * Looks up section property records by their designation string, working out which per-country
 * table holds a designation, reading a record from it, and building labels and substitutes from
 * records. GetProfileType decides the type, first from patterns in the name and then by testing
 * tables in a fixed order. GetProfileChars then reads the record from that type's table, which
 * GetProfiles supplies. GetProfileSleeved and GetEqualOrClosestUp build on these lookups. A
 * designation that cannot be found makes these methods throw, while a null or empty one gives null
 * from the GetProfileChars overloads that take a country code.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelvilor.DataModel.Profiles
{
    public static class ProfilesExtensions
    {
        /// <summary>
        /// Adds the two records value by value, and names the result "A+B" from the inputs' names
        /// unless a name is given. The result's length comes from chars1, so chars2 must have at
        /// least as many values or an IndexOutOfRangeException is thrown. The loop runs backwards,
        /// but the order has no effect on the result.
        /// </summary>
        public static ProfileChars Add(this ProfileChars chars1, ProfileChars chars2, string name = null)
        {
            var result = new ProfileChars { Name = name != null ? name : $"{chars1.Name}+{chars2.Name}" };

            int charsSize = chars1.Values.Length;
            result.Values = new double[charsSize];

            for (int k = charsSize - 1; k >= 0; k--)
            {
                result.Values[k] = (chars1.Values[k] + chars2.Values[k]);
            }

            return result;
        }

        /// <summary>
        /// An unknown non-empty designation throws KeyNotFoundException from GetProfileType before
        /// any table is read.
        /// </summary>
        public static ProfileChars GetProfileChars(this string css, CountryCode countryCode)
        {
            if (string.IsNullOrEmpty(css))
            {
                return null;
            }

            return css.GetProfileChars(css.GetProfileType(countryCode), countryCode);
        }

        /// <summary>
        /// Searches the list in order for an exact, case-sensitive name match, so with duplicate
        /// names the first one wins.
        /// </summary>
        public static ProfileChars GetProfileChars(this string css, IList<ProfileChars> profiles)
        {
            var profile = profiles.FirstOrDefault(p => p.Name == css);
            if (profile == null)
            {
                throw new DataModelException($"Profile '{css}' not found!");
            }
            return profile;
        }

        /// <summary>
        /// Gives a label only for C and Z types, and an empty string for every other type. It is
        /// the sleeve prefix (C) or the whole designation (Z), a slash, then value 63 (inner) or 62
        /// (outer) times 1000. The text comes from ToString with the current culture.
        /// </summary>
        public static string GetProfileSleeved(this string css, bool inner, CountryCode countryCode) 
        {
            var type = GetProfileType(css, countryCode);
            var profile = GetProfileChars(css, countryCode);
            string returnString = String.Empty;
    
            if (type == ProfileType.C)
            {
                // This keeps only the first three characters, so "142..." maps to "CS 142". A
                // prefix with no case leaves the sleeve empty, and the label then starts with "/".
                css = css.Substring(0, 3);
                var sleeve = String.Empty;
                switch (css)
                {
                    case "122":
                        sleeve = "CS 122";
                        break;
                    case "142":
                        sleeve = "CS 142";
                        break;
                    case "172":
                        sleeve = "CS 172";
                        break;
                    case "202":
                        sleeve = "CS 202";
                        break;
                    case "232":
                        sleeve = "CS 232";
                        break;
                    case "262":
                        sleeve = "CS 262";
                        break;
                    case "302":
                        sleeve = "CS 302";
                        break;
                    case "342":
                        sleeve = "CS 342";
                        break;
                    default:
                        sleeve = string.Empty;
                        break;
                }
                
                if (inner)
                {
                    returnString = sleeve + "/" + (profile.Values[63] * 1000).ToString();
                }
                else
                {
                    returnString = sleeve + "/" + (profile.Values[62] * 1000).ToString();
                }
            }

            if (type == ProfileType.Z)
            {
                if (inner)
                {
                    returnString = css + "/" + (profile.Values[63] * 1000).ToString();
                }
                else
                {
                    returnString = css + "/" + (profile.Values[62] * 1000).ToString();
                }
            }

            return returnString;
        }

        /// <summary>
        /// Unlike the list overload, this does a keyed lookup in the table for the given type and
        /// country.
        /// </summary>
        public static ProfileChars GetProfileChars(this string css, ProfileType type, CountryCode countryCode)
        {
            if (string.IsNullOrEmpty(css))
            {
                return null;
            }

            var profiles = type.GetProfiles(countryCode);

            ProfileChars profile;
            if (!profiles.TryGetValue(css, out profile))
            {
                throw new DataModelException($"Profile '{css}' not found!");
            }

            return profile;
        }

        /// <summary>
        /// Each type maps to its table for the country. Any enum value not listed throws
        /// NotImplementedException.
        /// </summary>
        public static IProfiles GetProfiles(this ProfileType type, CountryCode countryCode)
        {
            switch (type)
            {
                case ProfileType.Z:
                    return ProfilesZ.GetInstance(countryCode);
                case ProfileType.E:
                    return ProfilesE.GetInstance(countryCode);
                case ProfileType.M:
                    return ProfilesM.GetInstance(countryCode);
                case ProfileType.C:
                    return ProfilesC.GetInstance(countryCode);
                case ProfileType.Cp:
                    return ProfilesCp.GetInstance(countryCode);
                case ProfileType.I:
                    return ProfilesI.GetInstance(countryCode);
                case ProfileType.F:
                    return ProfilesF.GetInstance(countryCode);
                case ProfileType.SHS:
                    return ProfilesSHS.GetInstance(countryCode);
                case ProfileType.FU:
                    return ProfilesFU.GetInstance(countryCode);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The order of the tests matters. Suppose everything after the first three characters is
        /// four characters starting "C+". The name is then Cp with no table check. Names containing
        /// IPE, HEA or HEB are I, and names containing SHS are SHS. Otherwise the tables are tested
        /// in the order Z, M, C, Cp, E, F, FU, so a name held in two tables gets the earlier type.
        /// A null name throws NullReferenceException, and one shorter than three characters throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static ProfileType GetProfileType(this string css, CountryCode countryCode)
        {

            var extension = css.Substring(3);
            if ((extension.Length == 4) && (extension.Substring(0, 2) == "C+"))
            {
                return ProfileType.Cp;
            }
            if (css.Contains("IPE") || css.Contains("HEA") || css.Contains("HEB"))
            {
                return ProfileType.I;
            }

            if (css.Contains("SHS"))
            {
                return ProfileType.SHS;
            }

            if (ProfilesZ.GetInstance(countryCode).ContainsKey(css))
            {
                return ProfileType.Z;
            }
            if (ProfilesM.GetInstance(countryCode).ContainsKey(css))
            {
                return ProfileType.M;
            }
            if (ProfilesC.GetInstance(countryCode).ContainsKey(css))
            {
                return ProfileType.C;
            }
            if (ProfilesCp.GetInstance(countryCode).ContainsKey(css))
            {
                return ProfileType.Cp;
            }
            if (ProfilesE.GetInstance(countryCode).ContainsKey(css))
            {
                return ProfileType.E;
            }
            if (ProfilesF.GetInstance(countryCode).ContainsKey(css))
            {
                return ProfileType.F;
            }
            if (ProfilesFU.GetInstance(countryCode).ContainsKey(css))
            {
                return ProfileType.FU;
            }
            throw new KeyNotFoundException();
        }

        /// <summary>
        /// True for C, Cp, M, E, F and FU. False for Z, I, SHS and any other value.
        /// </summary>
        public static bool IsProfileCshape(this ProfileType type)
        {
            switch (type)
            {
                case ProfileType.C: return true;
                case ProfileType.Cp: return true;
                case ProfileType.M: return true;
                case ProfileType.E: return true;
                case ProfileType.F: return true;
                case ProfileType.FU: return true;

                default: return false;
            }
        }

        /// <summary>
        /// An exact key match is returned first. Otherwise the first three characters are read as a
        /// height and the last two as a thickness. A failed parse, or no record meeting both
        /// limits, ends in the general Exception at the end.
        /// </summary>
        public static ProfileChars GetEqualOrClosestUp(this IProfiles profiles, string profile)
        {
            ProfileChars equal;

            if (profiles.TryGetValue(profile, out equal))
            {
                return equal;
            }

            double profileHeight;

            if (double.TryParse(profile.Substring(0, 3), out profileHeight))
            {
                // For example, "142" becomes 0.142, which is compared against each record's St
                // value.
                profileHeight = profileHeight / 1000;

                // This filter is lazy, so Any and FirstOrDefault each enumerate the table again.
                var heightList = profiles.Values.Where(p => p[ProfileChar.St] >= profileHeight);

                if (heightList.Any())
                {
                    double profileThickness;

                    if (double.TryParse(profile.Substring(profile.Length - 2, 2), out profileThickness))
                    {
                        // For example, "25" becomes 0.0025, the lower limit for the record's t
                        // value.
                        profileThickness = profileThickness / 10000;

                        // This takes the first record in the table's own value order that meets
                        // both limits, which is not necessarily the smallest such record.
                        var closestUp = heightList.FirstOrDefault(p => p[ProfileChar.t] >= profileThickness);

                        if (closestUp != null)
                        {
                            return closestUp;
                        }
                    }
                }
            }

            throw new Exception("Unable to find equal or closest up profile. Reqired profile is " + profile);
        }
    }
}
