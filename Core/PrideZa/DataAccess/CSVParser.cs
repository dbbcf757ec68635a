using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CI;
using SyneLin.MprlModel;
using SyneLin.MprlModel.CrossSections;
using SyneLin.MprlModel.Fasteners;
using SyneLin.MprlModel.Mat.BoltGrade;
using SyneLin.MprlModel.Mat.Concrete;
using SyneLin.MprlModel.Mat.Timber;
using SyneLin.MprlModel.Material.HeadedStud;
using SyneLin.MprlModel.Material.Reinforcement;
using SyneLin.MprlModel.Material.Steel;
using SyneLin.MprlModel.PlateThickness;
using SyneLin.MprlModel.SteelStrands;

namespace PrideZa.DataAccess
{
  /// <summary>
  /// Reads a data row of a library table's CSV file into a new element of the table's kind. The
  /// first column is the element's name, the second its id (a new one when empty); each further
  /// column names a value of the element (or of its dimensions or characteristics) and holds it in the
  /// file's units, which its unit coefficient turns into the library's. An empty cell keeps the
  /// element's value. A column that names no value, or a value that does not parse, gives null (a
  /// wrong row). Numbers are read with the decimal and group separators of the user settings.
  /// </summary>
  public static class CSVParser
  {
    public static IMprlElement ParseCssAngle(IStorage storage, string[] record, double[] unitCoeff, string[] tblHeader) => Parse(new CssAngle(), record, unitCoeff, tblHeader);

    public static IMprlElement ParseCssCHS(IStorage storage, string[] record, double[] unitCoeff, string[] tblHeader) => Parse(new CssCircularHollow(), record, unitCoeff, tblHeader);

    public static IMprlElement ParseCssChannel(IStorage storage, string[] record, double[] unitCoeff, string[] tblHeader) => Parse(new CssChannel(), record, unitCoeff, tblHeader);

    public static IMprlElement ParseCssI(IStorage storage, string[] record, double[] unitCoeff, string[] tblHeader) => Parse(new CssIProfile(), record, unitCoeff, tblHeader);

    public static IMprlElement ParseCssRHS(IStorage storage, string[] record, double[] unitCoeff, string[] tblHeader) => Parse(new CssRectangularHollow(), record, unitCoeff, tblHeader);

    public static IMprlElement ParseCssCircularBar(IStorage storage, string[] record, double[] unitCoeff, string[] tblHeader) => Parse(new CssCircularBar(), record, unitCoeff, tblHeader);

    public static IMprlElement ParseCssSHS(IStorage storage, string[] record, double[] unitCoeff, string[] tblHeader) => Parse(new CssSquareHollow(), record, unitCoeff, tblHeader);

    public static IMprlElement ParseWideFlatPlate(IStorage storage, string[] record, double[] unitCoeff, string[] tblHeader) => Parse(new CssWideFlatPlate(), record, unitCoeff, tblHeader);

    public static IMprlElement ParseCssT(IStorage storage, string[] record, double[] unitCoeff, string[] tblHeader) => Parse(new CssTSection(), record, unitCoeff, tblHeader);

    public static IMprlElement ParseSteel(IStorage storage, string[] record, double[] unitCoeff, string[] tblHeader, CountryCode countryCode) =>
      ParseMaterial(countryCode switch
      {
        CountryCode.ECEN => new MprlMaterialSteelECEN(),
        CountryCode.SIA => new MprlMaterialSteelSIA(),
        CountryCode.ACI => new MprlMaterialSteelASTM(),
        CountryCode.CAN => new MprlMaterialSteelCAN(),
        CountryCode.RUS => new MprlMaterialSteelRUS(),
        CountryCode.AUS => new MprlMaterialSteelAUS(),
        CountryCode.CHN => new MprlMaterialSteelCHN(),
        CountryCode.IND => new MprlMaterialSteelIND(),
        CountryCode.HKG => new MprlMaterialSteelHKG(),
        _ => null,
      }, MaterialType.Steel, countryCode, record, unitCoeff, tblHeader);

    public static IMprlElement ParseConcrete(IStorage storage, string[] record, double[] unitCoeff, string[] tblHeader, CountryCode countryCode) =>
      ParseMaterial(countryCode switch
      {
        CountryCode.ECEN => new MprlMaterialConcreteECEN(),
        CountryCode.SIA => new MprlMaterialConcreteSIA(),
        CountryCode.GFRP => new MprlMaterialConcreteGFRP(),
        CountryCode.ACI => new MprlMaterialConcreteACI(),
        CountryCode.CAN => new MprlMaterialConcreteCAN(),
        CountryCode.RUS => new MprlMaterialConcreteRUS(),
        CountryCode.AUS => new MprlMaterialConcreteAUS(),
        CountryCode.CHN => new MprlMaterialConcreteCHN(),
        CountryCode.IND => new MprlMaterialConcreteIND(),
        CountryCode.HKG => new MprlMaterialConcreteHKG(),
        _ => null,
      }, MaterialType.Concrete, countryCode, record, unitCoeff, tblHeader);

    public static IMprlElement ParseReinforcement(IStorage storage, string[] record, double[] unitCoeff, string[] tblHeader, CountryCode countryCode) =>
      ParseMaterial(countryCode switch
      {
        CountryCode.SIA => new MprlMaterialReinforcementSIA(),
        CountryCode.GFRP => new MprlMaterialReinforcementGFRP(),
        CountryCode.ACI or CountryCode.CAN => new MprlMaterialReinforcementACI(),
        CountryCode.AUS => new MprlMaterialReinforcementAUS(),
        CountryCode.None => null,
        _ => new MprlMaterialReinforcementECEN(),
      }, MaterialType.Reinforcement, countryCode, record, unitCoeff, tblHeader);

    public static IMprlElement ParseBoltGrade(IStorage storage, string[] record, double[] unitCoeff, string[] tblHeader, CountryCode countryCode) =>
      ParseMaterial(countryCode == CountryCode.HKG ? new MaterialBoltGradeHKG() : new MaterialBoltGrade(), MaterialType.BoltGrade, countryCode, record, unitCoeff, tblHeader);

    public static IMprlElement ParseTimber(IStorage storage, string[] record, double[] unitCoeff, string[] tblHeader, CountryCode countryCode) =>
      ParseMaterial(new MprlMaterialTimber(), MaterialType.Timber, countryCode, record, unitCoeff, tblHeader);

    public static IMprlElement ParseHeadedStudGrade(IStorage storage, string[] record, double[] unitCoeff, string[] tblHeader, CountryCode countryCode) =>
      ParseMaterial(new HeadedStudGrade(), MaterialType.HeadedStud, countryCode, record, unitCoeff, tblHeader);

    public static IMprlElement ParseSteelStrand(IStorage storage, string[] record, double[] unitCoeff, string[] tblHeader, CountryCode countryCode) =>
      ParseMaterial(countryCode switch
      {
        CountryCode.SIA => new MprlSteelStrandsSIA(),
        CountryCode.ACI or CountryCode.CAN => new MprlSteelStrandsACI(),
        CountryCode.AUS => new MprlMaterialPrestressingAUS(),
        CountryCode.None => null,
        _ => new MprlSteelStrandsECEN(),
      }, MaterialType.SteelStrands, countryCode, record, unitCoeff, tblHeader);

    public static IMprlElement ParseFastener(IStorage storage, string[] record, double[] unitCoeff, string[] tblHeader, FastenerType fastenerType, CountryCode countryCode)
    {
      MprlFastener fastener = fastenerType switch
      {
        FastenerType.Bolt => new Bolt(),
        FastenerType.Nut => new Nut(),
        FastenerType.Washer => new Washer(),
        FastenerType.Pin => new Pin(),
        FastenerType.BoltAssembly => new BoltAssembly(),
        _ => null,
      };
      if (fastener == null)
      {
        return null;
      }
      fastener.TypeOfFastener = fastenerType;
      fastener.CountryCode = countryCode;
      return Parse(fastener, record, unitCoeff, tblHeader);
    }

    /// <summary>
    /// A plate thickness; its unit system is the one its unit coefficients convert from.
    /// </summary>
    public static IMprlElement ParsePlateThickness(IStorage storage, string[] record, double[] unitCoeff, string[] tblHeader, CI.Units.EUnitSystem unitSystem) =>
      Parse(new SteelPlateThickness(), record, unitCoeff, tblHeader);

    /// <summary>
    /// The columns an element's values stand in, by name: its own values, then those of the objects
    /// it holds (dimensions, characteristics); only values that can be written back, and not those
    /// kept for storage only.
    /// </summary>
    public static IEnumerable<(string Name, object Owner, PropertyInfo Property)> ValueColumns(object element)
    {
      foreach (PropertyInfo property in ValueProperties(element.GetType()))
      {
        if (property.Name != nameof(IMprlElement.Name) && property.Name != nameof(IMprlElement.UniqueElementId) && property.Name != nameof(IMprlElement.DatabaseTableUniqueId))
        {
          yield return (property.Name, element, property);
        }
      }
      foreach (PropertyInfo holder in element.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
      {
        if (holder.GetIndexParameters().Length > 0 || holder.PropertyType == typeof(string) || holder.PropertyType.IsValueType || !holder.CanRead || IsHidden(holder))
        {
          continue;
        }
        object value = holder.GetValue(element);
        if (value == null || value is IMprlElement || value is System.Collections.IEnumerable)
        {
          continue;
        }
        foreach (PropertyInfo property in ValueProperties(value.GetType()))
        {
          yield return (property.Name, value, property);
        }
      }
    }

    /// <summary>
    /// The number format of the CSV files: the separators of the user settings.
    /// </summary>
    public static NumberFormatInfo NumberFormat() => new NumberFormatInfo
    {
      NumberDecimalSeparator = SyneLin.MprlClient.Properties.Settings.Default.DecimalSeparator,
      NumberGroupSeparator = SyneLin.MprlClient.Properties.Settings.Default.NumberGroupSeparator,
    };

    internal static IMprlElement ParseMaterial(SyneLin.MprlModel.Material.MprlMaterialBase material, MaterialType materialType, CountryCode countryCode, string[] record, double[] unitCoeff, string[] tblHeader)
    {
      if (material == null)
      {
        return null;
      }
      material.MaterialType = materialType;
      material.CountryCode = countryCode;
      return Parse(material, record, unitCoeff, tblHeader);
    }

    private static IMprlElement Parse(IMprlElement element, string[] record, double[] unitCoeff, string[] tblHeader)
    {
      if (record.Length == 0 || string.IsNullOrWhiteSpace(Text(record[0])))
      {
        return null;
      }
      element.Name = Text(record[0]);
      element.UniqueElementId = record.Length > 1 && Guid.TryParse(Text(record[1]), out Guid id) ? id : Guid.NewGuid();
      List<(string Name, object Owner, PropertyInfo Property)> columns = ValueColumns(element).ToList();
      NumberFormatInfo format = NumberFormat();
      for (int i = 2; i < record.Length && i < tblHeader.Length; i++)
      {
        string name = Text(tblHeader[i]);
        string value = Text(record[i]);
        if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(value))
        {
          continue;
        }
        var column = columns.FirstOrDefault(c => c.Name == name);
        if (column.Property == null)
        {
          column = columns.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }
        if (column.Property == null || !TryRead(column.Property.PropertyType, value, i < unitCoeff.Length ? unitCoeff[i] : 1.0, format, out object read))
        {
          return null;
        }
        column.Property.SetValue(column.Owner, read);
      }
      return element;
    }

    private static bool TryRead(Type type, string text, double coefficient, NumberFormatInfo format, out object value)
    {
      value = null;
      if (type == typeof(double))
      {
        bool ok = double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, format, out double number);
        value = number * coefficient;
        return ok;
      }
      if (type == typeof(int))
      {
        bool ok = int.TryParse(text, NumberStyles.Integer, format, out int number);
        value = number;
        return ok;
      }
      if (type == typeof(bool))
      {
        bool ok = bool.TryParse(text, out bool flag) || text == "0" || text == "1";
        value = ok && (flag || text == "1");
        return ok;
      }
      if (type.IsEnum)
      {
        bool ok = Enum.TryParse(type, text, true, out object member);
        value = member;
        return ok;
      }
      if (type == typeof(Guid))
      {
        bool ok = Guid.TryParse(text, out Guid guid);
        value = guid;
        return ok;
      }
      value = text;
      return type == typeof(string);
    }

    private static IEnumerable<PropertyInfo> ValueProperties(Type type)
    {
      return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
        .Where(p => p.CanRead && p.CanWrite && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0 && !IsHidden(p)
          && (p.PropertyType == typeof(double) || p.PropertyType == typeof(int) || p.PropertyType == typeof(bool) || p.PropertyType == typeof(string) || p.PropertyType == typeof(Guid) || p.PropertyType.IsEnum));
    }

    private static bool IsHidden(PropertyInfo property)
    {
      return property.GetCustomAttribute<DesignerSerializationVisibilityAttribute>()?.Visibility == DesignerSerializationVisibility.Hidden;
    }

    private static string Text(string cell)
    {
      return cell?.Trim().Trim('"');
    }
  }
}
