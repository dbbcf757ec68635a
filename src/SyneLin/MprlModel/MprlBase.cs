using CI;
using PrideZa.NotificationBase.Vm;
using System;
using System.Runtime.Serialization;

namespace SyneLin.MprlModel
{
  /// <summary>
  /// Base class for MPRL 
  /// </summary>
  [DataContract()]
  public abstract class MprlBase : BindableBase, ICloneable
  {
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
    public virtual object Clone()
    {
      // Shallow copy; subclasses holding reference-type state share it with the clone unless they
      // override Clone.
      return this.MemberwiseClone();
    }
  }
}
