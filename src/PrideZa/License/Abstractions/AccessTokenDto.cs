/*
 * Mutable implementation of IAccessTokenDto, so both token forms can be set after construction.
 */
namespace PrideZa.License.Abstractions;

public class AccessTokenDto : IAccessTokenDto
{
    public string PlainTextValue { get; set; }

    public string AnonymizedValue { get; set; }
}
