/*
 * Describes one stored element by its name, source table ID, own element ID and container type,
 * all four marked as data members. DatabaseTableType carries no data member mark and is hidden
 * from designer serialization. The setters only assign and raise no change notification, so
 * notification must come through the explicit interface method.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using PrideZa.NotificationBase.Vm;

namespace SyneLin.MprlModel
{
  [DataContract()]
  public class MprlElementHeader: SerializableBindableBase,  IMprlElementHeader, ICloneable
  {
    private string name;
    private Guid databaseTabelUniqueId;
    private Guid uniqueElementId;
    private TableContainerType elementType;

    /// <summary>
    /// mandatory: name of element
    /// </summary>
    [DataMember()]
    public string Name
    {
      get { return name; }
      set{name = value;}
    }

    /// <summary>
    /// unique ID of Source database table
    /// </summary>
    [DataMember()]
    public Guid DatabaseTableUniqueId
    {
      get { return databaseTabelUniqueId; }
      set { databaseTabelUniqueId = value; }
    }

    /// <summary>
    /// unique ID of element
    /// </summary>
    [DataMember()]
    public Guid UniqueElementId
    {
      get { return uniqueElementId; }
      set { uniqueElementId = value; }
    }

    [DataMember()]
    public TableContainerType ElementTableType
    {
      get { return elementType; }
      set { elementType = value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public EfTableType DatabaseTableType
    {
      get;
      set;
    }

    /// <summary>
    /// Callers must cast to ICloneable to reach this. The fields declared here are a string, Guids
    /// and an enum, so the copy of them is independent; base-class fields are copied the same
    /// shallow way.
    /// </summary>
    object ICloneable.Clone()
    {
      return this.MemberwiseClone();
    }

    /// <summary>
    /// Lets code holding only the interface raise a notification after changing properties whose
    /// setters do not raise one.
    /// </summary>
    void IMprlElementHeader.RaisePropertyChanged(String name)
    {
      this.RaisePropertyChanged(name);
    }
  }
}
