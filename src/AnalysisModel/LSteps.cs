/*
 * Collects distinct positive load-step coefficients and can mark some of them as not exported,
 * then writes them as an LSTEPS table that ends with ENDT. Both sets use CoeffComparer, so values
 * within 1e-8 of each other count as the same coefficient. AddCoeff rejects non-positive, very
 * large or surplus values, while UpdateCoeff changes only the disable flag of a coefficient
 * already present. When any coefficient is disabled, ToString adds an EXPORT row of YES/NO flags
 * in the same column order as the values.
 */
using CI.DataModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace AnalysisModel
{
  public class LSteps : AnalysisElemBase, ILSteps
  {
    public LSteps()
    {
      coeffs = new HashSet<double>(new CoeffComparer());
      disables = new HashSet<double>(new CoeffComparer());
    }

    /// <summary>
    /// Equality allows a 1e-8 tolerance, and the hash floors the value times 1e8; for example, 0.5
    /// hashes to 50000000.
    /// </summary>
    private class CoeffComparer : IEqualityComparer<double>
    {
      public bool Equals(double x, double y)
      {
        return CI.Extension.IsEqual(x, y, 0.00000001);
      }

      public int GetHashCode(double obj)
      {
        return (int)Math.Floor(obj * 100000000);
      }
    }

    public IEnumerable<double> Coeffs
    {
      get
      {
        return coeffs;
      }
    }

    public bool IsAnyCoeffs
    {
      get
      {
        return coeffs.Any();
      }
    }

    /// <summary>
    /// This property can only be set; the value appears only as the table id in ToString.
    /// </summary>
    public int ID
    {
      set
      {
        id = value;
      }
    }

    private HashSet<double> coeffs;
    private HashSet<double> disables;
    private int id;

    /// <summary>
    /// Rejects values at or below zero or at or above 1e15, each within 1e-8. It also rejects new
    /// values once the set holds more than 255, so at most 256 are kept. A duplicate returns false.
    /// </summary>
    public bool AddCoeff(double coeff)
    {
      if (CI.Extension.IsLesserOrEqual(coeff, 0.0, 1e-8))
        return false;

      if (CI.Extension.IsGreaterOrEqual(coeff, 1e15, 1e-8))
        return false;

      if (coeffs.Count > 255)
        return false;

      return coeffs.Add(coeff);
    }
    
    /// <summary>
    /// Only a newly added coefficient gets its flag. A duplicate returns false and keeps its
    /// existing flag; UpdateCoeff is what changes that.
    /// </summary>
    public bool AddCoeff(double coeff, bool disable)
    {
      if (AddCoeff(coeff))
      {
        if (disable)
        {
          disables.Add(coeff);
        }
        else
        {
          disables.Remove(coeff);
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// Returns false when no stored coefficient matches within tolerance, and in that case neither
    /// set changes.
    /// </summary>
    public bool UpdateCoeff(double coeff, bool disable)
    {
      if (coeffs.Contains(coeff))
      {
        if (disable)
        {
          disables.Add(coeff);
        }
        else
        {
          disables.Remove(coeff);
        }
        return true;
      }
      return false;
    }

    public void Clear()
    {
      coeffs.Clear();
      disables.Clear();
    }

    /// <summary>
    /// String representation in Nastran format.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      string table = string.Empty;
      string str_dis = string.Empty;
      bool withDisables = disables.Count > 0;
      int nLenght = 0;
      if (coeffs.Any())
      {
        table = string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-8}", "LSTEPS", id);

        if (withDisables)
          str_dis = string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-8}", "+     ", "EXPORT");

        // The first line has the label and id, which leaves room for seven values before the first
        // break; each later line takes eight.
        nLenght = 7;
        // Values are written in the order the set enumerates them. The flag row is built in the
        // same loop, so each YES/NO stays in the same column as its value.
        foreach (var d in coeffs)
        {
          string valueStr = NastranFormat.DoubleToStringFormated(d);
          string temp = string.Format(CultureInfo.InvariantCulture, "{0,-8}", valueStr);
          table += temp;
          string temp_dis = string.Empty;
          if (withDisables)
          {
            temp_dis = string.Format(CultureInfo.InvariantCulture, "{0,-8}", disables.Contains(d) ? "NO" : "YES");
            str_dis += temp_dis;
          }


          // For example, with 9 values the 7th fills the first line and triggers a plus, newline,
          // plus break. The 8th and 9th then go on the next line, leaving nLenght at 6.
          --nLenght;
          if (nLenght == 0)
          {
            temp = string.Format(CultureInfo.InvariantCulture, "{0,-8}", "+") + "\n" + string.Format(CultureInfo.InvariantCulture, "{0,-8}", "+");
            table += temp;
            if (withDisables)
            {
              temp_dis = string.Format(CultureInfo.InvariantCulture, "{0,-8}", "+") + "\n" + string.Format(CultureInfo.InvariantCulture, "{0,-8}", "+");
              str_dis += temp_dis;
            }
            nLenght = 8;
          }
        }

        string strendt = string.Format(CultureInfo.InvariantCulture, "{0,-8}", "ENDT");
        table += strendt;
        if(withDisables)
          str_dis += strendt;     
      }
      if (withDisables)
      {
        // Pads the value row with nLenght - 1 blank fields so that the closing plus lands in the
        // tenth field. With 9 values this adds 5 blanks after ENDT.
        for (int iFlip = 0; iFlip < nLenght - 1; iFlip++)
        {
          string temp2 = string.Format(CultureInfo.InvariantCulture, "{0,-8}", string.Empty);
          table += temp2;
        }
        string strplusend = string.Format(CultureInfo.InvariantCulture, "{0,-8}", "+") + "\n";
                   
        table += strplusend;
        // The flag row comes after the padded value row and has its own EXPORT header,
        // continuations and ENDT.
        table += str_dis;
      }
      return table;
    }

  }

}
