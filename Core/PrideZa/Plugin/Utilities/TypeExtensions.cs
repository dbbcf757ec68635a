using System;
using System.Runtime.InteropServices;

namespace PrideZa.Plugin.Utilities
{
  /// <summary>
  /// A plug-in type's id: the GUID its Guid attribute gives.
  /// </summary>
  public static class TypeExtensions
  {
    public static Guid ConnectionTypeID(this Type type)
    {
      var attribute = (GuidAttribute)Attribute.GetCustomAttribute(type, typeof(GuidAttribute));
      return attribute == null ? type.GUID : new Guid(attribute.Value);
    }
  }
}
