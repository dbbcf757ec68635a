/*
 * Collects, per key, lists of ids that were added, deleted or modified, plus a flag for undo/redo
 * changes. The Insert methods create each list on first use, and ContainsRec reads a key without
 * creating it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Common
{
  [DataContract]
  public class DataChangedEventArg
  {
    [DataContract]
    public struct Rec
    {
      [DataMember]
      public List<int> Add { get; set; }

      [DataMember]
      public List<int> Delete { get; set; }

      [DataMember]
      public List<int> Modif { get; set; }

      /// <summary>
      /// True only while none of the three lists exists; a list that was created but is empty
      /// counts as not empty.
      /// </summary>
      public bool IsEmpty { get { return Add == null && Delete == null && Modif == null; } }
    }
    
    [DataMember]
    public Dictionary<string, Rec> Changes { get; set; }

    [DataMember]
    public bool IsUndoRedo { get; set; }

    public DataChangedEventArg()
    {
      this.Changes = new Dictionary<string, Rec>();
      this.IsUndoRedo = false;
    }

    /// <summary>
    /// An unknown key gets a blank Rec, so after any Insert call the key stays in Changes.
    /// </summary>
    private Rec GetRec(string key)
    {
      Rec rec;
      if (!this.Changes.TryGetValue(key, out rec))
      {
        this.Changes.Add(key, new Rec());
        rec = this.Changes[key];
      }

      return rec;
    }

    public void InsertAdd(string key, int id)
    {
      Rec rec = this.GetRec(key);
      if (rec.Add == null)
      {
        rec.Add = new List<int>();
        // Rec is a struct, so rec is a copy; without this write-back the dictionary would keep a
        // null list. Later Adds reach the stored entry because the list itself is shared by
        // reference.
        this.Changes[key] = rec;
      }

      rec.Add.Add(id);
    }

    public void InsertDelete(string key, int id)
    {
      Rec rec = this.GetRec(key);
      if (rec.Delete == null)
      {
        rec.Delete = new List<int>();
        this.Changes[key] = rec;
      }

      rec.Delete.Add(id);
    }

    public void InsertModif(string key, int id)
    {
      Rec rec = this.GetRec(key);
      if (rec.Modif == null)
      {
        rec.Modif = new List<int>();
        this.Changes[key] = rec;
      }

      // Modified ids are kept once each, while the Add and Delete lists accept repeats.
      for (int i = 0; i < rec.Modif.Count; i++)
      {
        if (rec.Modif[i] == id)
        {
          return;
        }
      }

      rec.Modif.Add(id);
    }

    /// <summary>
    /// An unknown key yields an empty Rec and is not added to Changes.
    /// </summary>
    public Rec ContainsRec(string key)
    {
      Rec rec;
      if (!this.Changes.TryGetValue(key, out rec))
      {
        rec = new Rec();
      }

      return rec;
    }
  }
}
