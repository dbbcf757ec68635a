namespace SyneLin.OpenModel.Message
{
  /// <summary>
  /// A message of the open model: its number, the type of the object and the property it concerns,
  /// and its value (the text that tells of it).
  /// </summary>
  public class OpenMessage
  {
    public MessageNumber Number { get; set; }

    public string ObjectType { get; set; }

    public string PropertyName { get; set; }

    public string Value { get; set; }

    public static OpenMessage Create(MessageNumber number, object element, string propertyName, string value)
    {
      return new OpenMessage { Number = number, ObjectType = element?.GetType().Name, PropertyName = propertyName, Value = value };
    }
  }
}
