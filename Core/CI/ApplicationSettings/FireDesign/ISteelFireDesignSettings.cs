namespace CI.ApplicationSettings.FireDesign
{
    /// <summary>
    /// The steel fire design settings: the rule by which the material of plates, welds and bolts
    /// degrades with temperature.
    /// </summary>
    public interface ISteelFireDesignSettings
    {
        SteelMaterialDegradationType MaterialDegradationSteelPlates { get; }

        SteelMaterialDegradationType MaterialDegradationWelds { get; }

        SteelMaterialDegradationType MaterialDegradationBolts { get; }
    }
}
