using System;
using System.Collections.Generic;
using CI.Common;
using CI.Common.Tools;
using ConModeler.Data;
using SyneLin.WsBase.LTools;

namespace ConModeler.Tools
{
  public static class ISTools
  {
    /// <summary>
    /// Uloží příznak studentské licence aktuálního projektu
    /// </summary>
    public static void UpdateISInfo_CurrentProject(ConDataContract data)
    {
      if (data != null)
      {
        DE.Instance.Data[(int)LDataKeys.IsStudent] = data.IsStudent; 
      }
    }


    /// <summary>
    /// Aktualizuje informace v ISu a vytvori HASH string
    /// </summary>
    public static void UpdateISInfo(ConDataContract data, int actualVersion = 0)
    {
      object o;
      DE.Instance.Data.TryGetValue((int)LDataKeys.StudentFlag, out o);
      // The student flag only turns on here. A true value is kept, and a nonzero StudentFlag,
      // stored as uint, sets it.
      data.IsStudent = data.IsStudent || ((o != null) && ((uint)o != 0));
      // The token must be set before hashing because it is part of the hashed string. A new token
      // therefore gives a new SecurityString on every update.
      data.Token = KeyGenerator.GetUniqueKey(200);
      data.SecurityString = HashGenerator.GetHashSha256(GetStringForISVersion(data, actualVersion));
      UpdateISInfo_CurrentProject(data);
    }


        #region IS
        /// <summary>
        /// Porovná HASH projektu s uloženým řetězcem a při neshodě jej aktualizuje
        /// </summary>
        public static void CheckISInfo(ConDataContract data)
    {
      object o = null;
      DE.Instance.Data.TryGetValue((int)LDataKeys.StudentFlag, out o);
      data.IsStudent = data.IsStudent || ((o != null) && ((uint)o != 0));

      if (((o != null) && ((uint)o > 0)) && !data.IsStudent)
      {
        // situace, kdy student otevře soubor s *.conn natvrdo nastaveným statutem studenta - při otevření se student zjistí, že již statut studenta ztratil, následuje chování jako v případě data.IsStuden == false 
        UpdateISInfo(data, 0);
        return;
      }

      // A mismatch means the project changed since it was last signed. It is signed again and a
      // history entry for this version and licence is appended.
      if (data.SecurityString != HashGenerator.GetHashSha256(GetStringForISVersion(data)))
      {
        UpdateISInfo(data, 0);

        data.UsersHistory = VersionManager.SetActualVersion(data.UsersHistory, "");
      }
      else 
      {
        UpdateISInfo_CurrentProject(data);
      }
    }


    /// <summary>
    /// Vytvoření stringu vstupujícího do HASH algoritmu
    /// </summary>
    public static string GetStringForISVersion(ConDataContract data, int actualVersion = 0)
    {
      // The string joins token, student flag, version, and each beam name with its bearing flag
      // and each operation name with its active flag, in dictionary order. Any change to these
      // values or their order changes the hash.
      string s = "";
      foreach (KeyValuePair<int, ConnData> connKV in data.Connections) {
        ConnData conn = connKV.Value;
        foreach (KeyValuePair<int, ConModeler.ConnectionPlugIn.BeamData> bKV in conn.Beams)
        {
          ConModeler.ConnectionPlugIn.BeamData b = bKV.Value;
          s += b.Name + b.IsBearing;
        }
        foreach (KeyValuePair<int, ConModeler.ConnectionPlugIn.OpCommandData> commdKV in conn.OpCommands)
        {
          ConModeler.ConnectionPlugIn.OpCommandData commd = commdKV.Value;
          s += commd.Name + commd.IsActive;
        }
      }
      
      // actualVersion replaces data.Version only when positive, e.g. 3 puts "3" in the string; 0
      // falls back to the stored version.
      return data.Token + data.IsStudent + (actualVersion > 0 ? actualVersion : data.Version) + s;
    }
    #endregion

  }
}
