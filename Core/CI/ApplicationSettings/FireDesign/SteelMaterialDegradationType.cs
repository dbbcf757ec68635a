namespace CI.ApplicationSettings.FireDesign
{
    /// <summary>
    /// The code whose rules degrade a steel's material with temperature.
    /// </summary>
    public enum SteelMaterialDegradationType
    {
        MatDegECEN,
        MatDegAISC,
        MatDegCSA
    }
}
