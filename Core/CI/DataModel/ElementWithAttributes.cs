using System.Collections.Generic;
using System.Linq;

namespace CI.DataModel
{
  /// <summary>
  /// A model item with attributes: an added attribute replaces the one of its type.
  /// </summary>
  public abstract class ElementWithAttributes : ModelItem, IMemberAttributes
  {
    private readonly List<object> attributes = new List<object>();

    public void AddAttribute(object attribute)
    {
      attributes.RemoveAll(a => a.GetType() == attribute.GetType());
      attributes.Add(attribute);
    }

    public bool GetAttribute<T>(out T attribute)
    {
      attribute = attributes.OfType<T>().FirstOrDefault();
      return attribute != null;
    }

    public bool HasAttribute<T>() => attributes.OfType<T>().Any();
  }
}
