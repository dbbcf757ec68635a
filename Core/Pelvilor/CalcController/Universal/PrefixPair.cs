namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// The name prefixes of two neighbouring profiles of a combination, matched against the
    /// families (UniversalModuleController.GroupOfProfilesDepth) that list them.
    /// </summary>
    internal class PrefixPair
    {
        public string StartPrefix { get; set; }

        public string EndPrefix { get; set; }

        public bool MatchesStart(UniversalModuleController.GroupOfProfilesDepth group) => group.ProfileDepths.Contains(StartPrefix);

        public bool MatchesEnd(UniversalModuleController.GroupOfProfilesDepth group) => group.ProfileDepths.Contains(EndPrefix);
    }
}
