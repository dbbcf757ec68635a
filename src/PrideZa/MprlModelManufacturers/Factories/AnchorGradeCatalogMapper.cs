/*
 * Turns an import file into a GeneralAnchorCatalog. It first derives three table ids from the
 * manufacturer, the catalog version and a section name, then maps epoxy grades, anchor grades and
 * anchors into model records stamped with those ids. Each anchor carries both its own table id and
 * the anchor grade table id. MD5 is deterministic, so the same manufacturer, version and section
 * always produce the same id across imports.
 */
using System.Linq;
using System;
using System.Security.Cryptography;
using System.Text;
using CI.MPRL.MprlModel_v2.GeneralAnchor;

namespace PrideZa.MprlModelManufacturers.Factories;

public static class AnchorGradeCatalogMapper
{
    public static GeneralAnchorCatalog ToModel(ImportFile importFile)
    {
        var anchorsTableId =
            GenerateGuidFromStrings(importFile.Manufacturer, importFile.CatalogVersion, nameof(importFile.Anchors));

        var anchorGradesTableId = GenerateGuidFromStrings(importFile.Manufacturer, importFile.CatalogVersion,
                                                          nameof(importFile.AnchorGrades));

        var epoxyGradesTableId = GenerateGuidFromStrings(importFile.Manufacturer, importFile.CatalogVersion,
                                                         nameof(importFile.EpoxyGrades));

        // Select is deferred, so the mapping runs only when the catalog's sequences are
        // enumerated, not here.
        var epoxyGrades = importFile.EpoxyGrades.Select(e => MapEpoxy(e, epoxyGradesTableId));
        var anchorGrades = importFile.AnchorGrades.Select(g => MapAnchorGrade(g, anchorGradesTableId));
        // Anchors also receive the anchor grade table id, which ties their AnchorGradeId to the
        // grade table built on the line above.
        var anchors = importFile.Anchors.Select(a => MapAnchor(a, anchorsTableId, anchorGradesTableId));

        return new GeneralAnchorCatalog(importFile.Manufacturer, importFile.CatalogVersion, importFile.DocumentVersion,
                                        epoxyGrades, anchorGrades, anchors);
    }

    private static EpoxyGradeModel MapEpoxy(EpoxyGrade e, Guid tableId)
        => new(e.Id,
               e.Name,
               e.Description,
               tableId);

    private static AnchorGradeModel MapAnchorGrade(AnchorGrade g, Guid tableId)
        => new(g.Id, 
               g.Name, 
               g.FUb, 
               g.FYb, 
               g.E, 
               g.G, 
               g.Poisson, 
               g.UnitMass, 
               g.Elongation, 
               g.Description, 
               tableId);

    /// <summary>
    /// Nut and washer are mapped unconditionally, while tension and shear fall back to zero models
    /// when absent.
    /// </summary>
    private static AnchorModel MapAnchor(Anchor a, Guid tableId, Guid anchorGradeTableId)
        => new(a.Id,
               a.EpoxyGradeId,
               a.AnchorGradeId,
               a.Name,
               a.Diameter,
               a.BoreHole,
               MapNut(a.Nut),
               MapWasher(a.WasherAtHead),
               a.Area,
               a.TensileStressArea,
               MapTension(a.BehaviorInTension),
               MapShear(a.BehaviorInShear),
               a.CrackedConcrete,
               a.Description,
               tableId,
               anchorGradeTableId);

    private static NutModel MapNut(Nut n)
        => new(n.Diameter, 
               n.DiagonalDiameter, 
               n.Height, 
               n.Thickness);

    private static WasherModel MapWasher(WasherAtHead w)
        => new(w.Thickness);

    /// <summary>
    /// A missing tension behaviour becomes an all-zero model instead of null, so the result is
    /// never null.
    /// </summary>
    private static BehaviorInTensionModel MapTension(BehaviorInTension t)
        => t != null
            ? new BehaviorInTensionModel(t.Kt, t.Flt, t.Ktn, t.Ult)
            : new BehaviorInTensionModel(0, 0, 0, 0);

    private static BehaviorInShearModel MapShear(BehaviorInShear s)
        => s != null
            ? new BehaviorInShearModel(s.Ks, s.Fls, s.Ksn, s.Uls)
            : new BehaviorInShearModel(0, 0, 0, 0);

    /// <summary>
    /// The inputs are concatenated with no separator and UTF-8 encoded, then hashed with MD5. The
    /// 16-byte digest is exactly the length Guid(byte[]) requires. For example, ("M", "V1",
    /// "Anchors") hashes "MV1Anchors". Per string.Concat, null elements count as empty.
    /// </summary>
    public static Guid GenerateGuidFromStrings(params string[] input)
    {
        using var md5 = MD5.Create();
        var combined = string.Concat(input);
        var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(combined));
        return new Guid(hash);
    }
}
