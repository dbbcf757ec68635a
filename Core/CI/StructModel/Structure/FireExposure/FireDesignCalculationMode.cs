namespace CI.StructModel.Structure.FireExposure
{
    /// <summary>
    /// How the temperatures of a connection's parts are taken in a fire design.
    /// </summary>
    public enum FireDesignCalculationMode
    {
        Automatic,
        UniformTemperature,
        TemperatureDependentOnPlatesThickness,
        ByPlatesTemperatures,
        ByPlatesTemperatures_V2
    }
}
