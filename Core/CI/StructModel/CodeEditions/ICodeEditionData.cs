namespace CI.StructModel.CodeEditions
{
    /// <summary>
    /// The editions of the codes a project is designed to.
    /// </summary>
    public interface ICodeEditionData
    {
        ConcreteCodeEdition ConcreteEdition { get; }

        /// <summary>The steel code's edition (None where the data gives none).</summary>
        SteelCodeEdition SteelEdition => SteelCodeEdition.None;
    }
}
