namespace CI.StructModel.CodeEditions
{
    /// <summary>
    /// The edition of the Canadian steel code, as older projects stored it.
    /// </summary>
    public enum CanadianCodeEdition
    {
        S16_14,
        S16_19
    }
}
