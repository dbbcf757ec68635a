namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// An anchor's check result: a bolt's result with the anchor's own formulas' values.
    /// </summary>
    public interface IAnchorCheckResData : IBoltCheckResData, IAnchorFormulasContext, IStandOffAnchorFormulasContext
    {
        /// <summary>The kind of the anchor's embedded end.</summary>
        SyneLin.Connections.Data.AnchorType AnchorType { get; set; }
    }
}
