using System;
using System.Collections;
using System.Collections.Generic;
using DesignerSerializationVisibility = System.ComponentModel.DesignerSerializationVisibility;
using DesignerSerializationVisibilityAttribute = System.ComponentModel.DesignerSerializationVisibilityAttribute;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables.Xml;
using SyneLin.MprlService.ConversionTable;

namespace SyneLin.MprlModel.Tables.Access.Xml
{
  /// <summary>
  /// A library kept in an XML file: its root (<see cref="MprlDBRoot"/>) with the tables' containers,
  /// groups, tables and headers, and the elements' indexes. Each object is written as an element
  /// naming its type, with its simple properties as attributes and its other properties as child
  /// elements; as in XAML, a property marked Hidden is not written and one marked Content (a list
  /// with no setter) is filled in place when read. An element stored as its data contract is given
  /// out as its typed element.
  /// </summary>
  public class XamlStorage : IStorage
  {
    private const string TypeAttribute = "_type";

    public XamlStorage(StorageType storageType, string path)
    {
      StorageType = storageType;
      Path = path;
      StorageData = MprlDBFactory.CreateDBRoot();
    }

    public string Path { get; set; }

    public StorageType StorageType { get; }

    public IMprlConversionTablesIndex ConversionTables { get; set; }

    public MprlDBRoot StorageData { get; private set; }

    public bool Load(bool refresh = false)
    {
      if (string.IsNullOrEmpty(Path) || !File.Exists(Path))
        return false;
      StorageData = (MprlDBRoot)ReadObject(XDocument.Load(Path).Root);
      return true;
    }

    public void Save()
    {
      string folder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path));
      Directory.CreateDirectory(folder);
      new XDocument(WriteObject(nameof(MprlDBRoot), StorageData)).Save(Path);
    }

    /// <summary>
    /// Drops what was read, so a following Load reads the file again.
    /// </summary>
    public void Close()
    {
      StorageData = MprlDBFactory.CreateDBRoot();
    }

    public IList<DatabaseTableDescription> GetDatabaseTree(IMprlFilter filter)
    {
      var tree = new List<DatabaseTableDescription>();
      foreach (MprlTableTypeContainer container in StorageData.TableTypeContainerList)
      {
        if (filter != null && (filter.ContainerType & container.ContainerType) == 0)
          continue;
        foreach (MprlTableGroup group in container.Groups)
        {
          foreach (IMprlElementHeaderTable table in group.Tables.Where(t => Passes(filter, t)))
          {
            tree.Add(new DatabaseTableDescription
            {
              TableName = table.Name,
              TableUniqueID = table.UniqueTableID,
              GroupName = group.Name,
              TableGroupID = group.GroupID,
              ContainerType = container.ContainerType,
              CountryCode = (table as MprlMaterialElementHeaderTable)?.CountryCode ?? (table as MprlFastenerElementHeaderTable)?.CountryCode ?? CI.CountryCode.None,
              UserTable = StorageType == StorageType.XamlUserTable || StorageType == StorageType.UserMprlDbJson,
            });
          }
        }
      }
      return tree;
    }

    public IList<IMprlElementHeader> GetTable(Guid tableID)
    {
      return StorageData.GetTable(tableID);
    }

    public IMprlElement GetElement(IMprlElementHeader elementHeader)
    {
      IMprlElement element = StorageData.GetElement(elementHeader);
      if (element is MprlElementData data)
        return MprlElementDataConverter.ConvertMprlElementData(data) ?? data;
      return element;
    }

    public IMprlElementHeader GetElementById(Guid tableId, Guid elementId)
    {
      return GetTable(tableId)?.FirstOrDefault(h => h.UniqueElementId == elementId);
    }

    public IList<PropertyDescriptor> GetTableProperties(Guid tableID)
    {
      IMprlElementHeaderTable table = StorageData.FindTable(tableID);
      if (table == null)
        return new List<PropertyDescriptor>();
      return SimpleProperties(table.GetType())
        .Select(p => new PropertyDescriptor { Name = p.Name, Value = p.GetValue(table), Type = p.PropertyType.ToString() })
        .ToList();
    }

    public MprlTableProperties GetTablePropertiesStructured(Guid tableID)
    {
      var properties = new MprlTableProperties();
      foreach (PropertyDescriptor property in GetTableProperties(tableID))
        properties.Properties.Add(property);
      return properties;
    }

    public IMprlElementHeader SearchElement(IMprlFilter filter, string elementName, string[] nameConversionTable = null)
    {
      return GetDatabaseTree(filter)
        .Select(t => SearchElementInTable(elementName, t.TableUniqueID, nameConversionTable))
        .FirstOrDefault(h => h != null);
    }

    public IMprlElementHeader SearchElementInTable(string elementName, Guid tableId, string[] nameConversionTable = null)
    {
      var names = new[] { elementName }.Concat(nameConversionTable ?? Array.Empty<string>()).ToList();
      return GetTable(tableId)?.FirstOrDefault(h => names.Contains(h.Name));
    }

    private static bool Passes(IMprlFilter filter, IMprlElementHeaderTable table)
    {
      if (filter == null)
        return true;
      switch (table)
      {
        case MprlMaterialElementHeaderTable material:
          return (filter.MaterialFilter == MaterialType.mtAll || material.MaterialType == MaterialType.mtAll || material.MaterialType == filter.MaterialFilter)
            && (filter.CountryCodeFilter == CI.CountryCode.None || material.CountryCode == CI.CountryCode.None || material.CountryCode == filter.CountryCodeFilter);
        case MprlCssElementHeaderTable css:
          return filter.CrossSectionTypeFilter == CssType.cstAll || css.CrossSectionType == CssType.cstAll || css.CrossSectionType == filter.CrossSectionTypeFilter;
      }
      return true;
    }

    private static bool IsSimple(Type type)
    {
      type = Nullable.GetUnderlyingType(type) ?? type;
      return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Guid) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(object);
    }

    private static IEnumerable<PropertyInfo> SimpleProperties(Type type)
    {
      return Properties(type).Where(p => IsSimple(p.PropertyType) && p.CanWrite);
    }

    /// <summary>
    /// The public properties that are written: readable, not indexers, not marked Hidden.
    /// </summary>
    private static IEnumerable<PropertyInfo> Properties(Type type)
    {
      return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
        .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
        .Where(p => p.GetCustomAttribute<DesignerSerializationVisibilityAttribute>()?.Visibility != DesignerSerializationVisibility.Hidden)
        .GroupBy(p => p.Name).Select(g => g.First());
    }

    private static string Text(object value)
    {
      switch (value)
      {
        case Guid guid:
          return guid.ToString();
        case Enum e:
          return e.ToString();
        case IFormattable formattable:
          return formattable.ToString(null, CultureInfo.InvariantCulture);
      }
      return value.ToString();
    }

    private static object Parse(string text, Type type)
    {
      type = Nullable.GetUnderlyingType(type) ?? type;
      if (type == typeof(string))
        return text;
      if (type == typeof(Guid))
        return Guid.Parse(text);
      if (type.IsEnum)
        return Enum.Parse(type, text);
      return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    private static Type FindType(string name)
    {
      return typeof(XamlStorage).Assembly.GetType(name) ?? Type.GetType(name, true);
    }

    private static XElement WriteObject(string elementName, object value)
    {
      var element = new XElement(elementName, new XAttribute(TypeAttribute, value.GetType().FullName));
      foreach (PropertyInfo property in Properties(value.GetType()))
      {
        object propertyValue = property.GetValue(value);
        if (propertyValue == null)
          continue;
        if (IsSimple(property.PropertyType))
        {
          if (!property.CanWrite)
            continue;
          element.Add(new XAttribute(property.Name, Text(propertyValue)));
          if (property.PropertyType == typeof(object))
            element.Add(new XAttribute(property.Name + "." + TypeAttribute, propertyValue.GetType().FullName));
        }
        else if (propertyValue is IList list)
        {
          element.Add(new XElement(property.Name, list.Cast<object>().Where(o => o != null).Select(o => WriteObject("Item", o))));
        }
        else if (property.CanWrite)
        {
          element.Add(new XElement(property.Name, WriteObject("Item", propertyValue)));
        }
      }
      return element;
    }

    private static object ReadObject(XElement element)
    {
      Type type = FindType(element.Attribute(TypeAttribute).Value);
      object value = Activator.CreateInstance(type, true);
      foreach (PropertyInfo property in Properties(type))
      {
        if (IsSimple(property.PropertyType))
        {
          XAttribute attribute = element.Attribute(property.Name);
          if (attribute == null || !property.CanWrite)
            continue;
          Type valueType = property.PropertyType == typeof(object)
            ? FindType(element.Attribute(property.Name + "." + TypeAttribute).Value)
            : property.PropertyType;
          property.SetValue(value, Parse(attribute.Value, valueType));
          continue;
        }
        XElement child = element.Element(property.Name);
        if (child == null)
          continue;
        if (property.GetValue(value) is IList list)
        {
          list.Clear();
          foreach (XElement item in child.Elements())
            list.Add(ReadObject(item));
        }
        else if (property.CanWrite && child.Elements().FirstOrDefault() is XElement item)
        {
          property.SetValue(value, ReadObject(item));
        }
      }
      return value;
    }
  }
}
