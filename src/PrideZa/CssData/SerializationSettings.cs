/*
 * Options for CrossSectionSerializer.ToSerializable, where IncludeUserRef decides whether custom
 * references are kept.
 */
namespace PrideZa.CssData
{
    public class SerializationSettings
    {
        public bool IncludeUserRef { get; init; }
    }
}
