/*
 * Helpers for purlin calculations: strut type names, stiffness assignment and conversions of the
 * Struts flags enum. GetStiffnesses gives every 1D element of a structural model a cross-section
 * for force analysis, and a separate one for deflection only when the two stiffness types differ.
 * The strut helpers depend on each non-Nil Struts member being named with one leading character
 * followed by a number, such as N2. GetStruts builds that name from a count, and GetStrutsCount
 * reads the number back out of each set flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CI.StructModel;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Structure;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Common
{
    public static partial class DataTools
    {
        public const string StrutNameAsb = "ASB";

        public const string StrutNameHcs = "HCS";

        public const string StrutNameSrs = "SRS";

        public const string StrutNameSeb = "SEB";

        public const string StrutNameProfile = "Profile";

        /// <summary>
        /// The same profile is passed as both parts, giving a pair of identical profiles.
        /// </summary>
        public static ProfileChars GetDoubleProfile(ProfileChars profile)
        {
            return new ProfileChars(profile, profile);
        }

        public static void GetStiffnesses(IStructuralModel structuralModel, string profile, bool doubleProfile, CountryCode countryCode, StiffnessesType forcesStiffType,
            StiffnessesType deflStiffType, out IDictionary<IElement1D, ICrossSection> forcesStiffnesses, out IDictionary<IElement1D, ICrossSection> deflectionStiffnesses)
        {
            forcesStiffnesses = new Dictionary<IElement1D, ICrossSection>();
            // When both stiffness types are equal, the deflection map is null, and callers should
            // use the forces map for deflections too.
            deflectionStiffnesses = forcesStiffType != deflStiffType ? new Dictionary<IElement1D, ICrossSection>() : null;

            var elements = (IEnumerable<IElement1D>)structuralModel.ContainerStorage.GetContainer<IElement1D>();
            // The material is read from the first element's first begin-section component and
            // reused for every element. First() throws if the model has no 1D elements.
            var material = elements.First().CrossSectionBegin.Components.Items[0].Material;

            foreach (var element in elements)
            {
                // A double profile passes the profile name twice, matching GetDoubleProfile's
                // pairing.
                var forcesStiffness = doubleProfile
                    ? StructuralModelBuilder.GetOrAddCrossSection(profile, profile, null, material, forcesStiffType, countryCode)
                    : StructuralModelBuilder.GetOrAddCrossSection(profile, null, material, forcesStiffType, countryCode);
                forcesStiffnesses.Add(element, forcesStiffness);

                if (forcesStiffType != deflStiffType)
                {
                    var deflectionStiffness = doubleProfile
                        ? StructuralModelBuilder.GetOrAddCrossSection(profile, profile, null, material, deflStiffType, countryCode)
                        : StructuralModelBuilder.GetOrAddCrossSection(profile, null, material, deflStiffType, countryCode);
                    deflectionStiffnesses.Add(element, deflectionStiffness);
                }
            }
        }

        public static IList<Int32> GetStrutsCount(Struts struts)
        {
            var counts = new List<int>(3);

            // Nil is skipped because HasFlag of a zero value is true for any input.
            foreach (Struts strType in Enum.GetValues(struts.GetType()))
            {
                if (strType == Struts.Nil)
                {
                    continue;
                }

                if (struts.HasFlag(strType))
                {
                    // Drops the first character of the member name and parses the rest. For
                    // example, N3 gives 3. A member name that does not follow this pattern would
                    // make Parse throw.
                    var count = Int32.Parse(strType.ToString().Substring(1));
                    counts.Add(count);
                }
            }

            return counts;
        }

        public static Struts GetStruts(int count)
        {
            // A count of 2 looks up the member named N2. Any count with no such member throws.
            if (Enum.TryParse($"N{count}", out Struts struts))
            {
                return struts;
            }

            throw new ArgumentOutOfRangeException();
        }

        public static String GetStrutsType(double profileDepth, double loadWidth)
        {
            // Either a depth above 0.320001 or a load width above 2.5 selects the Profile strut.
            // For example, depth 0.3 with width 3 gives Profile, while depth 0.3 with width 2
            // gives HCS.
            return (profileDepth > 0.320001) || (loadWidth > 2.5)
                ? StrutNameProfile
                : StrutNameHcs;
        }

        internal static void ReadYieldAndModulus(IProfiles profile, out double yieldStrength, out double elasticModulus)
        {
            yieldStrength = profile.Fy;
            elasticModulus = profile.E;
        }

        /// <summary>
        /// Uses the same scan as GetStrutsCount, but returns each set flag itself rather than its
        /// parsed number.
        /// </summary>
        internal static IList<Struts> SplitStruts(Struts struts)
        {
            var setFlags = new List<Struts>(3);

            foreach (Struts strType in Enum.GetValues(struts.GetType()))
            {
                if (strType == Struts.Nil)
                {
                    continue;
                }

                if (struts.HasFlag(strType))
                {
                    setFlags.Add(strType);
                }
            }

            return setFlags;
        }
    }
}
