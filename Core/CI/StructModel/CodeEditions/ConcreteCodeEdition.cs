namespace CI.StructModel.CodeEditions
{
    /// <summary>
    /// The edition of the concrete code (for anchors to ACI 318).
    /// </summary>
    public enum ConcreteCodeEdition
    {
        ACI318_14,
        ACI318_19,
        ACI318_25
    }
}
