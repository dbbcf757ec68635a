namespace PrideZa.License.Tools
{
    /// <summary>
    /// A token that logs show only masked.
    /// </summary>
    public interface IAnonymizableToken
    {
        string PlainTextValue { get; }

        string AnonymizedValue { get; }
    }
}
