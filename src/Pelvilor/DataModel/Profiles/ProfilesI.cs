/*
 * Builds one shared, lazily created dictionary of named section entries. Each entry is a
 * ProfileChars with Type I, a Name equal to its key and a six-number Values array. GetInstance
 * constructs the single object on its first call and fills it through Initialize, then returns
 * that same object on every later call, so all callers read one table. Callers look entries up
 * through the inherited Dictionary members by names such as "IPE200". Type, E, Fy and Fu are fixed
 * values exposed through IProfiles.
 */
using System;
using System.Collections.Generic;

namespace Pelvilor.DataModel.Profiles
{
    /// <summary>
    /// Deriving from Dictionary makes every Dictionary member public, so callers can add, remove or
    /// overwrite entries in the shared table. Keys use the default string comparer, which makes
    /// lookup case-sensitive: "ipe200" does not find "IPE200".
    /// </summary>
    public sealed class ProfilesI : Dictionary<string, ProfileChars>, IProfiles
    {
        /// <summary>
        /// Stays null until the first GetInstance call, and nothing in this class sets it back to
        /// null afterwards.
        /// </summary>
        private static ProfilesI instance;
        /// <summary>
        /// Matches the Type given to every entry in Initialize, including the HEA and HEB ones.
        /// </summary>
        public ProfileType Type { get { return ProfileType.I; } }
        /// <summary>
        /// E, Fy and Fu are getter-only auto-properties with initializers, so each value is fixed
        /// when the object is built and no code here changes it.
        /// </summary>
        public double E { get; } = 2.1E+11;
        public double Fy { get; } = 2.35E+08;
        public double Fu { get; } = 3.60E+08;

        /// <summary>
        /// Private, so GetInstance is the only way to get an object and the table is filled once
        /// per process rather than once per caller.
        /// </summary>
        private ProfilesI()
        {
        }

        /// <summary>
        /// The first call creates and fills the table. Any later call returns the cached object
        /// without touching its contents.
        /// </summary>
        public static ProfilesI GetInstance(CountryCode countryCode)
        {
            if (instance == null)
            {
                // The field is assigned before Initialize runs. If Initialize throws, the field
                // already holds the partly filled object, and later calls return it without
                // filling it again.
                instance = new ProfilesI();
                // Must follow construction because the constructor adds nothing. Calling it a
                // second time on the same object would throw ArgumentException from Add at the
                // first duplicate key, "IPE140".
                instance.Initialize();
            }
            return instance;
        }
        public void SetMaterial(double fy, double fu)
        {
        }
        /// <summary>
        /// Adds every entry by hand in repeated blocks: set the key, create a fresh ProfileChars,
        /// set Type, Name and Values, then Add. The new ProfileChars in each block matters, because
        /// reusing pr without it would leave several keys pointing at one object holding the last
        /// values written. Add rejects a repeated key, so a pasted block that keeps an earlier key
        /// throws and stops the filling partway.
        /// </summary>
        void Initialize()
        {            
            // Key and Name are written separately in each block but hold the same text. A lookup
            // by key therefore returns the entry whose Name equals that key.
            string key = "IPE140";
            ProfileChars pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "IPE140";
            // Every Values array has six numbers in the same positions, and in every entry here
            // the second and third numbers are equal. The code only stores them, so their meaning
            // is fixed by whatever reads ProfileChars.Values.
            pr.Values = new[] { 0.14, 0.073, 0.073, 0.0047, 0.0069, 0.007 };
            this.Add(key, pr);
            key = "IPE160";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "IPE160";
            pr.Values = new[] { 0.16, 0.082, 0.082, 0.005, 0.0074, 0.009 };
            this.Add(key, pr);
            key = "IPE180";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "IPE180";
            pr.Values = new[] { 0.18, 0.091, 0.091, 0.0053, 0.008, 0.009 };
            this.Add(key, pr);
            key = "IPE200";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "IPE200";
            pr.Values = new[] { 0.20, 0.100, 0.100, 0.0056, 0.0085, 0.012 };
            this.Add(key, pr);
            key = "IPE220";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "IPE220";
            pr.Values = new[] { 0.22, 0.110, 0.110, 0.0059, 0.0092, 0.012 };
            this.Add(key, pr);
            key = "IPE240";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "IPE240";
            pr.Values = new[] { 0.24, 0.120, 0.120, 0.0062, 0.0098, 0.015 };
            this.Add(key, pr);
            key = "IPE270";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "IPE270";
            pr.Values = new[] { 0.27, 0.135, 0.135, 0.0066, 0.0102, 0.015 };
            this.Add(key, pr);
            key = "IPE300";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "IPE300";
            pr.Values = new[] { 0.30, 0.150, 0.150, 0.0075, 0.0107, 0.015 };
            this.Add(key, pr);
            key = "IPE330";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "IPE330";
            pr.Values = new[] { 0.33, 0.160, 0.160, 0.008, 0.0115, 0.018 };
            this.Add(key, pr);
            key = "IPE360";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "IPE360";
            pr.Values = new[] { 0.36, 0.170, 0.170, 0.0086, 0.0127, 0.018 };
            this.Add(key, pr);
            key = "IPE400";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "IPE400";
            pr.Values = new[] { 0.40, 0.180, 0.180, 0.0094, 0.0135, 0.021 };
            this.Add(key, pr);
            key = "IPE450";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "IPE450";
            pr.Values = new[] { 0.45, 0.190, 0.190, 0.0102, 0.0146, 0.021 };
            this.Add(key, pr);
            key = "IPE500";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "IPE500";
            pr.Values = new[] { 0.50, 0.20, 0.20, 0.0071, 0.016, 0.021 };
            // The IPE group ends with its thirteenth entry. Its sizes run 140 to 500 in uneven
            // steps, for example 240 to 270 and then 270 to 300.
            this.Add(key, pr);
            //-----------------------------HEA----------------
            key = "HEA140";
            // The HEA entries follow the same block pattern and are also tagged ProfileType.I.
            // Type alone therefore cannot separate the IPE, HEA and HEB families; only the key
            // prefix does.
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEA140";
            pr.Values = new[] { 0.13, 0.14, 0.14, 0.0055, 0.0085, 0.012 };
            this.Add(key, pr);
            key = "HEA160";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEA160";
            pr.Values = new[] { 0.15, 0.16, 0.16, 0.006, 0.009, 0.015 };
            this.Add(key, pr);
            key = "HEA180";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEA180";
            pr.Values = new[] { 0.17, 0.18, 0.18, 0.006, 0.0095, 0.015 };
            this.Add(key, pr);
            key = "HEA200";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEA200";
            pr.Values = new[] { 0.19, 0.20, 0.20, 0.0065, 0.010, 0.018 };
            this.Add(key, pr);
            key = "HEA220";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEA220";
            pr.Values = new[] { 0.21, 0.22, 0.22, 0.007, 0.011, 0.018 };
            this.Add(key, pr);
            key = "HEA240";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEA240";
            pr.Values = new[] { 0.23, 0.24, 0.24, 0.0075, 0.012, 0.021 };
            this.Add(key, pr);
            key = "HEA260";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEA260";
            pr.Values = new[] { 0.25, 0.26, 0.26, 0.0075, 0.0125, 0.024 };
            this.Add(key, pr);
            key = "HEA280";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEA280";
            pr.Values = new[] { 0.27, 0.28, 0.28, 0.008, 0.013, 0.024 };
            this.Add(key, pr);
            key = "HEA300";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEA300";
            pr.Values = new[] { 0.29, 0.30, 0.30, 0.0085, 0.014, 0.027 };
            this.Add(key, pr);
            key = "HEA320";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEA320";
            // From HEA320 onward the second and third numbers stay at 0.30, while the first number
            // keeps growing, from 0.31 here up to 0.49 for HEA500.
            pr.Values = new[] { 0.31, 0.30, 0.30, 0.009, 0.0155, 0.027 };
            this.Add(key, pr);
            key = "HEA340";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEA340";
            pr.Values = new[] { 0.33, 0.30, 0.30, 0.0095, 0.0165, 0.027 };
            this.Add(key, pr);
            key = "HEA360";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEA360";
            pr.Values = new[] { 0.35, 0.30, 0.30, 0.01, 0.0175, 0.027 };
            this.Add(key, pr);
            key = "HEA400";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEA400";
            pr.Values = new[] { 0.39, 0.30, 0.30, 0.011, 0.019, 0.027 };
            this.Add(key, pr);
            key = "HEA450";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEA450";
            pr.Values = new[] { 0.44, 0.30, 0.30, 0.0115, 0.021, 0.027 };
            this.Add(key, pr);
            key = "HEA500";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEA500";
            pr.Values = new[] { 0.49, 0.30, 0.30, 0.012, 0.023, 0.027 };
            this.Add(key, pr);
            //----------------------------------HEB-------------------------------------
            key = "HEB140";
            // The HEB entries repeat the pattern. From HEB140 to HEB300 the first three numbers
            // are equal in each array, for example 0.20, 0.20, 0.20 for HEB200.
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEB140";
            pr.Values = new[] { 0.14, 0.14, 0.14, 0.007, 0.012, 0.012 };
            this.Add(key, pr);
            key = "HEB160";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEB160";
            pr.Values = new[] { 0.16, 0.16, 0.16, 0.008, 0.013, 0.015 };
            this.Add(key, pr);
            key = "HEB180";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEB180";
            pr.Values = new[] { 0.18, 0.18, 0.18, 0.0085, 0.014, 0.015 };
            this.Add(key, pr);
            key = "HEB200";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEB200";
            pr.Values = new[] { 0.20, 0.20, 0.20, 0.009, 0.015, 0.018 };
            this.Add(key, pr);
            key = "HEB220";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEB220";
            pr.Values = new[] { 0.22, 0.22, 0.22, 0.0095, 0.016, 0.018 };
            this.Add(key, pr);
            key = "HEB240";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEB240";
            pr.Values = new[] { 0.24, 0.24, 0.24, 0.010, 0.017, 0.021 };
            this.Add(key, pr);
            key = "HEB260";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEB260";
            pr.Values = new[] { 0.26, 0.26, 0.26, 0.010, 0.0175, 0.024 };
            this.Add(key, pr);
            key = "HEB280";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEB280";
            pr.Values = new[] { 0.28, 0.28, 0.28, 0.0105, 0.018, 0.024 };
            this.Add(key, pr);
            key = "HEB300";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEB300";
            pr.Values = new[] { 0.30, 0.30, 0.30, 0.011, 0.019, 0.027 };
            this.Add(key, pr);
            key = "HEB320";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEB320";
            // From HEB320 onward the second and third numbers stay at 0.30 while the first keeps
            // growing, the same pattern as HEA above.
            pr.Values = new[] { 0.32, 0.30, 0.30, 0.0115, 0.0205, 0.027 };
            this.Add(key, pr);
            key = "HEB340";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEB340";
            pr.Values = new[] { 0.34, 0.30, 0.30, 0.012, 0.0215, 0.027 };
            this.Add(key, pr);
            key = "HEB360";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEB360";
            pr.Values = new[] { 0.36, 0.30, 0.30, 0.0125, 0.0225, 0.027 };
            this.Add(key, pr);
            key = "HEB400";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEB400";
            pr.Values = new[] { 0.40, 0.30, 0.30, 0.0135, 0.0240, 0.027 };
            this.Add(key, pr);
            key = "HEB450";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEB450";
            pr.Values = new[] { 0.45, 0.30, 0.30, 0.0140, 0.0260, 0.027 };
            this.Add(key, pr);
            key = "HEB500";
            pr = new ProfileChars();
            pr.Type = ProfileType.I;
            pr.Name = "HEB500";
            // After this last Add the table holds 43 entries: 13 IPE, 15 HEA and 15 HEB.
            pr.Values = new[] { 0.5, 0.30, 0.30, 0.0145, 0.028, 0.027 };
            this.Add(key, pr);
        }
    }
}
