namespace Pelvilor.ClimaLoads
{
    /// <summary>
    /// Key prefixes of the wind report: the terrain label key is the prefix followed by the
    /// terrain category's name.
    /// </summary>
    public static class Wind
    {
        public const string Wind_TerrainType = "Wind_TerrainType";
    }
}
