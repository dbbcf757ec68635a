namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// The edition and design method of the American code.
    /// </summary>
    public enum AmericanSubcode
    {
        NoSubcode,
        AISC_10,
        AISC_16
    }
}
