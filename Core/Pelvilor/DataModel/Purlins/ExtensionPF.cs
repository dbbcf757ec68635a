using System.Collections.Generic;

namespace Pelvilor.DataModel.Purlins
{
    /// <summary>
    /// The load cases that a list of point forces adds to the combinations.
    /// </summary>
    public static class ExtensionPF
    {
        /// <summary>
        /// In first-seen order, each case once: Value brings the case of TypeOfLoadCase01 and
        /// Value2 that of TypeOfLoadCase02 (an imposed load by the floor's loading area, where given);
        /// a zero value brings nothing.
        /// </summary>
        public static IList<TypeOfLoadCase> GetAvailablePFLoadCases(CountryCode countryCode, IEnumerable<LoadForce> loadForces, MezzanineFloors.LoadingArea? loadingArea = null)
        {
            var result = new List<TypeOfLoadCase>();
            foreach (var force in loadForces)
            {
                foreach (var (value, type) in new[] { (force.Value, force.TypeOfLoadCase01), (force.Value2, force.TypeOfLoadCase02) })
                {
                    var loadCase = type.GetTypeOfLoadCase(true, countryCode, loadingArea);
                    if (value != 0 && !result.Contains(loadCase))
                    {
                        result.Add(loadCase);
                    }
                }
            }
            return result;
        }
    }
}
