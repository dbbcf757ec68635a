using System;
using System.Collections.Generic;
using SyneLin.Common;

namespace SyneLin.WsLib
{
  /// <summary>
  /// The definition of a library item: the id the library service's later calls address, and the
  /// item's properties, each added with its caption, tooltip and default value. The defaults make
  /// the item's initial data, which its later reads and writes address by the property's id.
  /// </summary>
  public class LibItemDefine
  {
    public Guid ItemId { get; set; }

    /// <summary>The item's data with each property's default value.</summary>
    public LibItemData InitData { get; } = new LibItemData { Data = new Dictionary<int, DataRec>() };

    /// <summary>Each property's and group's caption and tooltip, by id.</summary>
    public Dictionary<int, (string Caption, string ToolTip)> Captions { get; } = new Dictionary<int, (string, string)>();

    public void AddGroupe(int id, string caption, string toolTip = null) => Captions[id] = (caption, toolTip);

    public void AddBool(int id, string caption, string toolTip, bool value) => Add(id, caption, toolTip, new BoolParam { Value = value });

    public void AddInt(int id, string caption, string toolTip, int value) => Add(id, caption, toolTip, new IntParam { Value = value });

    public void AddDouble(int id, string caption, string toolTip, double value, TypeUnit unit = TypeUnit.None, string converter = null) => Add(id, caption, toolTip, new DoubleParam { Value = value });

    public void AddString(int id, string caption, string toolTip, string value, TypeUnit unit = TypeUnit.None, string converter = null, object valuesDefine = null)
      => Add(id, caption, toolTip, new StringParam { Value = value });

    public void AddEnum<T>(int id, string caption, string toolTip, T value, object valuesDefine = null) where T : Enum
      => Add(id, caption, toolTip, new StringParam { Value = value.ToString() });

    public void AddObject<T>(int id, string caption, string toolTip, T value, bool visible = true, TypeUnit unit = default, byte[] filter = null) where T : class, new()
      => Add(id, caption, toolTip, value);

    private void Add<T>(int id, string caption, string toolTip, T value) where T : class, new()
    {
      Captions[id] = (caption, toolTip);
      InitData.Data[id] = new DataWrapper<T>(id, value).Data;
    }
  }
}
