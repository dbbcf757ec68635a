/*
 * Root of the MPRL database file. It owns a list of table-type containers, which hold groups of
 * header tables, and five element tables keyed by element ID: cross-sections, materials, plate
 * thicknesses, steel strands and fasteners. Every collection is created in the constructor and
 * exposed only through a getter, so callers fill them in place and none of them starts out null.
 * The Content visibility attribute tells designer serialization to write the contents of each
 * collection rather than replace the reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SyneLin.MprlModel.Tables.Xml
{
  public class MprlDBRoot
  {
    IList<MprlTableTypeContainer> tableTypeContainerList;
    private MprlElementTable crossSectionIndex;
    private MprlElementTable materialIndex;
    private MprlElementTable plateThicknessIndex;
    private MprlElementTable steelStrandsIndex;
    private MprlElementTable fastenersIndex;
    private string version;

    public MprlDBRoot()
    {
      // A new root is stamped 2.0; the setter lets a loaded file keep its own value, which nothing
      // here checks.
      version = "2.0";
      tableTypeContainerList = new List<MprlTableTypeContainer>();
      crossSectionIndex = new MprlElementTable();
      materialIndex = new MprlElementTable();
      plateThicknessIndex = new MprlElementTable();
      steelStrandsIndex = new MprlElementTable();
      fastenersIndex = new MprlElementTable();
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public IList<MprlTableTypeContainer> TableTypeContainerList
    {
      get { return tableTypeContainerList; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public MprlElementTable CrossSectionIndex
    {
      get { return crossSectionIndex; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public MprlElementTable MaterialIndex
    {
      get { return materialIndex; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public MprlElementTable PlateThicknessIndex
    {
      get { return plateThicknessIndex; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public MprlElementTable SteelStrandsIndex
    {
      get { return steelStrandsIndex; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public MprlElementTable FastenersIndex
    {
      get { return fastenersIndex; }
    }

    public string Version
    {
      get { return version; }
      set { version = value; }
    }
  }
}
