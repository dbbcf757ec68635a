/*
 * Named group of header tables with its own ID; a new group gets the placeholder name "---", an
 * empty table list and a fresh random ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SyneLin.MprlModel.Tables.Xml
{
  public class MprlTableGroup
  {
    IList<IMprlElementHeaderTable> tables;
    private string groupName;
    private Guid groupID;

    public MprlTableGroup()
    {
      Name = "---";
      tables = new List<IMprlElementHeaderTable>();
      groupID = Guid.NewGuid();
    }

    public string Name
    {
      get { return groupName; }
      set { groupName = value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public IList<IMprlElementHeaderTable> Tables
    {
      get { return tables; }
    }

    public Guid GroupID
    {
      get { return groupID; }
      // The setter lets a loaded group keep its stored ID in place of the random one made by the
      // constructor.
      set { groupID = value; }
    }
  }
}
