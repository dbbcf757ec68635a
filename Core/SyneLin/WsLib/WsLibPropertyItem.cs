using System;
using System.Collections;
using System.Linq;
using SyneLin.Common;
using SyneLin.Controls.PropertyGrid;

namespace SyneLin.WsLib
{
  /// <summary>
  /// A property of a library item in the property grid: its definition (header, type, choices) and the
  /// record holding its value. Texts, numbers and yes/no values are read and written through the record;
  /// an enum's value is the choice whose value the record names; other types are left to the
  /// UnknownParam methods of a derived item. A change is written into the record and handed to onChanged.
  /// </summary>
  public class WsLibPropertyItem : IPropertyGridItem
  {
    protected DefineRec myDef;
    protected DataRec myData;
    protected IUnitData myUnit;
    private readonly Action<DataRec> myOnChanged;

    public WsLibPropertyItem(DefineRec def, DataRec data, string category, IUnitData unit, Action<DataRec> onChanged)
    {
      myDef = def;
      myData = data;
      myUnit = unit;
      myOnChanged = onChanged;
      Category = category;
    }

    public string Name => myDef.Header;

    public string Category { get; }

    public IEnumerable Items => myDef.TypeValue == TypeValue.Enum || PropertyType == typeof(UserDefinedCombo) ? myDef.EnumDef : null;

    public Type PropertyType
    {
      get
      {
        switch (myDef.TypeValue)
        {
          case TypeValue.String: return typeof(string);
          case TypeValue.Int: return typeof(int);
          case TypeValue.Double: return typeof(double);
          case TypeValue.Bool: return typeof(bool);
          case TypeValue.Enum: return typeof(UserDefinedCombo);
          default: return PropertyTypeUnknownParam(myDef);
        }
      }
    }

    public object Value
    {
      get
      {
        switch (myDef.TypeValue)
        {
          case TypeValue.String: return new DataWrapper<StringParam>(myData).Value.Value;
          case TypeValue.Int: return new DataWrapper<IntParam>(myData).Value.Value;
          case TypeValue.Double: return new DataWrapper<DoubleParam>(myData).Value.Value;
          case TypeValue.Bool: return new DataWrapper<BoolParam>(myData).Value.Value;
          case TypeValue.Enum:
            string name = new DataWrapper<StringParam>(myData).Value.Value;
            return myDef.EnumDef?.FirstOrDefault(e => e.Value == name);
          default: return ParseUnknownParam(myData, myUnit);
        }
      }

      set
      {
        bool changed = true;
        switch (myDef.TypeValue)
        {
          case TypeValue.String: Write<StringParam>(p => p.Value = (string)value); break;
          case TypeValue.Int: Write<IntParam>(p => p.Value = Convert.ToInt32(value)); break;
          case TypeValue.Double: Write<DoubleParam>(p => p.Value = Convert.ToDouble(value)); break;
          case TypeValue.Bool: Write<BoolParam>(p => p.Value = Convert.ToBoolean(value)); break;
          case TypeValue.Enum: Write<StringParam>(p => p.Value = (value as EnumRec<string>)?.Value); break;
          default: changed = UpdateUnknownParam(value, myData, myUnit, myOnChanged); break;
        }

        if (changed)
        {
          myOnChanged?.Invoke(myData);
        }
      }
    }

    /// <summary>
    /// The value of a property whose type the item does not know.
    /// </summary>
    public virtual object ParseUnknownParam(DataRec data, IUnitData unit) => null;

    /// <summary>
    /// Writes the value of a property whose type the item does not know; false when nothing changed.
    /// </summary>
    public virtual bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData) => false;

    /// <summary>
    /// The type of a property whose type the item does not know.
    /// </summary>
    public virtual Type PropertyTypeUnknownParam(DefineRec def) => typeof(object);

    private void Write<T>(Action<T> set) where T : class, new()
    {
      var wrapper = new DataWrapper<T>(myData);
      set(wrapper.Value);
      wrapper.UpdateData();
    }
  }
}
