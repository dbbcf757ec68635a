using System;
using System.Runtime.Serialization;

namespace PrideZa.NotificationBase.Vm
{
  /// <summary>
  /// A notifying object that is stored by serialization: its PropertyChanged handlers are not stored.
  /// </summary>
  [Serializable]
  [DataContract]
  public abstract class SerializableBindableBase : BindableBase
  {
  }
}
