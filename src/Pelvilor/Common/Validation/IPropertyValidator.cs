/*
 * Validates a value, then exposes HasError and a Message.
 */
namespace Pelvilor.Common.Validation
{
    public interface IPropertyValidator
    {
        string Message { get; }
        bool HasError { get; }
        bool Validate(object value);
    }
}
