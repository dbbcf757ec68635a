/*
 * Holds an owned list of items that can be cloned and compared for equality, and exposes it as an
 * undo/redo client through IUrClient. MyVector records list operations keyed by item index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Common
{
  /// <summary>
  /// Prostredke pro Undo/Redo list
  /// </summary>
  public class UrClientList<T> : IUrClient where T : class, System.ICloneable, System.IEquatable<T>
  {

    #region MyVector.cs
    [DataContract]
    private class MyVector : IUrVector
    {
      public enum Type { Add, Remove, Change, Clear }

      [DataMember]
      public Dictionary<int, System.Tuple<Type, T>> Value { get; set; }

      public Guid ClientID { get { throw new NotImplementedException(); } }

      public MyVector()
      {
        this.Value = new Dictionary<int, System.Tuple<Type, T>>();
      }

      /// <summary>
      /// Only the first operation recorded for an index is stored; a later call for the same index
      /// leaves that entry unchanged, whatever kind it holds.
      /// </summary>
      public void Add(int inx, Type typ, T value)
      {
        if (Value.ContainsKey(inx))
        {
          switch (Value[inx].Item1)
          {
            case Type.Add:
              break;
            case Type.Remove:
              break;
            case Type.Change:
              break;
            case Type.Clear:
              break;
            default:
              break;
          }
        }
        else
        {
          Value.Add(inx, new Tuple<Type, T>(typ, value));
        }
      }
    }
    #endregion

    private List<T> myList;

    public UrClientList(IEnumerable<T> src)
    {
      // Copies the items of src into a new list, so later changes to src's collection do not
      // affect this one; a null src throws ArgumentNullException.
      myList = new List<T>(src);
    }

    public UrClientList()
    {
      myList = new List<T>();
    }

    /// <summary>
    /// Appends directly to the owned list; no MyVector entry is made.
    /// </summary>
    public void Add(T item)
    {
      myList.Add(item);
    }

    public Guid ClientID
    {
      get
      {
        throw new NotImplementedException();
      }
    }

    public UrClientType Type
    {
      get
      {
        throw new NotImplementedException();
      }
    }

    public IUrClientService ClientService
    {
      set
      {
        throw new NotImplementedException();
      }
    }

    public IUrVector GetActualVector()
    {
      throw new NotImplementedException();
    }

    public IUrVector GetBackVector(IUrVector src)
    {
      throw new NotImplementedException();
    }

    public void SetVector(IUrVector vector)
    {
      throw new NotImplementedException();
    }

    public IUrVector MakeRedoVector(IUrVector src)
    {
      throw new NotImplementedException();
    }

    public void ApplyVector(bool isUndo, IUrVector vector)
    {
      throw new NotImplementedException();
    }
  }
}
