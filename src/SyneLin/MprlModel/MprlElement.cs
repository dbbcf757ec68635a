using System;
using System.Runtime.Serialization;
using PrideZa.NotificationBase.Vm;

namespace SyneLin.MprlModel
{
    /// <summary>
    /// Element of a Material, CrossSection, Bolt, Nut, Washer
    /// </summary>
  [DataContract]
  [KnownType(typeof(CrossSections.MprlCrossSection))]
  [KnownType(typeof(CrossSections.CssAngle))]
  public abstract class MprlElement : SerializableBindableBase, IMprlElement, ICloneable
  {
    /// <summary>
    /// mandatory: name of element
    /// </summary>
    [DataMember]
    public virtual string Name { get; set; }

    /// <summary>
    /// unique ID of Source database table
    /// </summary>
    [DataMember]
    public Guid DatabaseTableUniqueId { get; set; }

    /// <summary>
    /// unique ID of element
    /// </summary>
    [DataMember]
    public Guid UniqueElementId { get; set; }

    /// <summary>
    /// true if any handler is subscribed to PropertyChanged
    /// </summary>
    protected bool IsHandler
    {
      get
      {
        return AreThereAnySubscriptionsToPropertyChanged();
      }
    }

    /// <summary>
    /// ICloneable interface
    /// </summary>
    public  virtual object Clone()
    {
      // MemberwiseClone is shallow: reference members such as Name and any collections in
      // subclasses are shared with the copy, while the Guid IDs are copied by value.
      return this.MemberwiseClone();
    }

    /// <summary>
    /// Explicit implementation lets callers holding only the interface raise PropertyChanged on the
    /// protected base method.
    /// </summary>
    void IMprlElement.RaisePropertyChanged(String name)
    {
      this.RaisePropertyChanged(name);
    }
  }
}
