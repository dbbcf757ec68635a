namespace CI.StructModel.CodeEditions
{
    /// <summary>
    /// The editions of the codes a project is designed to.
    /// </summary>
    public interface ICodeEditionData
    {
        ConcreteCodeEdition ConcreteEdition { get; }
    }
}
