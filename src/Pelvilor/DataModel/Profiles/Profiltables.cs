/*
 * Builds a shared, read-mostly table of SHS profiles keyed by name, plus a helper that resets five
 * other profile tables together. ProfilesSHS is itself a Dictionary from name to ProfileChars. Its
 * single instance is created and filled the first time GetInstance is called, and every later call
 * returns that same object. Callers then look profiles up by their exact key and read the
 * two-element Values array. The three material values are fixed at their initialisers: SetMaterial
 * always throws, so this table cannot change them. ProfilesManager.ResetAll does not touch
 * ProfilesSHS, so its cached instance stays in place once it has been built.
 */
using System;
using System.Collections.Generic;

namespace Pelvilor.DataModel.Profiles
{
    /// <summary>
    /// Static entry point for clearing several profile tables in one call; it holds no state of its
    /// own.
    /// </summary>
    public static class ProfilesManager
    {
        /// <summary>
        /// Calls Reset on ProfilesC, ProfilesCp, ProfilesE, ProfilesM and ProfilesZ in that order.
        /// If one call throws, the tables after it are not reached. ProfilesSHS is not in this
        /// list, so its singleton and its entries survive this call.
        /// </summary>
        public static void ResetAll()
        {
            ProfilesC.Reset();
            ProfilesCp.Reset();
            ProfilesE.Reset();
            ProfilesM.Reset();
            ProfilesZ.Reset();
        }
    }        
    /// <summary>
    /// Sealed Dictionary subclass that serves as both the lookup table and the IProfiles
    /// implementation. Entries are reached with the normal Dictionary members such as TryGetValue,
    /// the indexer, Keys and Count. Keys use the default string comparer, which is ordinal and
    /// case-sensitive, so "shs70/70/3.0" does not match "SHS70/70/3.0".
    /// </summary>
    public sealed class ProfilesSHS : Dictionary<String, ProfileChars>, IProfiles
    {
        /// <summary>
        /// Process-wide cache for the single table. It stays null until the first GetInstance call
        /// and is never cleared afterwards, since ResetAll skips this class and no member here sets
        /// it back to null.
        /// </summary>
        static ProfilesSHS instance = null;
        /// <summary>
        /// Fixed value exposed through IProfiles. It is get-only with an initialiser, so nothing
        /// outside a constructor can assign it, and it is the same for every entry in the table.
        /// </summary>
        public double E { get; } = 210000000000;
        /// <summary>
        /// Fixed value; SetMaterial cannot change it because that method throws before doing any
        /// work.
        /// </summary>
        public double Fy { get; } = 235000000;
        /// <summary>
        /// Fixed value, like Fy; both stay at their initialisers for the life of the singleton.
        /// </summary>
        public double Fu { get; } = 360000000;

        /// <summary>
        /// Private, so the only way to get an instance is GetInstance. The base Dictionary starts
        /// empty, and Initialize fills it afterwards.
        /// </summary>
        private ProfilesSHS()
        {

        }

        /// <summary>
        /// Reports SHS for the whole table; every entry added by Initialize also sets its own Type
        /// to SHS, so the two always agree.
        /// </summary>
        public ProfileType Type { get =>ProfileType.SHS;  }

        /// <summary>
        /// Lazily creates the table on the first call and returns the same instance on every call
        /// after that. The countryCode argument is never read, so callers passing different codes
        /// all get one identical table.
        /// </summary>
        public static ProfilesSHS GetInstance(CountryCode countryCode)
        {

            // The null check is what keeps Initialize to a single run. Running Initialize a second
            // time on the filled dictionary would make the first Add throw ArgumentException for a
            // duplicate key.
            if (instance == null)
            {
                // The instance is stored in the field before it is filled, and Initialize then
                // adds all 68 entries to that stored object.
                instance = new ProfilesSHS();
                instance.Initialize();
            }
            return instance;

        }

        /// <summary>
        /// Part of IProfiles, but this table does not support changing its material. Every call
        /// fails, whatever fy and fu are passed, and E, Fy and Fu keep their initial values.
        /// </summary>
        public void SetMaterial(double fy, double fu)
        {
            // Thrown unconditionally, so callers that handle several IProfiles kinds generically
            // must catch it or skip SHS tables.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Adds 68 entries, sorted by side and then by thickness. Each braced block declares its
        /// own key and PT, which is what allows the same variable names to be reused 68 times in
        /// one method. Within each block the key and Name are the same literal. Values[0] equals
        /// the key's first number divided by 1000, and Values[1] equals its last number divided by
        /// 1000. For example, "SHS70/70/3.0" gives { 0.07, 0.003 }.
        /// </summary>
        private void Initialize()
        {
            {
                // Because Add is used rather than the indexer, a duplicate key anywhere in this
                // method would throw ArgumentException and leave the table part-filled. Any new
                // entry must therefore use a key that no other entry uses.
                string key = "SHS70/70/3.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS70/70/3.0";
                // The array holds only one side value even though the key repeats the side twice.
                // Code that needs both sides must use Values[0] for each.
                PT.Values = new double[] { 0.07, 0.003000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS70/70/3.6";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS70/70/3.6";
                PT.Values = new double[] { 0.07, 0.003600 };
                this.Add(key, PT);
            }
            {
                string key = "SHS70/70/5.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS70/70/5.0";
                PT.Values = new double[] { 0.07, 0.005000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS70/70/6.3";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS70/70/6.3";
                PT.Values = new double[] { 0.07, 0.006300 };
                this.Add(key, PT);
            }
            {
                string key = "SHS70/70/8.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS70/70/8.0";
                PT.Values = new double[] { 0.07, 0.008000 };
                this.Add(key, PT);
            }
            {
                // Starts the 80 group, which has the same five thicknesses as the 70 group: 3.0,
                // 3.6, 5.0, 6.3 and 8.0.
                string key = "SHS80/80/3.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS80/80/3.0";
                PT.Values = new double[] { 0.08, 0.003000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS80/80/3.6";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS80/80/3.6";
                PT.Values = new double[] { 0.08, 0.003600 };
                this.Add(key, PT);
            }
            {
                string key = "SHS80/80/5.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS80/80/5.0";
                PT.Values = new double[] { 0.08, 0.005000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS80/80/6.3";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS80/80/6.3";
                PT.Values = new double[] { 0.08, 0.006300 };
                this.Add(key, PT);
            }
            {
                string key = "SHS80/80/8.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS80/80/8.0";
                PT.Values = new double[] { 0.08, 0.008000 };
                this.Add(key, PT);
            }
            {
                // The 90 group starts at 3.6 and has no 3.0 entry. Looking up "SHS90/90/3.0" with
                // the indexer therefore throws KeyNotFoundException; TryGetValue returns false
                // instead.
                string key = "SHS90/90/3.6";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS90/90/3.6";
                PT.Values = new double[] { 0.09, 0.003600 };
                this.Add(key, PT);
            }
            {
                string key = "SHS90/90/5.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS90/90/5.0";
                PT.Values = new double[] { 0.09, 0.005000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS90/90/6.3";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS90/90/6.3";
                PT.Values = new double[] { 0.09, 0.006300 };
                this.Add(key, PT);
            }
            {
                string key = "SHS90/90/8.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS90/90/8.0";
                PT.Values = new double[] { 0.09, 0.008000 };
                this.Add(key, PT);
            }
            {
                // From this group on, the thinnest entry is 4.0 rather than 3.0 or 3.6.
                // "SHS100/100/4.0" maps to { 0.1, 0.004 }.
                string key = "SHS100/100/4.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS100/100/4.0";
                // A double cannot hold 0.1 exactly. Code that compares Values entries against
                // computed numbers should use a tolerance rather than ==.
                PT.Values = new double[] { 0.1, 0.004000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS100/100/5.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS100/100/5.0";
                PT.Values = new double[] { 0.1, 0.005000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS100/100/6.3";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS100/100/6.3";
                PT.Values = new double[] { 0.1, 0.006300 };
                this.Add(key, PT);
            }
            {
                string key = "SHS100/100/8.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS100/100/8.0";
                PT.Values = new double[] { 0.1, 0.008000 };
                this.Add(key, PT);
            }
            {
                // The key uses "10.0" with one decimal place. "SHS100/100/10" would be a different
                // string and would not be found.
                string key = "SHS100/100/10.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS100/100/10.0";
                PT.Values = new double[] { 0.1, 0.010000 };
                this.Add(key, PT);
            }
            {
                // The 120 group has six thicknesses and is the first to reach 12.5. For example,
                // "SHS120/120/12.5" gives Values[1] = 12.5 / 1000 = 0.0125.
                string key = "SHS120/120/4.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS120/120/4.0";
                PT.Values = new double[] { 0.12, 0.004000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS120/120/5.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS120/120/5.0";
                PT.Values = new double[] { 0.12, 0.005000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS120/120/6.3";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS120/120/6.3";
                PT.Values = new double[] { 0.12, 0.006300 };
                this.Add(key, PT);
            }
            {
                string key = "SHS120/120/8.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS120/120/8.0";
                PT.Values = new double[] { 0.12, 0.008000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS120/120/10.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS120/120/10.0";
                PT.Values = new double[] { 0.12, 0.010000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS120/120/12.5";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS120/120/12.5";
                // The trailing zeros in literals such as 0.012500 do not change the value;
                // 0.012500 and 0.0125 are the same double.
                PT.Values = new double[] { 0.12, 0.012500 };
                this.Add(key, PT);
            }
            {
                // The 140 group starts at 5.0, so no 4.0 entry exists for this side. Its
                // thicknesses run 5.0, 6.3, 8.0, 10.0 and 12.5.
                string key = "SHS140/140/5.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS140/140/5.0";
                PT.Values = new double[] { 0.14, 0.005000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS140/140/6.3";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS140/140/6.3";
                PT.Values = new double[] { 0.14, 0.006300 };
                this.Add(key, PT);
            }
            {
                string key = "SHS140/140/8.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS140/140/8.0";
                PT.Values = new double[] { 0.14, 0.008000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS140/140/10.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS140/140/10.0";
                PT.Values = new double[] { 0.14, 0.010000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS140/140/12.5";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS140/140/12.5";
                PT.Values = new double[] { 0.14, 0.012500 };
                this.Add(key, PT);
            }
            {
                // The 150 group is the first to include 16.0. "SHS150/150/16.0" maps to { 0.15,
                // 0.016 }.
                string key = "SHS150/150/5.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS150/150/5.0";
                PT.Values = new double[] { 0.15, 0.005000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS150/150/6.3";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS150/150/6.3";
                PT.Values = new double[] { 0.15, 0.006300 };
                this.Add(key, PT);
            }
            {
                string key = "SHS150/150/8.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS150/150/8.0";
                PT.Values = new double[] { 0.15, 0.008000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS150/150/10.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS150/150/10.0";
                PT.Values = new double[] { 0.15, 0.010000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS150/150/12.5";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS150/150/12.5";
                PT.Values = new double[] { 0.15, 0.012500 };
                this.Add(key, PT);
            }
            {
                string key = "SHS150/150/16.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS150/150/16.0";
                PT.Values = new double[] { 0.15, 0.016000 };
                this.Add(key, PT);
            }
            {
                // The 160 group has the same six thicknesses as 150, from 5.0 up to 16.0.
                string key = "SHS160/160/5.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS160/160/5.0";
                PT.Values = new double[] { 0.16, 0.005000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS160/160/6.3";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS160/160/6.3";
                PT.Values = new double[] { 0.16, 0.006300 };
                this.Add(key, PT);
            }
            {
                string key = "SHS160/160/8.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS160/160/8.0";
                PT.Values = new double[] { 0.16, 0.008000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS160/160/10.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS160/160/10.0";
                PT.Values = new double[] { 0.16, 0.010000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS160/160/12.5";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS160/160/12.5";
                PT.Values = new double[] { 0.16, 0.012500 };
                this.Add(key, PT);
            }
            {
                string key = "SHS160/160/16.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS160/160/16.0";
                PT.Values = new double[] { 0.16, 0.016000 };
                this.Add(key, PT);
            }
            {
                // Six entries for side 180. For example, "SHS180/180/8.0" gives { 0.18, 0.008 }.
                string key = "SHS180/180/5.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS180/180/5.0";
                PT.Values = new double[] { 0.18, 0.005000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS180/180/6.3";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS180/180/6.3";
                PT.Values = new double[] { 0.18, 0.006300 };
                this.Add(key, PT);
            }
            {
                string key = "SHS180/180/8.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS180/180/8.0";
                PT.Values = new double[] { 0.18, 0.008000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS180/180/10.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS180/180/10.0";
                PT.Values = new double[] { 0.18, 0.010000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS180/180/12.5";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS180/180/12.5";
                PT.Values = new double[] { 0.18, 0.012500 };
                this.Add(key, PT);
            }
            {
                string key = "SHS180/180/16.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS180/180/16.0";
                PT.Values = new double[] { 0.18, 0.016000 };
                this.Add(key, PT);
            }
            {
                // Six entries for side 200. They are added in ascending thickness, but code that
                // needs a sorted list should sort Keys or Values explicitly rather than rely on
                // the Dictionary's enumeration order.
                string key = "SHS200/200/5.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS200/200/5.0";
                PT.Values = new double[] { 0.2, 0.005000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS200/200/6.3";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS200/200/6.3";
                PT.Values = new double[] { 0.2, 0.006300 };
                this.Add(key, PT);
            }
            {
                string key = "SHS200/200/8.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS200/200/8.0";
                PT.Values = new double[] { 0.2, 0.008000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS200/200/10.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS200/200/10.0";
                PT.Values = new double[] { 0.2, 0.010000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS200/200/12.5";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS200/200/12.5";
                PT.Values = new double[] { 0.2, 0.012500 };
                this.Add(key, PT);
            }
            {
                string key = "SHS200/200/16.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS200/200/16.0";
                PT.Values = new double[] { 0.2, 0.016000 };
                this.Add(key, PT);
            }
            {
                // The 250 group starts at 6.3, so 5.0 is not available for sides of 250 and above.
                string key = "SHS250/250/6.3";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS250/250/6.3";
                PT.Values = new double[] { 0.25, 0.006300 };
                this.Add(key, PT);
            }
            {
                string key = "SHS250/250/8.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS250/250/8.0";
                PT.Values = new double[] { 0.25, 0.008000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS250/250/10.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS250/250/10.0";
                PT.Values = new double[] { 0.25, 0.010000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS250/250/12.5";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS250/250/12.5";
                PT.Values = new double[] { 0.25, 0.012500 };
                this.Add(key, PT);
            }
            {
                string key = "SHS250/250/16.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS250/250/16.0";
                PT.Values = new double[] { 0.25, 0.016000 };
                this.Add(key, PT);
            }
            {
                // The 260 group stops at 12.5 and has no 16.0 entry. It holds four entries: 6.3,
                // 8.0, 10.0 and 12.5.
                string key = "SHS260/260/6.3";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS260/260/6.3";
                PT.Values = new double[] { 0.26, 0.006300 };
                this.Add(key, PT);
            }
            {
                string key = "SHS260/260/8.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS260/260/8.0";
                PT.Values = new double[] { 0.26, 0.008000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS260/260/10.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS260/260/10.0";
                PT.Values = new double[] { 0.26, 0.010000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS260/260/12.5";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS260/260/12.5";
                PT.Values = new double[] { 0.26, 0.012500 };
                this.Add(key, PT);
            }
            {
                // The largest side in the table. It has five thicknesses from 6.3 to 16.0, with
                // "SHS300/300/6.3" mapping to { 0.3, 0.0063 }.
                string key = "SHS300/300/6.3";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS300/300/6.3";
                PT.Values = new double[] { 0.3, 0.006300 };
                this.Add(key, PT);
            }
            {
                string key = "SHS300/300/8.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS300/300/8.0";
                PT.Values = new double[] { 0.3, 0.008000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS300/300/10.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS300/300/10.0";
                PT.Values = new double[] { 0.3, 0.010000 };
                this.Add(key, PT);
            }
            {
                string key = "SHS300/300/12.5";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS300/300/12.5";
                PT.Values = new double[] { 0.3, 0.012500 };
                this.Add(key, PT);
            }
            {
                // This is the last Add, which brings Count to 68 when Initialize returns normally.
                // Any entry added after this line must keep Values in the same two-element order,
                // or readers of Values[0] and Values[1] will get the wrong numbers.
                string key = "SHS300/300/16.0";
                ProfileChars PT = new ProfileChars();
                PT.Type = ProfileType.SHS;
                PT.Name = "SHS300/300/16.0";
                PT.Values = new double[] { 0.3, 0.016000 };
                this.Add(key, PT);
            }
        }
    }
}
