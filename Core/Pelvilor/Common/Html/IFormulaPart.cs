namespace Pelvilor.Common.Html
{
    /// <summary>
    /// One piece of a report formula (constant, variable, fraction, chain, ...), written into the
    /// HTML through its ToString.
    /// </summary>
    public interface IFormulaPart
    {
    }
}
