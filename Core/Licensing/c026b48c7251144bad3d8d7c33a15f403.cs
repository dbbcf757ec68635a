namespace Licensing
{
    /// <summary>
    /// Call proxy: creates the validator's string table.
    /// </summary>
    internal static class c026b48c7251144bad3d8d7c33a15f403
    {
        internal static LicenseValidator.ResourceStrings cfad98320704b7eec5ca9fff27fd09667() => new LicenseValidator.ResourceStrings();
    }
}
