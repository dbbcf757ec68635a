/*
 * Read-only contract exposing a token's plain-text and anonymized string forms.
 */
namespace PrideZa.License.Abstractions;

public interface IAccessTokenDto
{
    string PlainTextValue { get; }

    string AnonymizedValue { get; }
}
