/*
 * Reflection-based helpers compare data-contract objects deeply. ValueEquals answers yes or no.
 * CompareDataContract, CompareList, CompareDictionary and CompareClass recurse into each other and
 * return null when the objects match, or else a message naming the path to the first difference,
 * such as "Root.Items[2].Name". Each compare method starts with BasicCompare, which settles nulls
 * and type mismatches and fills in a missing name. A filter dictionary keyed by a type's full name
 * lists the property names to skip for that type, and FilterForType builds such lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;
using System.Collections;
using System.Reflection;

namespace SyneLin.Common
{
  public static class DataContractUtil
  {
    /// <summary>
    /// Checks run in this order: nulls, enums, IEquatable&lt;T&gt;, IList, IDictionary, then public
    /// instance DataMember properties with a getter; the first branch that matches decides the
    /// result. t is the type whose interfaces and properties are inspected, while nested elements
    /// use their runtime type.
    /// </summary>
    public static bool ValueEquals(Type t, object o1, object o2)
    {
      if (o1 == null && o2 == null) return true;
      if (o1 == null || o2 == null) return false;

      if (t.BaseType == typeof(System.Enum))
      {
        return (int)o1 == (int)o2;
      }

      var intf = t.GetInterface("IEquatable`1", false);
      if (intf != null)
      {
        return (bool)intf.GetMethod("Equals").Invoke(o1, new object[] { o2 });
      }

      var l1 = o1 as IList;
      var l2 = o2 as IList;
      if (l1 != null && l2 != null)
      {
        if (l1.Count != l2.Count) return false;
        for (int i = 0; i < l1.Count; i++)
        {
          // Elements are compared by position, so the same items in another order are unequal; a
          // null element is passed with type object and is settled by the null checks.
          if (!ValueEquals(l1[i] == null ? typeof(object) : l1[i].GetType(), l1[i], l2[i])) return false;
        }
        return true;
      }

      var d1 = o1 as IDictionary;
      var d2 = o2 as IDictionary;
      if (d1 != null && d2 != null)
      {
        if (d1.Count != d2.Count) return false;
        foreach (var key in d1.Keys)
        {
          // With equal counts, finding every master key in d2 means the two key sets match.
          if (!d2.Contains(key)) return false;
          if (!ValueEquals(d1[key] == null ? typeof(object) : d1[key].GetType(), d1[key], d2[key])) return false;
        }
        return true;
      }

      foreach (var pi in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
      {
        if (pi.GetGetMethod() != null)
        {
          // Unlike CompareClass, properties without a setter also take part here.
          if (pi.IsDefined(typeof(DataMemberAttribute), false))
          {

            object oo1 = pi.GetValue(o1, null);
            object oo2 = pi.GetValue(o2, null);

            if (!ValueEquals(pi.PropertyType, oo1, oo2))
            {
              return false;
            }
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Returns a new list of property names to ignore for type: a copy of the entry under
    /// type.FullName plus addingProp, so the caller's lists stay unchanged. For example, {"A.B":
    /// ["X"]} with addingProp "Y" gives ["X","Y"]. An omitted params argument arrives as an empty
    /// array and yields an empty list, so the result is null only when addingProp is passed as null
    /// and no entry exists.
    /// </summary>
    public static IList<string> FilterForType(Type type, IDictionary<string, IList<string>> ignoreProp, params string[] addingProp)
    {
      IList<string> ignorableProp = null;
      if (ignoreProp != null)
      {
        if (ignoreProp.TryGetValue(type.FullName, out ignorableProp))
        {
          ignorableProp = new List<string>(ignorableProp);
        }
      }
      if (addingProp != null)
      {
        if (ignorableProp == null)
        {
          ignorableProp = new List<string>(addingProp);
        }
        else
        {
          for (int i = 0; i < addingProp.Length; i++)
          {
            ignorableProp.Add(addingProp[i]);
          }
        }
      }
      return ignorableProp;
    }

    /// <summary>
    /// A type's own IComparableDataContract Compare takes precedence over IEquatable equality,
    /// which takes precedence over the list and dictionary walks. Any other type must carry
    /// DataContract, or a message is returned. filter is passed down unchanged, and only its entry
    /// for the current type is applied at this level.
    /// </summary>
    public static string CompareDataContract(object master, object slave, string name = null, IDictionary<string, IList<string>> filter = null)
    {
      string msg;
      // BasicCompare returns false with msg null when both are null, so two nulls count as equal
      // here.
      if (!BasicCompare(master, slave, ref name, out msg))
        return msg;

      var t = master.GetType();
      if (t.BaseType == typeof(System.Enum))
      {
        if ((int)master == (int)slave)
        {
          return null;
        }
        else
        {
          return string.Format("({0}) --> '{1}' != '{2}'", name, master.ToString(), slave.ToString()); ;
        }
      }
      var intf = t.GetInterface("IComparableDataContract", false);
      if (intf != null)
      {
        return intf.GetMethod("Compare").Invoke(master, new object[] { slave, name, filter }) as string;
      }
      intf = t.GetInterface("IEquatable`1", false);
      if (intf != null)
      {
        if ((bool)intf.GetMethod("Equals").Invoke(master, new object[] { slave }))
        {
          return null;
        }
        else
        {
          return string.Format("({0}) --> '{1}' != '{2}'", name, master.ToString(), slave.ToString());
        }
      }

      if (t.GetInterface("IList", false) != null)
      {
        var ml = master as IList;
        var sl = slave as IList;
        return CompareList(ml, sl, name, filter);
      }
      if (t.GetInterface("IDictionary", false) != null)
      {
        var md = master as IDictionary;
        var sd = slave as IDictionary;
        return CompareDictionary(md, sd, name, filter);
      }
      if (!t.IsDefined(typeof(DataContractAttribute), false))
      {
        return string.Format("({0}) --> Object '{1}' nema definovany DataContract", name, t.Name);
      }
      IList<string> ignorableProp = null;
      if (filter != null)
      {
        filter.TryGetValue(t.FullName, out ignorableProp);
      }

      return CompareClass(master, slave, name, ignorableProp, filter);
    }

    public static string CompareDictionary(IDictionary master, IDictionary slave, string name, IDictionary<string, IList<string>> filter = null)
    {
      string msg;
      if (!BasicCompare(master, slave, ref name, out msg))
        return msg;

      if (master.Count != slave.Count)
      {
        return string.Format("({0}) --> IDictionary.Count -> '{1}' != '{2}'", name, master.Count, slave.Count);
      }
      foreach (var key in master.Keys)
      {
        if (!slave.Contains(key))
        {
          return string.Format("({0}) --> IDictionary.Contain({1}) == false", name, key.ToString());
        }
        // The key is appended to the path, e.g. "Settings[Width]", and the first difference found
        // ends the walk.
        var ret = CompareDataContract(master[key], slave[key], string.Format("{0}[{1}]", name, key.ToString()), filter);
        if (ret != null)
        {
          return ret;
        }
      }

      return null;
    }

    public static string CompareList(IList master, IList slave, string name, IDictionary<string, IList<string>> filter = null)
    {
      string msg;
      if (!BasicCompare(master, slave, ref name, out msg))
        return msg;

      if (master.Count != slave.Count)
      {
        return string.Format("({0}) --> IList.Count -> '{1}' != '{2}'", name, master.Count, slave.Count);
      }
      // The counts are equal at this point, so iterating over slave.Count covers every index of
      // master too.
      for (int i = 0; i < slave.Count; i++)
      {
        var ret = CompareDataContract(master[i], slave[i], string.Format("{0}[{1}]", name, i), filter);
        if (ret != null)
        {
          return ret;
        }
      }

      return null;
    }

    /// <summary>
    /// Only public instance DataMember properties with both a getter and a setter are compared, in
    /// reflection order. Names in objectFilter are skipped at this level only, while globalFilter
    /// is passed on to nested values.
    /// </summary>
    public static string CompareClass(object master, object slave, string name, IList<string> objectFilter, IDictionary<string, IList<string>> globalFilter = null)
    {
      string msg;
      if (!BasicCompare(master, slave, ref name, out msg))
        return msg;

      var pila = master.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

      foreach (var pi in pila)
      {
        if (pi.GetGetMethod() != null)
        {
          if (pi.GetSetMethod() != null)
          {
            if (pi.IsDefined(typeof(DataMemberAttribute), false))
            {
              if (objectFilter != null && objectFilter.FirstOrDefault((o) => o == pi.Name) != null)
              {
                continue;
              }
              object ooMaster = pi.GetValue(master, null);
              object ooSlave = pi.GetValue(slave, null);
              var ret = CompareDataContract(ooMaster, ooSlave, name + "." + pi.Name, globalFilter);
              if (ret != null)
              {
                return ret;
              }
            }
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Returns true only when both objects are non-null and of exactly the same runtime type,
    /// meaning comparison should continue; a derived type against its base counts as different. A
    /// false result with null msg means both objects are null.
    /// </summary>
    static bool BasicCompare(object master, object slave, ref string name, out string msg)
    {
      msg = null;
      if (master == null && slave == null)
      {
        return false;
      }
      if (master == null || slave == null)
      {
        msg = string.Format("({0}) --> Jeden z objektu je null", name);
        return false;
      }
      // A missing name becomes the type's short name, so nested paths have a root.
      if (name == null) name = master.GetType().Name;
      if (master.GetType() != slave.GetType())
      {
        msg = string.Format("({0}) --> Objekty nemaji shodny typ", name);
        return false;
      }
      return true;
    }
  }
}
