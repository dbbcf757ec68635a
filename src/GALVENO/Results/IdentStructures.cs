/*
 * Stores and looks up analysis results for one structural item, and defines the section
 * identifiers that locate them. ItemResults keeps all values in one flat float array held by
 * ItemResultsData, ordered section by section, then load case, then value. It reaches a section
 * either directly by index or through an (element, node) pair that AddResults maps to an index.
 * The IIdentSection types give each section a position through GetDx, which ItemResults uses to
 * interpolate linearly between neighbouring sections at any position. AddResults must run before
 * any lookup, since it sets the sizes, the section positions and the id map.
 */
using CI;
using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel.Loading;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.Results
{
  /// <summary>
  /// Key for a load case or combination made of its id and type; hashing and equality both use the
  /// single number id * 1020 + type, so two keys are equal whenever that number matches.
  /// </summary>
  [Serializable]
  public class LCIdHashKey
  {
    private int m_LoadCaseId;
    private int m_LoadCaseType;

    /// <summary>
    /// Copies the description's Id and Type; the description itself is not modified here.
    /// </summary>
    public LCIdHashKey(ref CombiDescription dC)
    {
      m_LoadCaseId = dC.Id;
      m_LoadCaseType = dC.Type;
    }

    public LCIdHashKey(int loadCaseId, int loadCaseType)
    {
      m_LoadCaseId = loadCaseId;
      m_LoadCaseType = loadCaseType;
    }

    public int GetIDLc()
    {
      return m_LoadCaseId;
    }

    /// <summary>
    /// Example: id 4 and type 2 give 4 * 1020 + 2 = 4082.
    /// </summary>
    public override int GetHashCode()
    {
      return m_LoadCaseId * 1020 + m_LoadCaseType;
    }

    /// <summary>
    /// Requires obj to be an LCIdHashKey, since the cast throws for other types; only the combined
    /// hash numbers are compared.
    /// </summary>
    public override bool Equals(object obj)
    {
      LCIdHashKey hashObj = (LCIdHashKey)obj;

      if (GetHashCode() == hashObj.GetHashCode())
        return true;

      return false;
    }
  }

  public class PointRes
  {
    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }
  }

  /// <summary>
  /// Section identifier that carries both a scalar position Dx, read by ItemResults interpolation
  /// through GetDx, and a list of 3D points.
  /// </summary>
  public class DxNLACalculation : IIdentSection
  {
    double Dx;
    System.Collections.Generic.IList<PointRes> points;
    public DxNLACalculation()
    {
      points = new System.Collections.Generic.List<PointRes>();
    }

    public double GetDx()
    {
      return Dx;
    }

    public System.Collections.Generic.IList<PointRes> Points { get { return points; } }

    public int ElemId { get { return myElemId; } set { myElemId = value; } }

    public int FemElemId { get; set; }
    public float FemElemPosX { get; set; }

    public void SetDx(double dx)
    {
      Dx = dx;
    }

    public void PlusDx(double dx)
    {
      Dx += dx;
    }

    /// <summary>
    /// Although it shares the SetDx name, this overload appends a point to Points and leaves Dx
    /// unchanged.
    /// </summary>
    public void SetDx(double x, double y, double z)
    {
      points.Add(new PointRes()
      {
        X = x,
        Y = y,
        Z = z
      });
    }

    private int myElemId;
    /// <summary>
    /// Deep copy: the points are copied into new PointRes objects, so editing the clone's list or
    /// its points leaves the original untouched.
    /// </summary>
    public IIdentSection Clone()
    {
      return new DxNLACalculation
      {
        Dx = Dx,
        points = points.Select(p => new PointRes { X = p.X, Y = p.Y, Z = p.Z }).ToList(),
        ElemId = ElemId,
        FemElemId = FemElemId,
        FemElemPosX = FemElemPosX,
      };
    }
  }

  /// <summary>
  /// Identifier for a node: ElemId stores the node id, the position is always 0, and every Dx
  /// setter is ignored.
  /// </summary>
  public class NodeIdent : IIdentSection
  {
    int nodeId;

    public NodeIdent() { }

    public double GetDx()
    {
      return 0;
    }

    public int ElemId { get { return nodeId; } set { nodeId = value; } }
    public int FemElemId { get; set; }
    public float FemElemPosX { get; set; }

    public void SetDx(double dx)
    {
    }

    public void PlusDx(double dx)
    {
    }

    public void SetDx(double x, double y, double z)
    {
    }

    public IIdentSection Clone()
    {
      return new NodeIdent
      {
        ElemId = ElemId,
        FemElemId = FemElemId,
        FemElemPosX = FemElemPosX,
      };
    }
  }

  /// <summary>
  /// Describes one result quantity by its name, id, unit converter, scale factor and graph
  /// direction. All constructors go through Init, which also turns Visible and Enable on.
  /// </summary>
  public class ResultsProperty : IResultsProperty
  {
    private float multiple;

    public string IdentString
    {
      get;
      set;
    }

    public string Name
    {
      get;
      set;
    }

    public int ID
    {
      get;
      set;
    }

    public Guid Guid { get; set; }
    public int magnitude { get; set; }
    public bool Visible { get; set; }
    public bool Enable { get; set; }
    public System.Windows.Data.IValueConverter Unit { get; set; }

    public float Multiple
    {
      get { return multiple; }
      set { multiple = value; }
    }

    public GraphDirection GraphDirection { get; set; }

    public IResultsPropertyConverter ResultsPropertyConverter { get; set; }

    /// <summary>
    /// Here and in the Guid overload, magnitude defaults to the ID; only the overload taking
    /// _magnitude sets it separately.
    /// </summary>
    public ResultsProperty(string IdentString, string _Name, int _ID, System.Windows.Data.IValueConverter unit, float Multiple, GraphDirection graphDirection)
    {
      Init(IdentString, _Name, _ID, _ID, Guid.Empty, unit, Multiple, graphDirection);
    }

    public ResultsProperty(string IdentString, string _Name, int _ID,
      Guid guid,
      System.Windows.Data.IValueConverter unit, float Multiple, GraphDirection graphDirection)
    {
      Init(IdentString, _Name, _ID, _ID, guid, unit, Multiple, graphDirection);
    }

    public ResultsProperty(string IdentString, string _Name, int _ID, int _magnitude,
     System.Windows.Data.IValueConverter unit, float Multiple, GraphDirection graphDirection)
    {
      Init(IdentString, _Name, _ID, _magnitude, Guid.Empty, unit, Multiple, graphDirection);
    }

    private void Init(string IdentString, string Name, int ID, int magnitude, Guid guid, System.Windows.Data.IValueConverter unit, float Multiple, GraphDirection graphDirection)
    {
      this.IdentString = IdentString;
      this.Name = Name;
      this.ID = ID;
      this.Guid = guid;
      this.magnitude = magnitude;
      Unit = unit;
      Visible = true;
      Enable = true;
      this.Multiple = Multiple;
      this.GraphDirection = graphDirection;
    }

    /// <summary>
    /// Two properties are equal when their IDs match; name, unit and Guid are not compared.
    /// </summary>
    public bool Equals(IResultsProperty other)
    {
      if (other.ID == ID)
        return true;

      return false;
    }
  }

  /// <summary>
  /// Section identifier at distance Dx along a beam. Dx can be set or accumulated with PlusDx,
  /// while the three-coordinate SetDx does nothing.
  /// </summary>
  [System.Diagnostics.DebuggerDisplay("Elem {myElemId},Dx {Dx}")]
  public class DxBeam : IIdentSection
  {
    double Dx;

    public DxBeam()
    {
      Dx = 0.0;
      myElemId = 0;
    }

    public DxBeam(double dx)
    {
      Dx = dx;
      myElemId = 0;
    }

    public double GetDx()
    {
      return Dx;
    }

    private int myElemId;
    public int ElemId
    {
      get { return myElemId; }
      set { myElemId = value; }
    }

    public int FemElemId { get; set; }
    public float FemElemPosX { get; set; }

    public void SetDx(double dx)
    {
      Dx = dx;
    }

    public void PlusDx(double dx)
    {
      Dx += dx;
    }

    public void SetDx(double x, double y, double z)
    {
    }

    public IIdentSection Clone()
    {
      return new DxBeam
      {
        Dx = Dx,
        ElemId = ElemId,
        FemElemId = FemElemId,
        FemElemPosX = FemElemPosX,
      };
    }
  }

  /// <summary>
  /// Identifier holding a 3D point X, Y, Z, set only through the three-argument SetDx; GetDx always
  /// returns 0 and the one-argument setters are ignored.
  /// </summary>
  [System.Diagnostics.DebuggerDisplay("Elem {myElemId},Dx {Dx}")]
  public class LineSupDx : IIdentSection
  {
    public double X = 0.0;
    public double Y = 0.0;
    public double Z = 0.0;

    public LineSupDx()
    {
      X = 0.0;
      myElemId = 0;
      LocalCoordinateSystem = null;
    }

    public double GetDx()
    {
      return 0;
    }

    public int ElemId { get { return myElemId; } set { myElemId = value; } }

    public int FemElemId { get; set; }
    public float FemElemPosX { get; set; }

    public void SetDx(double x)
    {
    }

    public void SetDx(double x, double y, double z)
    {
      X = x;
      Y = y;
      Z = z;
    }

    public ICoordSystemByVector LocalCoordinateSystem { get; set; }

    public void PlusDx(double dx)
    {
    }
    private int myElemId;
    public IIdentSection Clone()
    {
      return new LineSupDx
      {
        X = X,
        Z = Z,
        Y = Y,
        ElemId = ElemId,
        FemElemId = FemElemId,
        FemElemPosX = FemElemPosX,
      };
    }
  }

  /// <summary>
  /// Identifier by FE element and node numbers (Elem, Node). It has no position, so GetDx is 0 and
  /// the Dx setters do nothing.
  /// </summary>
  public class FemIdent : IIdentSection
  {
    public int Elem { get; set; }
    public int Node { get; set; }


    public double GetDx()
    {
      return 0;
    }

    public void PlusDx(double dx)
    {
    }

    public void SetDx(double dx)
    {
    }

    public void SetDx(double x, double y, double z)
    {
    }

    public int ElemId { get; set; }

    public int FemElemId { get; set; }
    public float FemElemPosX { get; set; }

    public IIdentSection Clone()
    {
      return new FemIdent
      {
        Elem = Elem,
        Node = Node,
      };
    }
  }

  public class ItemResults : IItemResults
  {
    private ItemResultsData itemResultsData;
    private TypeResults typeRes;
    /// <summary>
    /// Section identifiers in section order, taken from the first AddResults call that reports
    /// sections. The position search in GetResultsVal stops at the first entry whose GetDx is not
    /// below rezX, so positions must increase with index.
    /// </summary>
    private IIdentSection[] dx;
    private IList<FemElementIdent> sectionIdentListPr;

    /// <summary>
    /// Key list built from sectionIdent on first use and then cached, so keys added by later
    /// AddResults calls do not appear in it; position i in this list is what GetFEMIdent(i) reads.
    /// </summary>
    private IList<FemElementIdent> sectionIdentList
    {
      get
      {
        if (sectionIdentListPr == null)
          sectionIdentListPr = sectionIdent.Keys.ToList();
        return sectionIdentListPr;
      }
    }
    /// <summary>
    /// Maps an (element, node) pair to a section index; AddResults fills it and GetInxSection reads
    /// it.
    /// </summary>
    private Dictionary<FemElementIdent, int> sectionIdent = new Dictionary<FemElementIdent, int>();
    /// <summary>
    /// Reused by GetFI, which rewrites its fields on every call before returning it.
    /// </summary>
    private FEMIdent fEMIdentTemp = new FEMIdent(false, 0);
    private int numVal;

    public ItemResults(int numVal, TypeResults typeRes)
    {
      this.numVal = numVal;
      this.typeRes = typeRes;
      itemResultsData = new ItemResultsData(numVal);
    }

    public IItemResults CloneResults(bool copyData)
    {
      return new ItemResults(this, copyData);
    }

    /// <summary>
    /// Copy used by CloneResults. Sizes always match the source, but values are copied only when
    /// copyData is true; otherwise the new array is zero-filled. Section identifiers are cloned one
    /// by one and the id map is copied entry by entry, while the cached key list is rebuilt on
    /// demand.
    /// </summary>
    private ItemResults(ItemResults from, bool copyData)
    {
      this.numVal = from.numVal;
      typeRes = from.typeRes;
      itemResultsData = new ItemResultsData(numVal);
      from.itemResultsData.CopyTo(itemResultsData, copyData);

      if (from.dx != null)
      {
        dx = from.dx.Select(it => it.Clone()).ToArray();
      }
      foreach (var it in from.sectionIdent)
      {
        sectionIdent.Add(it.Key, it.Value);
      }
    }

    /// <summary>
    /// Turns a position in the key list into an identifier with UseInx false, so later lookups go
    /// through the (element, node) map rather than treating Inx as a section index.
    /// </summary>
    public FEMIdent GetFEMIdent(int sectInx)
    {
      var fem = GetFEI(sectInx);
      return GetFI(ref fem);
    }

    private FEMIdent GetFI(ref FemElementIdent fm)
    {
      fEMIdentTemp.UseInx = false;
      fEMIdentTemp.Inx = fm.Elem;
      fEMIdentTemp.Inx2 = fm.Node;
      return fEMIdentTemp;
    }

    private struct FemElementIdent
    {
      public int Elem
      {
        get;
        set;
      }

      public int Node
      {
        get;
        set;
      }
    }

    private FemElementIdent GetFEI(int sectInx)
    {
      return sectionIdentList[sectInx];
    }

    /// <summary>
    /// Uses Section.Inx directly as an index into dx, whatever UseInx says; returns null until
    /// AddResults has stored section identifiers.
    /// </summary>
    public IIdentSection GetDx(FEMIdent Section)
    {
      if (dx == null)
        return null;

      return dx[Section.Inx];
    }

    /// <summary>
    /// Počet úseků
    /// </summary>
    /// <returns></returns>
    public int NumSection()
    {
      return itemResultsData.NumSection();
    }

    public int NumCase()
    {
      return itemResultsData.NumCase();
    }

    public int NumVal()
    {
      return numVal;
    }

    /// <summary>
    /// Overwrites the numVal values of one section and load case in place; GetInxSection resolves
    /// the section.
    /// </summary>
    public void SetResultsVal(FEMIdent section, int Lc, float[] pVal)
    {
      int sectionsInx = GetInxSection(section);

      itemResultsData.SetData(sectionsInx, Lc, pVal);
    }

    /// <summary>
    /// A negative Inx means locate by position, so the call is routed to the rezX overload;
    /// otherwise rezX is ignored and the section's values for all cases are copied.
    /// </summary>
    public void GetResultsValAllLc(FEMIdent section, double rezX, out float[] pVal)
    {
      if (section.Inx < 0)
      {
        GetResultsValAllLc(rezX, out pVal);
        return;
      }

      GetResultsValForceAllLc(section, out pVal);
    }

    /// <summary>
    /// Returns a pointer to the first value of the section's load case 0 inside the caller's
    /// buffer, using the offsets of ItemResultsData, so buffer must follow the same section, case,
    /// value layout.
    /// </summary>
    public unsafe float* GetResultsValAllLcUnSafe(float* buffer, FEMIdent section)
    {
      int sectionsInx = GetInxSection(section);
      int pos = itemResultsData.Address(0, sectionsInx);
      return (buffer + pos);
    }

    public void GetResultsVal(FEMIdent section, double rezX, int Lc, out float[] pVal)
    {
      if (section.Inx < 0)
      {
        GetResultsVal(rezX, Lc, out pVal);
        return;
      }

      GetResultsValForce(section, Lc, out pVal);
    }

    /// <summary>
    /// Finds the values for one load case at position rezX. The scan starts at section 0 and
    /// advances while the section position is below rezX, stopping on the last section. An exact
    /// position hit, or stopping on section 0, returns that section's stored values; otherwise
    /// values are interpolated linearly between the previous and the found section. Past the last
    /// position the weight exceeds 1, so values are extrapolated from the last two sections. If the
    /// two positions lie within 1e-6 of each other, pVal stays null.
    /// </summary>
    public void GetResultsVal(double rezX, int Lc, out float[] pVal)
    {
      var section = new FEMIdent(true, 0);
      pVal = null;

      int numSections = dx.Length;
      while (dx[section.Inx].GetDx() < rezX)
      {
        section.Inx++;
        if (section.Inx == numSections)
        {
          section.Inx--; break;
        }
      }

      double sectionDx = dx[section.Inx].GetDx();

      if ((sectionDx) == rezX)  // natrefił jsem přesně do dx
      {
        int sectionsInx = GetInxSection(section);
        itemResultsData.GetData(sectionsInx, Lc, out pVal);
        return;
      }

      if (section.Inx == 0)
      {
        int sectionsInx = GetInxSection(section);
        itemResultsData.GetData(sectionsInx, Lc, out pVal);
        return;
      }

      double l = sectionDx - dx[section.Inx - 1].GetDx();
      if (l > 0.000001)
      {
        float[] pValSection = null;
        float[] pValPrevSection = null;

        int sectionsInx = GetInxSection(section);
        itemResultsData.GetData(sectionsInx, Lc, out pValSection);

        FEMIdent prevsection = new FEMIdent(section);
        {
          prevsection.Inx = prevsection.Inx - 1;
          sectionsInx = GetInxSection(prevsection);
          itemResultsData.GetData(sectionsInx, Lc, out pValPrevSection);
        }

        // Weight of the found section: with the previous position 2.0, the found one 3.0 and rezX
        // 2.25, zastoupeni_p is 0.25, so each value is 0.25 * found + 0.75 * previous.
        double zastoupeni_p = (rezX - dx[prevsection.Inx].GetDx()) / l;
        double zastoupeni_n = 1.0 - zastoupeni_p;

        pVal = new float[numVal];
        for (int ii = 0; ii < numVal; ii++)
        {
          pVal[ii] = (float)(zastoupeni_p * pValSection[ii] + zastoupeni_n * pValPrevSection[ii]);
        }
      }
    }

    /// <summary>
    /// Runs the same search and interpolation as the single-case overload, but on the whole block
    /// of numVal * NumCase values of a section. It returns null when no section identifiers are
    /// stored, and treats a position within 1e-06 of rezX as an exact hit.
    /// </summary>
    public void GetResultsValAllLc(double rezX, out float[] pVal)
    {
      var section = new FEMIdent(true, 0);
      pVal = null;

      if (dx == null)
        return;

      for (; ; )
      {
        int numSections = dx.Length;
        while (dx[section.Inx].GetDx() < rezX)
        {
          section.Inx++;
          if (section.Inx == numSections)
          {
            section.Inx--;
            break;
          }
        }

        break;
      }

      double sectionDx = dx[section.Inx].GetDx();

      if (sectionDx.IsEqual(rezX, 1e-06))  // natrefil jsem presne do dx
      {
        int sectionsInx = GetInxSection(section);
        itemResultsData.GetDataAllLc(sectionsInx, out pVal);
        return;
      }

      if (section.Inx == 0)
      {
        int sectionsInx = GetInxSection(section);
        itemResultsData.GetDataAllLc(sectionsInx, out pVal);
        return;
      }
      double l = sectionDx - dx[section.Inx - 1].GetDx();
      if (l > 0.0000001)
      {
        float[] pValSection = null;
        float[] pValPrevSection = null;

        int sectionsInx = GetInxSection(section);
        itemResultsData.GetDataAllLc(sectionsInx, out pValSection);

        FEMIdent prevsection = new FEMIdent(section);
        {
          prevsection.Inx = prevsection.Inx - 1;
          sectionsInx = GetInxSection(prevsection);
          itemResultsData.GetDataAllLc(sectionsInx, out pValPrevSection);
        }

        double zastoupeni_p = (rezX - dx[prevsection.Inx].GetDx()) / l;
        double zastoupeni_n = 1.0 - zastoupeni_p;

        // Interpolating element by element over the whole block works because both sections share
        // the same case-then-value order.
        pVal = new float[numVal * itemResultsData.NumCase()];
        for (int ii = 0; ii < numVal * itemResultsData.NumCase(); ii++)
        {
          pVal[ii] = (float)(zastoupeni_p * pValSection[ii] + zastoupeni_n * pValPrevSection[ii]);
        }
      }
    }

    /// <summary>
    /// Stores results for the item. Section identifiers are taken only on the first call that
    /// reports sections, and later calls keep them. Data is replaced as a whole, and pVal itself is
    /// adopted when withoutCopy is true. sectIdent is read as consecutive (element, node) pairs,
    /// the pair at position k getting section index k, so its count must be even; a pair that is
    /// already present makes Dictionary.Add throw.
    /// </summary>
    public void AddResults(ResultsStoringInfo info, float[] pVal, IList<IIdentSection> pDx, IList<int> sectIdent = null, bool withoutCopy = false)
    {
      int numSection = info.NumSection;
      if (dx == null && numSection > 0)
        this.dx = pDx.ToArray();

      itemResultsData.SetData(info, pVal, withoutCopy);

      if (sectIdent != null)
      {
        int secId = 0;
        for (int ii = 0; ii < sectIdent.Count; ii++)
        {
          var independentFemIdent = new FemElementIdent
          {
            Elem = sectIdent[ii],
          };
          // Second increment of the loop counter, so each iteration consumes two entries of
          // sectIdent.
          ii++;
          independentFemIdent.Node = sectIdent[ii];
          sectionIdent.Add(independentFemIdent, secId);
          secId++;
        }
      }
    }

    public float[] GetBuffer()
    {
      return itemResultsData.GetBuffer();
    }

    private void GetResultsValForce(FEMIdent section, int Lc, out float[] pVal)
    {
      pVal = null;
      int sectionsInx = GetInxSection(section);
      itemResultsData.GetData(sectionsInx, Lc, out pVal);
    }

    private void GetResultsValForceAllLc(FEMIdent section, out float[] pVal)
    {
      pVal = null;
      int sectionsInx = GetInxSection(section);
      itemResultsData.GetDataAllLc(sectionsInx, out pVal);
    }

    /// <summary>
    /// With UseInx set, Inx is already a section index. Otherwise (Inx, Inx2) is looked up as
    /// element and node, and an unknown pair leaves sectionsInx at 0, so it resolves to section 0.
    /// </summary>
    private int GetInxSection(FEMIdent section)
    {
      if (section.UseInx)
        return section.Inx;

      int sectionsInx;
      FemElementIdent indepCr = new FemElementIdent
      {
        Elem = section.Inx,
        Node = section.Inx2,
      };
      sectionIdent.TryGetValue(indepCr, out sectionsInx);
      return sectionsInx;
    }
  }

  /// <summary>
  /// Sizes passed to AddResults; ItemResultsData.SetData reads NumCase and NumSection from them.
  /// </summary>
  public class ResultsStoringInfo : IResultsStoringInfo
  {
    public int NumCase { get; set; }
    public int NumSection { get; set; }
    public int NumVal { get; set; }
    public int NumDx { get; set; }
    public int Phase { get; set; }

    public IModelItem ItemStruct { get; set; }
  }

  /// <summary>
  /// Flat float store for all sections, cases and values. The constructor fixes the value count,
  /// SetData or CopyTo set the case and section counts, and reads and writes go through Address
  /// arithmetic.
  /// </summary>
  public class ItemResultsData
  {
    private int m_NumVal;
    private float[] m_Val;
    private int m_NumCase;
    private int m_NumSection;

    public ItemResultsData(int numVal)
    {
      m_NumVal = numVal;
    }

    /// <summary>
    /// Gives the target an array of the same size and the same counts. The target's value count
    /// comes from its own constructor and must equal this one for the copy to line up.
    /// </summary>
    public void CopyTo(ItemResultsData to, bool copyData)
    {
      to.m_Val = new float[m_NumCase * m_NumSection * m_NumVal];
      if (copyData)
      {
        Array.Copy(m_Val, to.m_Val, m_NumCase * m_NumSection * m_NumVal);
      }
      to.m_NumCase = m_NumCase;
      to.m_NumSection = m_NumSection;
    }

    /// <summary>
    /// With withoutCopy and a non-null pVal, the caller's array is adopted, so later changes on
    /// either side are shared. Otherwise a new array is allocated and pVal, when given, is copied
    /// into it, which needs at least NumCase * NumSection * numVal entries.
    /// </summary>
    public void SetData(ResultsStoringInfo info, float[] pVal, bool withoutCopy = false)
    {
      m_NumCase = info.NumCase;
      m_NumSection = info.NumSection;
      if (!withoutCopy || pVal == null)
        m_Val = new float[m_NumCase * m_NumSection * m_NumVal];

      if (pVal != null)
        if (withoutCopy)
          m_Val = pVal;
        else
          Array.Copy(pVal, m_Val, m_NumCase * m_NumSection * m_NumVal);
    }

    public float[] GetBuffer()
    {
      return m_Val;
    }

    /// <summary>
    /// Offset of the first value for a case in a section: section * NumCase * NumVal + NumVal * lc.
    /// With 3 cases and 4 values, section 2 case 1 starts at 24 + 4 = 28.
    /// </summary>
    internal int Address(int lc, int section)
    {
      return section * m_NumCase * m_NumVal + m_NumVal * lc;
    }

    public int NumSection()
    {
      return m_NumSection;
    }

    public int NumCase()
    {
      return m_NumCase;
    }

    /// <summary>
    /// Returns a fresh copy of numVal values, so changing pVal does not affect the store.
    /// </summary>
    public void GetData(int section, int Lc, out float[] pVal)
    {
      int addrInx = Address(Lc, section);
      pVal = new float[m_NumVal];
      Array.Copy(m_Val, addrInx, pVal, 0, m_NumVal);
    }

    /// <summary>
    /// All cases of a section sit next to each other, so a single copy of NumVal * NumCase values
    /// starting at case 0 gets them all.
    /// </summary>
    public void GetDataAllLc(int section, out float[] pVal)
    {
      int addrInx = Address(0, section);
      pVal = new float[m_NumVal * m_NumCase];
      Array.Copy(m_Val, addrInx, pVal, 0, m_NumVal * m_NumCase);
    }

    public void SetData(int section, int Lc, float[] source)
    {
      int addrInx = Address(Lc, section);
      Array.Copy(source, 0, m_Val, addrInx, m_NumVal);
    }
  }
}
