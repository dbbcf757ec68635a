/*
 * Holds the table groups for one container type; both constructors create an empty group list, so
 * Groups starts out non-null.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace SyneLin.MprlModel.Tables.Xml
{
  public class MprlTableTypeContainer
  {
    private TableContainerType containerType;
    private IList<MprlTableGroup> groups;

    public MprlTableTypeContainer(TableContainerType containerType)
    {
      this.containerType = containerType;
      groups = new List<MprlTableGroup>();
    }

    /// <summary>
    /// The container type stays at the enum's zero value until ContainerType is set.
    /// </summary>
    public MprlTableTypeContainer()
    {
      groups = new List<MprlTableGroup>();
    }

    public TableContainerType ContainerType
    {
      get { return containerType; }
      set { containerType = value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public IList<MprlTableGroup> Groups
    {
      get { return groups; }
    }
  }
}
