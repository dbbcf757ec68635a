/*
 * Stores profile characteristic values as arrays indexed by the ProfileChar enum, and groups named
 * profiles in an abstract string-keyed dictionary that also carries E, Fy and Fu. The static
 * Initialize chooses which subclass loader fills an instance. For the Br and MercosulBr country
 * codes it switches on the shared BrMaterial setting. For any other code it calls the
 * parameterless Initialize.
 */
using System.Collections.Generic;
using System.Linq;

namespace Pelvilor.DataModel.Profiles
{
    public class ProfileChars
    {
        /// <summary>
        /// Values holds one zero for each ProfileChar position, Name stays null and Type keeps its
        /// default. This one instance and its array are shared by every caller.
        /// </summary>
        public static ProfileChars Empty = new ProfileChars { Values = new double[(int)ProfileChar.Count] };

        public ProfileChars()
        {
        }

        /// <summary>
        /// Two profiles acting together: their values added, under the name "first+second".
        /// </summary>
        public ProfileChars(ProfileChars first, ProfileChars second)
        {
            var sum = first.Add(second);
            Name = sum.Name;
            // Type comes from first alone; second's Type is not consulted.
            Type = first.Type;
            Values = sum.Values;
        }

        public string Name { get; set; }
        public ProfileType Type { get; set; }
        public double[] Values { get; set; }

        public double this[ProfileChar key]
        {
            // The enum is cast to an array index, so a key whose position is past the end of
            // Values throws IndexOutOfRangeException.
            get { return Values[(int)key]; }
        }

        /// <summary>
        /// The clone gets its own copy of the Values array, so writing a value in one profile does
        /// not change the other.
        /// </summary>
        public ProfileChars Clone()
        {
            return new ProfileChars
            {
                Name = Name,
                Type = Type,
                Values = (double[])Values.Clone()
            };
        }

        public override string ToString() => Name;
    }


    public abstract class Profiles : Dictionary<string, ProfileChars>, IProfiles
    {
        public double E { get; protected set; }
        public double Fy { get; protected set; }
        public double Fu { get; protected set; }
        public static SteelMaterial BrMaterial { get; set; } = SteelMaterial.S400;

        /// <summary>
        /// Reads the Type of the first stored profile; on an empty dictionary First throws
        /// InvalidOperationException.
        /// </summary>
        public ProfileType Type => Values.First().Type;

        protected static void Initialize(CountryCode countryCode, Profiles instance)
        {
            if (countryCode == CountryCode.Br || countryCode == CountryCode.MercosulBr)
            {
                // A BrMaterial outside the four cases runs no loader and leaves the instance
                // unfilled.
                switch (BrMaterial)
                {
                    case SteelMaterial.S300:
                        instance.InitializeBrS300();
                        break;
                    case SteelMaterial.S350:
                        instance.InitializeBrS350();
                        break;
                    case SteelMaterial.S400:
                        instance.InitializeBrS400();
                        break;
                    case SteelMaterial.S450:
                        instance.InitializeBrS450();
                        break;
                }
                return;
            }
            else
            {
                instance.Initialize();
            }
        }

        /// <summary>
        /// E is left unchanged.
        /// </summary>
        public void SetMaterial(double fy, double fu)
        {
            Fy = fy;
            Fu = fu;
        }

        protected abstract void Initialize();
        protected abstract void InitializeBrS300();
        protected abstract void InitializeBrS350();
        protected abstract void InitializeBrS400();
        protected abstract void InitializeBrS450();
    }
}
