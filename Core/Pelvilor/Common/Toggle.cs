namespace Pelvilor.Common
{
    /// <summary>
    /// A two-way switch; the variable-span report writes its full form for Unset and its reduced
    /// form for Set.
    /// </summary>
    public enum Toggle
    {
        Unset,
        Set
    }
}
