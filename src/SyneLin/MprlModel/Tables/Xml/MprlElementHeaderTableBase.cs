using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SyneLin.MprlModel.Tables.Xml
{
  /// <summary>
  /// Header table is stored in XML file, ELEMENTS (full instances are stored in one big ELEMENT table in the same file).
  /// To optimize time header table should not contain many elements (max 500-1000 headers)
  /// </summary>
  public class MprlElementHeaderTableBase : IMprlElementHeaderTable
  {
    IList<IMprlElementHeader> elements;
    private Guid uniqID;
    private string name;

    /// <summary>
    /// Each table gets a fresh Guid; callers may override it through UniqueTableID.
    /// </summary>
    public MprlElementHeaderTableBase()
    {
      elements = new List<IMprlElementHeader>();
      uniqID = Guid.NewGuid();
    }

    public string Name
    {
      get { return name; }
      set { name = value; }
    }

    public Guid UniqueTableID
    {
      get { return uniqID; }
      set { uniqID = value; }
    }

    /// <summary>
    /// Get-only list, serialized by content so loading appends to this instance.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public IList<IMprlElementHeader> Elements
    {
      get { return elements; }
    }
  }
}
