using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace SyneLin.Common
{
  internal class UrBox
  {
    internal List<IUrVector> Vectors;

    internal string Name { get; set; }
    internal UrClientType TypeClient { get; set; }
  }

  public class UrClientComplex<T> : PrideZa.NotificationBase.Vm.BindableBase, IUrClientComplex, IUrClient
      where T : class, new()
  {
    #region UrClientComplex Data[Properties].cs
    /// <summary>
    /// Value holds the current property value; IsEmpty marks that it has not been set since
    /// construction or SetEmptyProperty.
    /// </summary>
    private struct DataRec
    {
      public PropertyInfo PropInfo;
      public object Value;
      public bool IsEmpty;

      public Type Type { get { return PropInfo.PropertyType; } }
    }
    #endregion

    #region UrClientComplex MyVector.cs
    /// <summary>
    /// Undo record holding one property key and the value to restore.
    /// </summary>
    private class MyVector : IUrVector
    {
      public string Key { get; private set; }
      public object Value { get; private set; }

      public MyVector(Guid id, string key, object value)
      {
        this.ClientID = id;
        this.Key = key;
        this.Value = value;
      }

      public override string ToString()
      {
        return "{" + string.Format("[{0},{1}]", Key, (Value == null ? "null" : Value.ToString())) + "}";
      }

      public Guid ClientID { get; private set; }
    }
    #endregion

    /// <summary>
    /// Udalost nastane, kdyz je zmenen hodnoty atributu
    /// </summary>
    public event UrClientComplexChangedProperty OnChanged;

    /// <summary>
    /// Data obsahujci data tridy T
    /// </summary>
    private Dictionary<string, DataRec> myData;

    /// <summary>
    /// Jednoznacny identifikator kilenta
    /// </summary>
    private Guid myClientID;

    /// <summary>
    /// Priznak, jestli je trida zmenena, od posledniho spusteni klienta
    /// </summary>
    private bool myIsModif;

    /// <summary>
    /// Docasne potlaci rutinu podle volani OnChanged
    /// </summary>
    private bool myStopNotifyChange;

    /// <summary>
    /// Typ kilenta
    /// </summary>
    private UrClientType myType;

    /// <summary>
    /// Prepojeni z klientem a centralni ulozistem
    /// </summary>
    private IUrClientService myService;

    /// <summary>
    /// Proměnné definující propper, které par nebudou vypínat undo redo
    /// mohou být přidány v kostruktoru potomka
    /// </summary>
    protected static List<string> myStopUndoProperties;

    /// <summary>
    /// zjisti, zda existuje dany property a je mozne ho precist, nebo zapsat
    /// </summary>
    /// <param name="name">nazev proerty, kterou hledam</param>
    /// <returns></returns>
    public bool ContainsProperty(string name)
    {
      return myData.ContainsKey(name);
    }

    /// <summary>
    /// zjisti, typ promene property
    /// </summary>
    /// <param name="name">nazev property</param>
    /// <returns>typ property, neni-li je dany atribut, je vracen null</returns>
    public Type TypeProperty(string name)
    {
      DataRec d;
      if (!myData.TryGetValue(name, out d)) return null;
      return d.Type;
    }

    /// <summary>
    /// Zjisti, jestli promena je je nastavena
    /// </summary>
    /// <param name="name">nazev promene</param>
    /// <returns>Je-li true, pak je promena prazdna</returns>
    public bool IsEmptyProperty(string name)
    {
      DataRec d;
      if (!myData.TryGetValue(name, out d)) return true;
      return d.IsEmpty;
    }

    /// <summary>
    /// Nastavi priznak IsEmpty na true
    /// </summary>
    /// <param name="name">nazev property</param>
    public void SetEmptyProperty(string name)
    {
      DataRec d;
      if (!myData.TryGetValue(name, out d)) return;      
      myData[name] = new DataRec { Value = d.Value, PropInfo = d.PropInfo, IsEmpty = true };
    }

    /// <summary>
    /// Nastavi priznak IsEmpty na false
    /// </summary>
    /// <param name="name">nazev property</param>

    public void SetNoEmptyProperty(string name)
    {
      DataRec d;
      if (!myData.TryGetValue(name, out d)) return;      
      myData[name] = new DataRec { Value = d.Value, PropInfo = d.PropInfo, IsEmpty = false };
    }

    /// <summary>
    ///  zapis/ precteni property, pokud neexistuje property se stejnym typem, pak je vyvolana vyjimka TypeAccessException
    /// </summary>
    /// <typeparam name="TP">datovy typ property, se kterou se pracuje jako genericka promena</typeparam>
    /// <param name="name">nazev property</param>
    /// <param name="value">hodnota property</param>
    public void SetProperty<TP>(string name, TP value)
    {
      this[name, typeof(TP)] = value;
    }

    /// <typeparam name="TP">datovy typ property, se kterou se pracuje jako genericka promena</typeparam>
    /// <param name="name">nazev property</param>
    /// <returns>hodnota property</returns>
    public TP GetProperty<TP>(string name)
    {
      return (TP)(this[name, typeof(TP)]);
    }

    /// <summary>
    /// Indexer ke prehledne praci se jmeny property
    /// </summary>
    /// <param name="name">jmeno propper, se kterou se bude pracovat</param>
    /// <returns>hodnota dane property</returns>    
    private object this[string name, Type t]
    {
      get
      {
        // Requires the exact property type; a derived or boxed-compatible type still throws
        // TypeAccessException.
        if (this.TypeProperty(name) != t) throw new TypeAccessException();
        return this[name];
      }
      set
      {
        if (this.TypeProperty(name) != t) throw new TypeAccessException();
        // Reference comparison on boxed values; the setter below does the real value comparison.
        if (this[name] != value) this[name] = value;
      }
    }

    /// <summary>
    /// Indexer ke prehledne praci se jmeny property
    /// </summary>
    /// <param name="name">jmeno propper, se kterou se bude pracovat</param>
    /// <returns>hodnota dane property</returns>
    public object this[string name]
    {
      get
      {
        DataRec d;
        if (myData.TryGetValue(name, out d)) return d.Value;
        throw new System.Collections.Generic.KeyNotFoundException();
      }
      set
      {
        if (myData.ContainsKey(name))
        {
          
          DataRec d = myData[name];
          
          // The first assignment to an empty property is stored silently: no modified flag, undo
          // vector or events.
          if (d.IsEmpty)
          {
            myData[name] = new DataRec { Value = value, PropInfo = d.PropInfo };
            return;
          }
          object oldValue = d.Value;
          // Equal values are skipped, so no undo step or notification happens for a no-op
          // assignment.
          if (DataContractUtil.ValueEquals(d.Type, oldValue, value)) return;
          myData[name] = new DataRec { Value = value, PropInfo = d.PropInfo };
          if (!myStopNotifyChange)
          {
            // Opens a transaction only when the service supports transactions; it is committed
            // after the undo vector and events.
            var transService = myService as ITransactionalUrClientService;
            var transactionId = transService?.BeginTransaction($"Set property: {this.GetType()}.{name}");
            myIsModif = true;

            // No undo vector is recorded while the service is applying undo or redo, or for names
            // in myStopUndoProperties.
            if (myService != null)
              if (myStopUndoProperties == null || !myStopUndoProperties.Contains(name))
                if (!myService.IsProcessed)
                {
                  myService.PushVector(
                    new MyVector(((IUrClient)this).ClientID, name, oldValue));
                }
            this.RaiseOnChanged(this, name, d.Type, oldValue, value);
            this.RaisePropertyChanged(name);
            if (transService == null)
              return;
            transService.CommitTransaction(transactionId.Value);
          }
        }
        else
          throw new System.Collections.Generic.KeyNotFoundException();
      }
    }

    /// <summary>
    /// raises OnChange event
    /// </summary>
    /// <param name="sender">event sender</param>
    /// <param name="propName">property name </param>
    /// <param name="oldValue">old value</param>
    /// <param name="newValue">new value</param>
    protected void RaiseOnChanged(object sender, string propName, Type propType, object oldValue, object newValue)
    {
      if (OnChanged != null)
        OnChanged(sender, propName, propType, oldValue, newValue);
    }

    /// <summary>
    /// Vraci definici data tridy T
    /// </summary>
    /// <returns>instance trida T</returns>
    public T GetValue()
    {
      // Builds a fresh T from stored values, including properties still marked empty.
      T ret = new T();

      foreach (var d in myData)
      {
        d.Value.PropInfo.SetValue(ret, d.Value.Value, null);
      }

      return ret;
    }

    /// <summary>
    /// Zrusi vsechny nastavene atributy podle definice, dle prvku tridy T
    /// </summary>
    public void Reset()
    {
      // Notifications are off during reset so no undo vectors or events are produced; an exception
      // leaves them off.
      myStopNotifyChange = true;
      this.SetValue(new T());
      myStopNotifyChange = false;
    }

    /// <summary>
    /// Nastavi hodnoty atributu podle instance tridy T
    /// </summary>
    /// <param name="value">instance trida T</param>
    public void SetValue(T value)
    {
      List<PropertyInfo> lstProp = new List<PropertyInfo>();
      foreach (var d in myData)
      {
        lstProp.Add(d.Value.PropInfo);
      }

      // Goes through the indexer, so empty properties are filled silently and changed ones produce
      // undo entries and events.
      foreach (var prop in lstProp)
      {
        this[prop.Name] = prop.GetValue(value, null);
      }
    }

    /// <summary>
    /// Konstruktor, trida T musi mit atribut DataContract
    /// </summary>
    /// <param name="type"> Typ klienta [default=UrClientType.Common]</param>
    public UrClientComplex(UrClientType type = UrClientType.Common)
    {
      // Only public properties with getter, setter and [DataMember] are tracked, starting with the
      // defaults of a new T.
      if (typeof(T).IsDefined(typeof(DataContractAttribute), false))
      {
        myClientID = Guid.Empty;
        myData = new Dictionary<string, DataRec>();

        {
          PropertyInfo[] lpi = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
          T model = new T();
          foreach (var pi in lpi)
          {
            if (pi.GetGetMethod() != null)
            {
              if (pi.GetSetMethod() != null)
              {
                if (pi.IsDefined(typeof(DataMemberAttribute), false))
                {
                  myData.Add(pi.Name, new DataRec { PropInfo = pi, IsEmpty = true, Value = pi.GetValue(model, null) });
                }
              }
            }
          }
        }

        myIsModif = false;
        myType = type;
      }
      else
      {
        throw new TypeAccessException(string.Format("Class typeof({0}) have not attribute \"[DataContract]\"", typeof(T).Name));
      }
    }

    public UrClientComplex(Guid clientID, UrClientType type = UrClientType.Common) : this(type)
    {
      myClientID = clientID;
    }

    public bool IsModif { get { return myIsModif; } }

    Guid IUrClient.ClientID
    {
      get
      {
        // Without an explicit id, all instances for the same T share typeof(T).GUID as client id.
        if (myClientID == Guid.Empty)
        {
          return typeof(T).GUID;
        }
        else
        {
          return myClientID;
        }
      }
    }

    #region IUrClient Members
    IUrVector IUrClient.MakeRedoVector(IUrVector vector)
    {
      if (vector is MyVector)
      {
        var actual = vector as MyVector;
        object value = myData[actual.Key];

        // The redo vector captures the current value before the undo vector is applied.
        return new MyVector(((IUrClient)this).ClientID, actual.Key, myData[actual.Key].Value);
      }
      return null;
    }

    UrClientType IUrClient.Type { get { return myType; } }

    void IUrClient.ApplyVector(bool isUndo, IUrVector vector)
    {
      if (vector is MyVector)
      {
        var actual = vector as MyVector;
        var d = myData[actual.Key];
        // Writing through myData skips undo recording and clears IsEmpty; the event gets the
        // previous stored value as old value.
        myData[actual.Key] = new DataRec { Value = actual.Value, PropInfo = d.PropInfo };
        if (OnChanged != null && !myStopNotifyChange)
        {
          OnChanged(this, actual.Key, d.Type, d.Value, actual.Value);
        }
        this.RaisePropertyChanged(actual.Key);
      }
    }

    IUrClientService IUrClient.ClientService { set { myService = value; } }
    #endregion
    #region Serialization Read/Write

    /// <summary>
    /// Returns false when no settings file exists or it cannot be read; values stay unchanged then.
    /// </summary>
    public bool LoadSettings(string identName = null)
    {
      var retVal = SettingsStorage.ReadData<T>(identName);
      if (retVal == null)
      {
        return false;
      }
      SetValue(retVal);
      return true;
    }

    public void SaveSettings(string identName = null)
    {
      SettingsStorage.WriteData<T>(GetValue(), identName);
    }
    #endregion
  }
}
