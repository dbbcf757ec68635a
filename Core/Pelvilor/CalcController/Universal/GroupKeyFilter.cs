namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Finds the family (UniversalModuleController.GroupOfProfilesDepth) that already lists a
    /// name prefix.
    /// </summary>
    internal class GroupKeyFilter
    {
        public string GroupName { get; set; }

        public bool Matches(UniversalModuleController.GroupOfProfilesDepth group) => group.ProfileDepths.Contains(GroupName);
    }
}
