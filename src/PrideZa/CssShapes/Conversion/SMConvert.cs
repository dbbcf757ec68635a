/*
 * Converts shape descriptions (a CssInfo carrying an ICssShape) into structural-model
 * ICrossSection objects. ToSM is the entry point. It first tries to build the section from a
 * catalog (MPRL) element named by the parent reference. Only when that yields nothing does it fall
 * back to ConvertToSM, which picks a CssFactory call or a helper by shape type; the helpers add
 * welds, build pairs, or assemble a general section from components. After either path, ToSM sets
 * the name, parent and component references and fills MPRL names on the result. The materials list
 * is positional: index 0 is the main material, and welded, box and general shapes read further
 * indexes, so callers must supply enough entries.
 */
namespace PrideZa.CssShapes.Conversion;

using CI.DataModel;
using CI.Geometry2D.Characteristics;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.CrossSection.Weld;
using CI.StructModel.Libraries.Material;
using SyneLin.MPRL;
using SyneLin.MprlManager;
using SyneLin.MprlModel;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Gcss;
using PrideZa.CssData.Conversion;
using PrideZa.CssData.Data;
using PrideZa.CssData.Shapes;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Segment = PrideZa.CssData.Shapes.Segment;
using MaterialType = SyneLin.WsLibCssService.MaterialType;

public static class SMConvert
{
    /// <summary>
    /// Maps the two known reference kinds to their data counterparts. Catalog references copy table
    /// id and element name; custom ones copy id and the general flag. Any other reference kind,
    /// including null, yields null, which ToSM then stores unchanged.
    /// </summary>
    private static CssRefData ConvertRef(CssRef cssRef)
    {
        if (cssRef is CssRef.Mprl m)
        {
            return new CssRefData.Mprl(m.TableId, m.ElementName);
        }
        else if (cssRef is CssRef.Custom c)
        {
            return new CssRefData.Custom(c.Id, c.IsGeneralCss);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Extension used by CreateBoxDelta. It maps the three box alignments one to one and throws
    /// ArgumentOutOfRangeException for any other value, such as an integer cast to the enum that
    /// names no member.
    /// </summary>
    private static CssAlignment ToCssAlignment(this PrideZa.CssData.Shapes.ShapeSteelBoxDelta.BoxAlignment alignment)
    {
        switch (alignment)
        {
            case PrideZa.CssData.Shapes.ShapeSteelBoxDelta.BoxAlignment.Middle:
                return CssAlignment.Middle;
            case PrideZa.CssData.Shapes.ShapeSteelBoxDelta.BoxAlignment.Top:
                return CssAlignment.Top;
            case PrideZa.CssData.Shapes.ShapeSteelBoxDelta.BoxAlignment.Bottom:
                return CssAlignment.Bottom;
            default:
                throw new ArgumentOutOfRangeException(nameof(alignment), $"Not expected direction value: {alignment}");
        }
    }

    /// <summary>
    /// Builds a CssWeld from the shape weld's converted type and size. A material whose Id is -1 is
    /// replaced by null, so the weld carries no material of its own. A null material also stays
    /// null, because the property pattern never matches null.
    /// </summary>
    private static CssWeld GetWeld(PrideZa.CssData.Shapes.Weld weld, IMaterial material)
    {
        return new CssWeld(material is { Id: -1 } ? null : material, ConvertWeldType(weld.Type), weld.Size);
    }

    /// <summary>
    /// One-to-one table from shape weld types to connection weld codes. A weld type not listed here
    /// throws NotImplementedException, so a new shape weld type needs a case here before any welded
    /// or box shape using it can convert.
    /// </summary>
    private static SyneLin.Connections.Data.WeldTypeCode ConvertWeldType(PrideZa.CssData.Shapes.WeldType weldType)
    {
        switch (weldType)
        {
            case PrideZa.CssData.Shapes.WeldType.WeldButtDoublebevel: return SyneLin.Connections.Data.WeldTypeCode.ButtDoubleBevel;
            case PrideZa.CssData.Shapes.WeldType.WeldButtSinglebevel: return SyneLin.Connections.Data.WeldTypeCode.ButtSingleBevel;
            case PrideZa.CssData.Shapes.WeldType.WeldButtJsquaregroove: return SyneLin.Connections.Data.WeldTypeCode.JSquareGroove;
            case PrideZa.CssData.Shapes.WeldType.WeldButtJgroove: return SyneLin.Connections.Data.WeldTypeCode.JGroove;
            case PrideZa.CssData.Shapes.WeldType.WeldButtVgroove: return SyneLin.Connections.Data.WeldTypeCode.VGroove;
            case PrideZa.CssData.Shapes.WeldType.WeldButtUgroove: return SyneLin.Connections.Data.WeldTypeCode.UGroove;
            case PrideZa.CssData.Shapes.WeldType.WeldCornerDoublefillet: return SyneLin.Connections.Data.WeldTypeCode.CornerDoubleFillet;
            case PrideZa.CssData.Shapes.WeldType.WeldCornerConcave: return SyneLin.Connections.Data.WeldTypeCode.CornerConcave;
            case PrideZa.CssData.Shapes.WeldType.WeldCornerFlush: return SyneLin.Connections.Data.WeldTypeCode.CornerFlush;
            case PrideZa.CssData.Shapes.WeldType.WeldCornerAfillet: return SyneLin.Connections.Data.WeldTypeCode.CornerFillet;
            default:
                throw new NotImplementedException($"Unknown weld type {weldType}");
        }
    }

    /// <summary>
    /// Determine if everything in this cross-section can be converted from SM components to css shapes
    /// </summary>
    public static bool CanConvertFromSM(ICrossSection crossSection)
    {
        // True only when every component's material reports the panel material type. A section
        // with no components also returns true, because All over an empty sequence is true.
        return crossSection.Components.Items
            .All(e => e.Material.GetMaterialType() == MaterialType.eMPanel);
    }

    /// <summary>
    /// Generally convert a css (css shapes serialisation format) from IdbaCss service into a SM cross-section
    /// </summary>
    /// <param name="name">Name of the cross-section</param>
    public static ICrossSection ToSM(this CssInfo cssInfo, IReadOnlyList<IMaterial> materials, string name, IGetMprlElement getMprlElement)
    {
        // Each call creates its own factory backed by a fresh MPRL manager, with null as the first
        // constructor argument. The catalog path and the shape path below share this one factory.
        CssFactory factory = new CssFactory(null, new MprlManager());

        // Catalog path first: non-null only when the parent is an MPRL reference, the shape type
        // has a catalog type and the element is found. It reads materials[0], so the list must not
        // be empty.
        ICrossSection? crsec = MprlConvertToSM(cssInfo, materials[0], factory, getMprlElement);

        // A catalog-built section gets its fabrication from the shape type here. ConvertToSM sets
        // fabrication itself, so both paths end with the FabricationType from GetFabricationType.
        ICrossSection result = crsec is not null
            ? SetFabrication(crsec, GetFabricationType(cssInfo.Shape))
            : ConvertToSM(cssInfo, materials, factory, getMprlElement);

        // The name is set after building, replacing anything the factory gave. The name-parsing
        // step below reads this same name.
        result.Name = name;

        if (cssInfo.Parent is { } parentRef)
        {
            // A reference kind other than catalog or custom becomes null here.
            result.ParentRef = ConvertRef(parentRef);

            // for backward compatibility (usage of css1d in python scripts)
            if (parentRef is CssRef.Mprl m)
            {
                // Catalog parents expose their table id through MprlTableID as well as through
                // ParentRef.
                result.MprlTableID = m.TableId;
            }
        }

        // Applies only to single (TI) sections. The pattern binds the inner cross-section's
        // current MPRL name, so the parsing below can check whether one is already present.
        if (result is CrossSectionTI { CrossSection: { MPRLName: var mprlName } } crossSectionTI)
        {
            // An MPRL name is derived from the section name only when none is set, the name
            // contains "T(" and the name ends with ")".
            if (string.IsNullOrEmpty(mprlName) && name.Contains("T(") && name.EndsWith(")"))
            {
                // take option name from between first "T(" and last ")"
                if (name.EndsWith("))"))
                {
                    // Nested case. For a name like "T(HEB(200))", the final ")" is removed and the
                    // rest is walked backwards, starting with one bracket counted as open.
                    IEnumerable<char> reversed = name.Remove(name.Length - 1).Reverse();
                    int openBrackets = 1;
                    string nameInBrackets = string.Empty;

                    // Trace for "T(HEB(200))": the reversed text is ")002(BEH(T". The ")" raises
                    // the count to 2 and is kept, and the digits are prepended. The inner "("
                    // drops the count to 1 and is kept, then "HEB" is prepended. The next "("
                    // drops the count to 0 and ends the loop, giving "HEB(200)".
                    foreach (char ch in reversed)
                    {
                        // Counting happens before the break check. So a closing bracket is kept in
                        // the result, while the opening bracket that balances the removed outer
                        // one is not.
                        if (ch == ')') { openBrackets++; }
                        if (ch == '(') { openBrackets--; }

                        if (openBrackets <= 0) { break; }

                        // Prepending restores forward order because the characters arrive
                        // reversed.
                        nameInBrackets = $"{ch}{nameInBrackets}";
                    }
                    // If the count never reaches zero, the loop runs to the start, and the whole
                    // name minus its last character is stored.
                    crossSectionTI.CrossSection.MPRLName = nameInBrackets;
                }
                else
                {
                    // Simple case: drops the first two characters and the last one, so "T(IPE300)"
                    // becomes "IPE300".
                    crossSectionTI.CrossSection.MPRLName = name[2..^1];
                }
            }
        }

        // A composed info with a component reference records it as ComponentRef. For catalog
        // components, the element name and table id are also written onto the section parts,
        // overriding any MPRL name set earlier in this method.
        if (cssInfo is CssInfoComposed { Component: { } } composed)
        {
            result.ComponentRef = ConvertRef(composed.Component);

            // for backward compatibility (usage of css1d in python scripts)
            if (composed.Component is CssRef.Mprl m)
            {
                if (result is PairCrossSection pair)
                {
                    // Both halves of a pair receive the same element name and the same table id.
                    pair.CrossSectionPart1.MPRLName = pair.CrossSectionPart2.MPRLName = m.ElementName;
                    pair.CrossSectionPart1.MprlTableID = pair.CrossSectionPart2.MprlTableID = m.TableId;
                }
                else if (result is CrossSectionTI cross)
                {
                    cross.CrossSection.MPRLName = m.ElementName;
                    cross.CrossSection.MprlTableID = m.TableId;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Returns null whenever the catalog path does not apply: the parent is not an MPRL reference,
    /// the shape type has no MPRL css type, or the element lookup finds nothing. ToSM then falls
    /// back to ConvertToSM.
    /// </summary>
    private static ICrossSection? MprlConvertToSM(CssInfo cssInfo, IMaterial material, CssFactory cssFactory, IGetMprlElement getMprlElement)
    {
        if (cssInfo.Parent is not CssRef.Mprl mprlRef)
        {
            return null;
        }

        // The lookup uses the runtime shape class, not the instance, so whether a catalog type
        // exists depends only on which shape class is used.
        CssType? cssType = cssInfo.Shape.GetType().GetMprlCssType();

        if (cssType is null)
        {
            return null;
        }
        // Mirror flags default to false. Only angles (both axes), channels (Z), TI cuts (Y) and T
        // shapes (Y) pass flags into the catalog build.
        bool mirrorY = false;
        bool mirrorZ = false;

        if (cssInfo.Shape is ShapeSteelAngle angle)
        {
            mirrorY = angle.MirrorY;
            mirrorZ = angle.MirrorZ;
        }
        else if (cssInfo.Shape is ShapeSteelChannel channel)
        {
            mirrorZ = channel.MirrorZ;
        }
        else if (cssInfo.Shape is ShapeSteelTICut tICut)
        {
            mirrorY = tICut.MirrorY;
        }
        else if (cssInfo.Shape is ShapeSteelT shapeT)
        {
            mirrorY = shapeT.MirrorY;
        }

        // Restricts the lookup to cross-section containers; the lookup's last argument is passed
        // as null.
        MprlFilter filter = new MprlFilter { ContainerType = TableContainerType.eCrossSection };
        var element = getMprlElement.GetMprlElement(mprlRef.ElementName, mprlRef.TableId, filter, null);

        if (element is null)
        {
            return null;
        }

        // Dimensions come from the catalog element, not from the shape; of the shape, only its
        // mirror flags reach this build.
        return MprlToolsForCrossSection2.CreateCrossSection(element, material, cssFactory, mirrorY, mirrorZ);
    }

    /// <summary>
    /// Shape-driven path, used when the catalog path returns null. It builds the section through
    /// the local CreateCrossSection, then overwrites its fabrication from GetFabricationType,
    /// replacing whatever a factory or helper set. CreateRHS sets the same values that
    /// GetFabricationType returns for both hollow rectangles, so the two agree.
    /// </summary>
    private static ICrossSection ConvertToSM(CssInfo cssInfo, IReadOnlyList<IMaterial> materials, CssFactory cssFactory, IGetMprlElement getMprlElement)
    {
        // Primary material. Helpers that add welds read materials[1] and above, and general
        // sections read one material per component.
        IMaterial material = materials[0];
        ICrossSection crossSection = CreateCrossSection();

        SetFabrication(crossSection, GetFabricationType(cssInfo.Shape));

        // Only sections with no parent reference that are not bent get a specific section type.
        // This check runs after SetFabrication, so it sees the fabrication derived from the shape.
        if (cssInfo.Parent is null && crossSection.Fabrication != FabricationType.Bended)
        {
            // Shapes not listed yield null and keep whatever section type the factory assigned.
            CrossSectionType? crossSectionType = cssInfo.Shape switch
            {
                ShapeSteelAngle => CrossSectionType.eLarc,
                ShapeSteelChannel => CrossSectionType.eUarc,
                ShapeSteelCircularHollow => CrossSectionType.eCHS,
                ShapeSteelRectangularHollow => CrossSectionType.eRHS,
                ShapeSteelI => CrossSectionType.eIarc,
                _ => null
            };

            if (crossSectionType is { } type)
            {
                crossSection.CrossSectionType = type;
            }
        }

        return crossSection;

        // Local function that captures cssInfo, material, materials and cssFactory. Cases are type
        // patterns checked top to bottom, so a shape class derived from an earlier listed class
        // would take the earlier case. An unlisted shape class throws NotImplementedException
        // naming the type.
        ICrossSection CreateCrossSection()
        {
            switch (cssInfo.Shape)
            {
                case ShapeSteelAngle shape:
                    return cssFactory.CreateCssSteelAngle(shape.Width, shape.Height, shape.Thickness, shape.InnerRadius, shape.EdgeRadius, shape.MirrorY, shape.MirrorZ, material);
                case ShapeSteelChannel shapeSteelChannel:
                    return cssFactory.CreateCssSteelChannel(shapeSteelChannel.Width, shapeSteelChannel.Height, shapeSteelChannel.WebThickness, shapeSteelChannel.FlangeThickness, shapeSteelChannel.WebFlangeRadius, shapeSteelChannel.EdgeRadius, shapeSteelChannel.FlangeTaper, shapeSteelChannel.MirrorZ, material);
                case ShapeSteelCircularHollow shapeSteelCircularHollow:
                    // The diameter is halved before the call, so 219.1 becomes 109.55. The round
                    // bar and the thin-walled circular hollow cases pass their diameter unchanged.
                    return cssFactory.CreateCssSteelCircularHollow(shapeSteelCircularHollow.Diameter / 2d, shapeSteelCircularHollow.Thickness, material);
                case ShapeSteelRectangularHollow shapeSteelRectangularHollow:
                    // Hot-rolled and thin-walled rectangular hollows share CreateRHS, which picks
                    // the variant from the runtime type.
                    return CreateRHS(cssFactory, material, shapeSteelRectangularHollow);
                case ShapeSteelI shapeSteelI:
                    return cssFactory.CreateCssIarc(shapeSteelI.Width, shapeSteelI.Height, shapeSteelI.WebThickness, shapeSteelI.FlangeThickness, shapeSteelI.WebFlangeRadius, shapeSteelI.FlangeTaper, shapeSteelI.EdgeRadius, material);
                case ShapeSteelT shapeSteelT:
                    // Two arguments are passed as literal 0 rather than taken from the shape.
                    return cssFactory.CreateCssTarc(shapeSteelT.Width, shapeSteelT.Height,
                        shapeSteelT.WebThickness, shapeSteelT.FlangeThickness, shapeSteelT.WebFlangeRadius,
                        shapeSteelT.EdgeRadius, 0, shapeSteelT.FlangeTaper, 0,
                        shapeSteelT.MirrorY, material);
                case ShapeSteelRectangle shapeSteelRectangle:
                    return cssFactory.CreateRectangle(shapeSteelRectangle.Width, shapeSteelRectangle.Height, material);
                case ShapeSteelRound shapeSteelRound:
                    return cssFactory.CreateShapeO(shapeSteelRound.Diameter, material);
                // TI cuts and the pair shapes go through helpers that prefer a catalog component
                // name when the info is composed and names one.
                case ShapeSteelTICut t:
                    return CreateTICut(t, cssInfo, material, cssFactory);
                case ShapeThinWalledOmega thinWalledOmega:
                    return cssFactory.CreateCssCFOmega(thinWalledOmega.Width, thinWalledOmega.TopFlangeWidth, thinWalledOmega.Height, thinWalledOmega.Thickness,
                        thinWalledOmega.Radius, material, thinWalledOmega.MirrorY);
                case ShapeThinWalledC thinWalledShapeC:
                    return cssFactory.CreateCssCFC(thinWalledShapeC.Width, thinWalledShapeC.Height, thinWalledShapeC.Thickness, thinWalledShapeC.Radius,
                        thinWalledShapeC.Lip, thinWalledShapeC.MirrorZ, material);
                case ShapeThinWalledCp thinWalledCp:
                    return cssFactory.CreateCssCFCp(thinWalledCp.Width, thinWalledCp.Height, thinWalledCp.Thickness, thinWalledCp.Radius,
                        thinWalledCp.Lip, thinWalledCp.Lip2, thinWalledCp.Lip2angle, thinWalledCp.MirrorZ, material);
                case ShapeThinWalledL thinWalledL:
                    return cssFactory.CreateCssCFL(thinWalledL.Width, thinWalledL.Height, thinWalledL.Thickness, thinWalledL.Radius, thinWalledL.MirrorY, thinWalledL.MirrorZ,
                        material);
                case ShapeThinWalledLgen thinWalledLgen:
                    return cssFactory.CreateCssCFLgen(thinWalledLgen.Width, thinWalledLgen.Height, thinWalledLgen.Angle, thinWalledLgen.Thickness, thinWalledLgen.Radius,
                        thinWalledLgen.MirrorY, thinWalledLgen.MirrorZ, material);
                case ShapeThinWalledZ thinWalledZ:
                    return cssFactory.CreateCssCFZ(thinWalledZ.Width, thinWalledZ.Height, thinWalledZ.Thickness, thinWalledZ.Radius,
                        thinWalledZ.MirrorZ, material);
                case ShapeThinWalledRegPolygon thinWalledRegPolygon:
                    return cssFactory.CreateCssCFRegPolygon(thinWalledRegPolygon.Radius, thinWalledRegPolygon.Thickness, thinWalledRegPolygon.FoldRadius, thinWalledRegPolygon.Vertices, material);
                case ShapeThinWalledSigma thinWalledSigma:
                    return cssFactory.CreateCssCFSigma(thinWalledSigma.Width, thinWalledSigma.Height, thinWalledSigma.Thickness, thinWalledSigma.Radius,
                        thinWalledSigma.EdgeWebPartHeight, thinWalledSigma.MidWebHeight, thinWalledSigma.WebFoldDepth, thinWalledSigma.Lip, thinWalledSigma.MirrorZ, material);
                case ShapeThinWalledU thinWalledU:
                    return cssFactory.CreateCssCFU(thinWalledU.Width, thinWalledU.Height, thinWalledU.Thickness, thinWalledU.Radius, thinWalledU.MirrorZ, material);
                case ShapeThinWalledZed thinWalledZed:
                    return cssFactory.CreateCssCFZed(thinWalledZed.Width, thinWalledZed.Height, thinWalledZed.Thickness, thinWalledZed.Radius, thinWalledZed.Lip, thinWalledZed.MirrorZ, material);
                case ShapeThinWalledRectangularHollow shapeThinWalledRectangularHollow:
                    return CreateRHS(cssFactory, material, shapeThinWalledRectangularHollow);
                case ShapeThinWalledCircularHollow shapeThinWalledCircularHollow:
                    return cssFactory.CreateCssCFCirculawHollow(shapeThinWalledCircularHollow.Diameter, shapeThinWalledCircularHollow.Thickness, material);
                case ShapeThinWalled2Co shapeThinWalled2Co:
                    return cssFactory.CreateCssCF2Co(shapeThinWalled2Co.Width, shapeThinWalled2Co.Height, shapeThinWalled2Co.Thickness, shapeThinWalled2Co.Radius, shapeThinWalled2Co.Lip, shapeThinWalled2Co.Distance, material);
                case ShapeThinWalled2Cpo shapeThinWalled2Cpo:
                    return cssFactory.CreateCssCF2Cpo(shapeThinWalled2Cpo.Width, shapeThinWalled2Cpo.Height, shapeThinWalled2Cpo.Thickness, shapeThinWalled2Cpo.Radius, shapeThinWalled2Cpo.Lip, shapeThinWalled2Cpo.Lip2, shapeThinWalled2Cpo.Lip2angle, shapeThinWalled2Cpo.Distance, material);
                case ShapeThinWalledGeneral shapeThinWalledGeneral:
                    return GetShapeThinWalledGeneral(shapeThinWalledGeneral, cssFactory, material);
                case ShapeTimberRectangle shapeTimberRectangle:
                    return cssFactory.CreateTimberRectangle(shapeTimberRectangle.Width, shapeTimberRectangle.Height, material);
                case ShapeSteelPairI shapeSteelPairI:
                    return CreatePairI(shapeSteelPairI, cssInfo, material, cssFactory);
                case ShapeSteelPairUc shapeSteelPairUc:
                    return CreatePairUc(shapeSteelPairUc, cssInfo, material, cssFactory);
                case ShapeSteelPairUo shapeSteelPairUo:
                    return CreatePairUo(shapeSteelPairUo, cssInfo, material, cssFactory);
                case ShapeSteelPairLt shapeSteelPairLt:
                    return CreatePairLt(shapeSteelPairLt, cssInfo, material, cssFactory);
                case ShapeSteelPairLu shapeSteelPairLu:
                    return CreatePairLu(shapeSteelPairLu, cssInfo, material, cssFactory);
                case ShapeSteelWeldedI shapeSteelWeldedI:
                    return cssFactory.CreateWeldedI(
                        material,
                        shapeSteelWeldedI.FlangeWidth,
                        shapeSteelWeldedI.FlangeThickness,
                        shapeSteelWeldedI.WebHeight,
                        shapeSteelWeldedI.WebPlateThickness,
                        GetWeld(shapeSteelWeldedI.TopFlange, materials[1]),
                        GetWeld(shapeSteelWeldedI.BottomFlange, materials[2]));
                case ShapeSteelWeldedIAsym shapeSteelWeldedIAsym:
                    return cssFactory.CreateWeldedIAsym(
                        material,
                        shapeSteelWeldedIAsym.TopFlangeWidth,
                        shapeSteelWeldedIAsym.TopFlangeThickness,
                        shapeSteelWeldedIAsym.BottomFlangeWidth,
                        shapeSteelWeldedIAsym.BottomFlangeThickness,
                        shapeSteelWeldedIAsym.WebHeight,
                        shapeSteelWeldedIAsym.WebPlateThickness,
                        GetWeld(shapeSteelWeldedIAsym.TopFlange, materials[1]),
                        GetWeld(shapeSteelWeldedIAsym.BottomFlange, materials[2]));
                case ShapeSteelBoxFl shapeSteelBoxFl:
                    return CreateBoxFl(cssFactory, material, materials, shapeSteelBoxFl);
                case ShapeSteelBoxWeb shapeSteelBoxWeb:
                    return CreateBoxWeb(cssFactory, material, materials, shapeSteelBoxWeb);
                case ShapeSteelWeldedT shapeSteelWeldedT:
                    // The welded T reads materials[1] for its single flange weld, so at least two
                    // materials are needed.
                    return cssFactory.CreateWeldedT(
                        material,
                        shapeSteelWeldedT.FlangeWidth,
                        shapeSteelWeldedT.FlangeThickness,
                        shapeSteelWeldedT.WebHeight,
                        shapeSteelWeldedT.WebPlateThickness,
                        shapeSteelWeldedT.MirrorY,
                        GetWeld(shapeSteelWeldedT.Flange, materials[1]));
                case ShapeSteelBox2I shapeSteelBox2I:
                    // Double-section boxes are built only from the subshape's dimensions; no
                    // catalog lookup is tried for them here.
                    return cssFactory.CreateBox2I(
                        shapeSteelBox2I.Subshape.Width, 
                        shapeSteelBox2I.Subshape.Height, 
                        shapeSteelBox2I.Subshape.WebThickness,
                        shapeSteelBox2I.Subshape.FlangeThickness,
                        shapeSteelBox2I.Subshape.WebFlangeRadius,
                        shapeSteelBox2I.Subshape.FlangeTaper,
                        shapeSteelBox2I.Subshape.EdgeRadius,
                        material);
                case ShapeSteelBox2U shapeSteelBox2U:
                    // Unlike CreateBox2I, this call passes edge radius before flange taper; keep
                    // each call's argument order when editing.
                    return cssFactory.CreateBox2U(shapeSteelBox2U.Subshape.Width, shapeSteelBox2U.Subshape.Height, shapeSteelBox2U.Subshape.WebThickness, shapeSteelBox2U.Subshape.FlangeThickness, shapeSteelBox2U.Subshape.WebFlangeRadius, shapeSteelBox2U.Subshape.EdgeRadius, shapeSteelBox2U.Subshape.FlangeTaper, material);
                case ShapeSteelBox2L shapeSteelBox2L:
                    return cssFactory.CreateBox2L(material, shapeSteelBox2L.Subshape.Width, shapeSteelBox2L.Subshape.Height, shapeSteelBox2L.Subshape.Thickness, shapeSteelBox2L.Subshape.InnerRadius, shapeSteelBox2L.Subshape.EdgeRadius);
                case ShapeSteelBox4L shapeSteelBox4L:
                    return cssFactory.CreateBox4L(material, shapeSteelBox4L.Subshape.Width, shapeSteelBox4L.Subshape.Height, shapeSteelBox4L.Subshape.Thickness, shapeSteelBox4L.Subshape.InnerRadius,
                            shapeSteelBox4L.Subshape.EdgeRadius);
                case ShapeSteelBoxDelta shapeSteelBoxDelta:
                    return CreateBoxDelta(cssFactory, material, materials, shapeSteelBoxDelta);
                case ShapeSteelBoxTriangle shapeSteelBoxTriangle:
                    return CreateBoxTriangle(cssFactory, material, materials, shapeSteelBoxTriangle);
                // General sections need the whole info, not just the shape. GetGeneralCss reads
                // the gcss data from a CssInfoGeneral and uses the full materials list.
                case ShapeSteelGcss:
                    return GetGeneralCss(cssInfo, materials, getMprlElement);
                // A single general component is built from its region alone, with the primary
                // material.
                case ShapeGeneralCrossSectionComponent c:
                    return GetGeneralComponentCss(c, material, cssFactory, getMprlElement);

                // Concrete shapes map directly to factory calls. The rectangle and round cases
                // reuse the same factory methods as the steel rectangle and round bar.
                case ShapeConcreteRectangle shape:
                    return cssFactory.CreateRectangle(shape.Width, shape.Height, material);
                case ShapeConcreteO shape:
                    return cssFactory.CreateShapeO(shape.Diameter, material);
                case ShapeConcreteS shape:
                    return cssFactory.CreateShapeS(shape.H, shape.Bt, shape.Bb, shape.Bw, shape.Tt, shape.Tb, material);
                case ShapeConcreteZ shape:
                    return cssFactory.CreateShapeZ(shape.H, shape.Bt, shape.Bb, shape.Bw, shape.Tt, shape.Tb, material);
                case ShapeConcreteI shape:
                    return cssFactory.CreateShapeI(shape.H, shape.Bh, shape.Bs, shape.Ts, shape.Th, shape.Tw, material);
                case ShapeConcreteIHaunched shape:
                    // Arguments follow the factory method's order, not the shape's property order;
                    // here both flange widths come first.
                    return cssFactory.CreateShapeIBase(shape.Btf, shape.Bbf, shape.H, shape.Htf, shape.Hbf, shape.Bw, shape.Htfh, shape.Hbfh, material);
                case ShapeConcreteT shape:
                    return cssFactory.CreateShapeT(shape.Width, shape.Height, shape.Sh, shape.Th, material);
                case ShapeConcreteTInverted shape:
                    return cssFactory.CreateShapeTrev(shape.Width, shape.Height, shape.Sh, shape.Th, material);
                case ShapeConcreteL shape:
                    return cssFactory.CreateShapeL(shape.H, shape.B, shape.Th, shape.Sh, material);
                case ShapeConcreteLInverted shape:
                    return cssFactory.CreateShapeLref(shape.H, shape.B, shape.Th, shape.Sh, material);
                case ShapeConcreteU shape:
                    return cssFactory.CreateShapeU(shape.B, shape.H, shape.Tb, shape.Tl, shape.Tr, material);
                case ShapeConcreteOHollow shape:
                    return cssFactory.CreateShapeOHollow(shape.D, shape.T, material);
                case ShapeConcreteTrev1 shape:
                    return cssFactory.CreateShapeTrev1(shape.B, shape.H, shape.Hf, shape.Bw, shape.Hfh1, material);
                case ShapeConcreteTrev2 shape:
                    return cssFactory.CreateShapeTrev2(shape.B, shape.H, shape.Hf, shape.Bw, shape.Bwh1, material);
                case ShapeConcreteRevU shape:
                    return cssFactory.CreateBeamShapeRevU(shape.H, shape.B, shape.Tl, shape.Tr, shape.Tb, material);
                case ShapeConcreteTT shape:
                    return cssFactory.CreateShapeTT(shape.B, shape.H, shape.Hf, shape.Bw, shape.S, material);
                case ShapeConcreteTT1 shape:
                    return cssFactory.CreateShapeTT1(shape.B, shape.H, shape.Hf, shape.Bw, shape.Hfh1, shape.Bwh2, shape.S, material);
                case ShapeConcreteT1 shape:
                    return cssFactory.CreateShapeT1(shape.Width, shape.Height, shape.Sh, shape.Th, shape.Hfh1, material);
                case ShapeConcreteT2 shape:
                    return cssFactory.CreateShapeT2(shape.Width, shape.Height, shape.Sh, shape.Th, shape.Bwh1, material);
                case ShapeConcreteTChamfer1 shape:
                    return cssFactory.CreateShapeTChamfer1(shape.B, shape.H, shape.Hf, shape.Bw, shape.Hfh2, shape.Bwh1, material);
                case ShapeConcreteTChamfer2 shape:
                    return cssFactory.CreateShapeTChamfer2(shape.B, shape.H, shape.Hf, shape.Bw, shape.Hfh2, shape.Bwh1, shape.Bwh2, material);
                case ShapeConcreteTrapezoid shape:
                    return cssFactory.CreateShapeTrapezoid1(shape.Height, shape.WidthTop, shape.WidthBottom, material);
                case ShapeConcreteIHaunchChamfer shape:
                    return cssFactory.CreateBeamShapeIHaunchChamfer(shape.Bbf, shape.Hbf, shape.Hbfh, shape.Bw, shape.H, shape.Htfh, shape.Htf, shape.Btf, shape.Bwh, material);
                case ShapeConcreteIHaunchChamferAsym shape:
                    return cssFactory.CreateBeamShapeIHaunchChamferAssym(shape.Bbf, shape.Hbf, shape.Hbfh, shape.Bw, shape.Bwh, shape.H, shape.Htfh, shape.Htf, shape.Btfl, shape.Btfr, material);
                case ShapeConcreteBox shape:
                    return cssFactory.CreateBeamShapeBox(shape.Bw, shape.Bw2, shape.Bw3, shape.H2, shape.C, shape.C2, shape.Htf, shape.Hf, shape.Hf2, shape.O, material);
                case ShapeConcreteBox1 shape:
                    return cssFactory.CreateBeamShapeBox1(shape.Bw, shape.Bw2, shape.Bw3, shape.H2, shape.C, shape.C2, shape.Htf, shape.Htf2, shape.Hf, shape.Hf2, shape.O, material);
                case ShapeConcreteRectOnTrapezoidSheetNeg shape:
                    return cssFactory.CreateRectOnTrapezoidSheetNeg(shape.Width, shape.Height, shape.SheetHeight, shape.SheetWidthA, shape.SheetWidthB, shape.SheetWidthBTot, material);
                case ShapeConcreteRectOnTrapezoidSheet shape:
                    return cssFactory.CreateRectOnTrapezoidSheet(shape.Width, shape.Height, shape.SheetHeight, shape.SheetWidthA, shape.SheetWidthB, shape.SheetWidthBTot, material);
                case ShapeConcreteOval shape:
                    return cssFactory.CreateShapeOval(shape.Width, shape.Height, material);


                default:
                    throw new NotImplementedException(cssInfo.Shape.GetType().Name + " type was not implemented in ConvertToSM method");
            }
        }
    }

    /// <summary>
    /// Sets fabrication in place and returns the same instance, so it can sit inside the
    /// conditional expression in ToSM.
    /// </summary>
    private static ICrossSection SetFabrication(ICrossSection crossSection, FabricationType fabricationType)
    {
        crossSection.Fabrication = fabricationType;
        return crossSection;
    }

    /// <summary>
    /// The outer radius is derived as inner radius plus thickness: inner 5 and thickness 4 give 9.
    /// Height is passed before Width. The thin-walled variant passes 0 where the hot-rolled one
    /// passes WebBucklingDepth. Each variant sets its own fabrication, and any other shape throws.
    /// </summary>
    private static ICrossSection CreateRHS(CssFactory cssFactory, IMaterial material, ICssShape shape)
    {
        if (shape is ShapeThinWalledRectangularHollow shapeRHS)
        {
            ICrossSection crossSection = cssFactory.CreateCssSteelRectangularHollow(shapeRHS.Height, shapeRHS.Width,
                shapeRHS.Thickness, shapeRHS.InnerRadius, shapeRHS.InnerRadius + shapeRHS.Thickness, 0, material);

            crossSection.Fabrication = FabricationType.Bended;

            return crossSection;
        }
        else if (shape is ShapeSteelRectangularHollow shapeSRHS)
        {
            ICrossSection crossSection = cssFactory.CreateCssSteelRectangularHollow(shapeSRHS.Height, shapeSRHS.Width,
                shapeSRHS.Thickness, shapeSRHS.InnerRadius, shapeSRHS.InnerRadius + shapeSRHS.Thickness, shapeSRHS.WebBucklingDepth, material);

            crossSection.Fabrication = FabricationType.Hot;

            return crossSection;
        }

        throw new NotImplementedException($"Shape {shape.GetType()} is not supported for RHS creation");
    }

    /// <summary>
    /// All pair helpers share one pattern. With a catalog component (see TryGetComponentMprl), the
    /// pair is built from element name, distance and table id; otherwise it is built from the
    /// subshape dimensions and distance. Material comes first in both calls.
    /// </summary>
    private static ICrossSection CreatePairI(ShapeSteelPairI shapeSteelPairI, CssInfo info, IMaterial material, CssFactory cssFactory)
    {
        if (TryGetComponentMprl(info, out string elementName, out Guid tableId))
        {
            return cssFactory.Create2ISection(material, elementName, shapeSteelPairI.Distance, tableId);
        }

        return cssFactory.Create2ISection(
            material,
            shapeSteelPairI.Subshape.Width,
            shapeSteelPairI.Subshape.Height,
            shapeSteelPairI.Subshape.WebThickness,
            shapeSteelPairI.Subshape.FlangeThickness,
            shapeSteelPairI.Subshape.FlangeTaper,
            shapeSteelPairI.Subshape.WebFlangeRadius,
            shapeSteelPairI.Subshape.EdgeRadius,
            shapeSteelPairI.Distance);
    }

    private static ICrossSection CreatePairUc(ShapeSteelPairUc shapeSteelPairUc, CssInfo info, IMaterial material, CssFactory cssFactory)
    {
        if (TryGetComponentMprl(info, out string elementName, out Guid tableId))
        {
            return cssFactory.Create2UcSection(material, elementName, shapeSteelPairUc.Distance, tableId);
        }

        return cssFactory.Create2UcSection(
            material,
            shapeSteelPairUc.Subshape.Width,
            shapeSteelPairUc.Subshape.Height,
            shapeSteelPairUc.Subshape.WebThickness,
            shapeSteelPairUc.Subshape.FlangeThickness,
            shapeSteelPairUc.Subshape.WebFlangeRadius,
            shapeSteelPairUc.Subshape.EdgeRadius,
            shapeSteelPairUc.Subshape.FlangeTaper,
            shapeSteelPairUc.Distance);
    }

    private static ICrossSection CreatePairUo(ShapeSteelPairUo shapeSteelPairUo, CssInfo info, IMaterial material, CssFactory cssFactory)
    {
        if (TryGetComponentMprl(info, out string elementName, out Guid tableId))
        {
            return cssFactory.Create2UoSection(material, elementName, shapeSteelPairUo.Distance, tableId);
        }

        return cssFactory.Create2UoSection(
            material,
            shapeSteelPairUo.Subshape.Width,
            shapeSteelPairUo.Subshape.Height,
            shapeSteelPairUo.Subshape.WebThickness,
            shapeSteelPairUo.Subshape.FlangeThickness,
            shapeSteelPairUo.Subshape.WebFlangeRadius,
            shapeSteelPairUo.Subshape.EdgeRadius,
            shapeSteelPairUo.Subshape.FlangeTaper,
            shapeSteelPairUo.Distance);
    }

    /// <summary>
    /// Angle pairs pass ShortLegUp and MirrorY on both the catalog and the dimension path.
    /// </summary>
    private static ICrossSection CreatePairLt(ShapeSteelPairLt shapeSteelPairLt, CssInfo info, IMaterial material, CssFactory cssFactory)
    {
        if (TryGetComponentMprl(info, out string elementName, out Guid tableId))
        {
            return cssFactory.Create2LtSection(material, elementName, shapeSteelPairLt.Distance, shapeSteelPairLt.ShortLegUp, shapeSteelPairLt.MirrorY, tableId);
        }

        return cssFactory.Create2LtSection(
            material,
            shapeSteelPairLt.Subshape.Width,
            shapeSteelPairLt.Subshape.Height,
            shapeSteelPairLt.Subshape.Thickness,
            shapeSteelPairLt.Subshape.InnerRadius,
            shapeSteelPairLt.Subshape.EdgeRadius,
            shapeSteelPairLt.Distance,
            shapeSteelPairLt.ShortLegUp,
            shapeSteelPairLt.MirrorY);
    }
    
    private static ICrossSection CreatePairLu(ShapeSteelPairLu shapeSteelPairLu, CssInfo info, IMaterial material, CssFactory cssFactory)
    {
        if (TryGetComponentMprl(info, out string elementName, out Guid tableId))
        {
            return cssFactory.Create2LuSection(material, elementName, shapeSteelPairLu.Distance, shapeSteelPairLu.ShortLegUp, shapeSteelPairLu.MirrorY, tableId);
        }

        return cssFactory.Create2LuSection(
            material,
            shapeSteelPairLu.Subshape.Width,
            shapeSteelPairLu.Subshape.Height,
            shapeSteelPairLu.Subshape.Thickness,
            shapeSteelPairLu.Subshape.InnerRadius,
            shapeSteelPairLu.Subshape.EdgeRadius,
            shapeSteelPairLu.Distance,
            shapeSteelPairLu.ShortLegUp,
            shapeSteelPairLu.MirrorY);
    }

    /// <summary>
    /// The catalog call ignores the table id and passes the cut height from the TI shape. The
    /// fallback passes the subshape's full height followed by the cut height.
    /// </summary>
    private static ICrossSection CreateTICut(ShapeSteelTICut t, CssInfo info, IMaterial material, CssFactory cssFactory)
    {
        if (TryGetComponentMprl(info, out string elementName, out _))
        {
            return cssFactory.CreateTISection(material, elementName, t.Height, t.MirrorY);
        }

        return cssFactory.CreateTISection(
            material,
            t.Subshape.Width,
            t.Subshape.Height,
            t.Height,
            t.Subshape.WebThickness,
            t.Subshape.FlangeThickness,
            t.Subshape.FlangeTaper,
            t.Subshape.WebFlangeRadius,
            t.Subshape.EdgeRadius,
            t.MirrorY);
    }


    /// <summary>
    /// Builds the box, then adds four welds, each joining two components by index into
    /// Components.Items, so this code relies on the factory's component order. Top-left joins 0 and
    /// 2, bottom-left 1 and 2, top-right 0 and 3, and bottom-right 1 and 3. Materials 1 to 4 belong
    /// to the top-left, top-right, bottom-left and bottom-right welds, so five materials are
    /// required.
    /// </summary>
    private static ICrossSection CreateBoxFl(CssFactory cssFactory, IMaterial material, IReadOnlyList<IMaterial> materials, ShapeSteelBoxFl shapeSteelBoxFl)
    {
        ICrossSection boxFl = cssFactory.CreateBoxFl(material, 
            shapeSteelBoxFl.TopFlangeWidth, 
            shapeSteelBoxFl.TopFlangeThickness, 
            shapeSteelBoxFl.BottomFlangeWidth,
            shapeSteelBoxFl.BottomFlangeThickness, 
            shapeSteelBoxFl.Height, 
            shapeSteelBoxFl.WebThickness, 
            shapeSteelBoxFl.WebDistance);

        // Size, type and material are copied from the CssWeld into a ComponentWeld; a material
        // with Id -1 arrives here as null through GetWeld.
        CssWeld topleftWeld = GetWeld(shapeSteelBoxFl.TopLeft, materials[1]);
        
        boxFl.Welds.Add(new ComponentWeld
        {
            Size = topleftWeld.Size,
            WeldType = topleftWeld.WeldType,
            Material = topleftWeld.Material,
            ConnectedParts = [boxFl.Components.Items[0], boxFl.Components.Items[2]]
        });

        CssWeld bottomLeftWeld = GetWeld(shapeSteelBoxFl.BottomLeft, materials[3]);
        
        boxFl.Welds.Add(new ComponentWeld
        {
            Size = bottomLeftWeld.Size,
            WeldType = bottomLeftWeld.WeldType,
            Material = bottomLeftWeld.Material,
            ConnectedParts = [boxFl.Components.Items[1], boxFl.Components.Items[2]]
        });

        CssWeld topRightWeld = GetWeld(shapeSteelBoxFl.TopRight, materials[2]);
        
        boxFl.Welds.Add(new ComponentWeld
        {
            Size = topRightWeld.Size,
            WeldType = topRightWeld.WeldType,
            Material = topRightWeld.Material,
            ConnectedParts = [boxFl.Components.Items[0], boxFl.Components.Items[3]]
        });

        CssWeld bottomRightWeld = GetWeld(shapeSteelBoxFl.BottomRight, materials[4]);
        
        boxFl.Welds.Add(new ComponentWeld
        {
            Size = bottomRightWeld.Size,
            WeldType = bottomRightWeld.WeldType,
            Material = bottomRightWeld.Material,
            ConnectedParts = [boxFl.Components.Items[1], boxFl.Components.Items[3]]
        });

        return boxFl;
    }

    /// <summary>
    /// Same four-weld pattern and material indexes as CreateBoxFl, but the bottom welds list their
    /// components in the other order: bottom-left joins 2 with 1 and bottom-right 3 with 1.
    /// </summary>
    private static ICrossSection CreateBoxWeb(CssFactory cssFactory, IMaterial material, IReadOnlyList<IMaterial> materials, ShapeSteelBoxWeb shapeSteelBoxWeb)
    {
        ICrossSection boxWeb = cssFactory.CreateBoxWeb(material, 
            shapeSteelBoxWeb.TopFlangeWidth, 
            shapeSteelBoxWeb.TopFlangeThickness, 
            shapeSteelBoxWeb.BottomFlangeWidth,
            shapeSteelBoxWeb.BottomFlangeThickness, 
            shapeSteelBoxWeb.FlangeDistance + shapeSteelBoxWeb.BottomFlangeThickness, 
            shapeSteelBoxWeb.WebThickness, 
            shapeSteelBoxWeb.FlangeDistance,
            shapeSteelBoxWeb.MirrorY);

        CssWeld topLeftWeld = GetWeld(shapeSteelBoxWeb.TopLeft, materials[1]);

        boxWeb.Welds.Add(new ComponentWeld
        {
            Size = topLeftWeld.Size,
            WeldType = topLeftWeld.WeldType,
            Material = topLeftWeld.Material,
            ConnectedParts = [boxWeb.Components.Items[0], boxWeb.Components.Items[2]]
        });

        CssWeld bottomLeftWeld = GetWeld(shapeSteelBoxWeb.BottomLeft, materials[3]);

        boxWeb.Welds.Add(new ComponentWeld
        {
            Size = bottomLeftWeld.Size,
            WeldType = bottomLeftWeld.WeldType,
            Material = bottomLeftWeld.Material,
            ConnectedParts = [boxWeb.Components.Items[2], boxWeb.Components.Items[1]]
        });

        CssWeld topRightWeld = GetWeld(shapeSteelBoxWeb.TopRight, materials[2]);

        boxWeb.Welds.Add(new ComponentWeld
        {
            Size = topRightWeld.Size,
            WeldType = topRightWeld.WeldType,
            Material = topRightWeld.Material,
            ConnectedParts = [boxWeb.Components.Items[0], boxWeb.Components.Items[3]]
        });

        CssWeld bottomRightWeld = GetWeld(shapeSteelBoxWeb.BottomRight, materials[4]);

        boxWeb.Welds.Add(new ComponentWeld
        {
            Size = bottomRightWeld.Size,
            WeldType = bottomRightWeld.WeldType,
            Material = bottomRightWeld.Material,
            ConnectedParts = [boxWeb.Components.Items[3], boxWeb.Components.Items[1]]
        });

        return boxWeb;
    }

    /// <summary>
    /// Three welds: top-left joins components 0 and 1, top-right 0 and 2, and bottom 1 and 2. They
    /// use materials 1, 2 and 3, so four materials are required.
    /// </summary>
    private static ICrossSection CreateBoxTriangle(CssFactory cssFactory, IMaterial material, IReadOnlyList<IMaterial> materials, ShapeSteelBoxTriangle shapeSteelBoxTriangle)
    {
        ICrossSection boxTriangle = cssFactory.CreateBoxTriangle(material, 
            shapeSteelBoxTriangle.Height,
            shapeSteelBoxTriangle.Width,
            shapeSteelBoxTriangle.FlangeThickness,
            shapeSteelBoxTriangle.WebThickness,
            shapeSteelBoxTriangle.WebDistance,
            shapeSteelBoxTriangle.MirrorY);

        CssWeld topLeftWeld = GetWeld(shapeSteelBoxTriangle.TopLeft, materials[1]);

        boxTriangle.Welds.Add(new ComponentWeld
        {
            Size = topLeftWeld.Size,
            WeldType = topLeftWeld.WeldType,
            Material = topLeftWeld.Material,
            ConnectedParts = [boxTriangle.Components.Items[0], boxTriangle.Components.Items[1]]
        });

        CssWeld topRightWeld = GetWeld(shapeSteelBoxTriangle.TopRight, materials[2]);

        boxTriangle.Welds.Add(new ComponentWeld
        {
            Size = topRightWeld.Size,
            WeldType = topRightWeld.WeldType,
            Material = topRightWeld.Material,
            ConnectedParts = [boxTriangle.Components.Items[0], boxTriangle.Components.Items[2]]
        });

        CssWeld bottomWeld = GetWeld(shapeSteelBoxTriangle.Bottom, materials[3]);

        boxTriangle.Welds.Add(new ComponentWeld
        {
            Size = bottomWeld.Size,
            WeldType = bottomWeld.WeldType,
            Material = bottomWeld.Material,
            ConnectedParts = [boxTriangle.Components.Items[1], boxTriangle.Components.Items[2]]
        });

        return boxTriangle;
    }

    /// <summary>
    /// Four welds with materials 1 to 4 as in the other boxes. Top-left joins 2 with 0, bottom-left
    /// 1 with 2, top-right 3 with 0, and bottom-right 1 with 3. The alignment is converted before
    /// the factory call, so an unknown value throws before anything is built.
    /// </summary>
    private static ICrossSection CreateBoxDelta(CssFactory cssFactory, IMaterial material, IReadOnlyList<IMaterial> materials, ShapeSteelBoxDelta shapeSteelBoxDelta)
    {
        ICrossSection boxDelta = cssFactory.CreateBoxDelta(material,
            shapeSteelBoxDelta.TopFlangeWidth,
            shapeSteelBoxDelta.TopFlangeThickness,
            shapeSteelBoxDelta.BottomFlangeWidth,
            shapeSteelBoxDelta.BottomFlangeThickness,
            shapeSteelBoxDelta.WebHeight,
            shapeSteelBoxDelta.WebPlateThickness, 
            shapeSteelBoxDelta.WebDistance, 
            shapeSteelBoxDelta.Overlap,
            shapeSteelBoxDelta.Alignment.ToCssAlignment(),
            shapeSteelBoxDelta.MirrorY);

        CssWeld topLeftWeld = GetWeld(shapeSteelBoxDelta.TopLeft, materials[1]);

        boxDelta.Welds.Add(new ComponentWeld
        {
            Size = topLeftWeld.Size,
            WeldType = topLeftWeld.WeldType,
            Material = topLeftWeld.Material,
            ConnectedParts = [boxDelta.Components.Items[2], boxDelta.Components.Items[0]]
        });

        CssWeld bottomLeftWeld = GetWeld(shapeSteelBoxDelta.BottomLeft, materials[3]);

        boxDelta.Welds.Add(new ComponentWeld
        {
            Size = bottomLeftWeld.Size,
            WeldType = bottomLeftWeld.WeldType,
            Material = bottomLeftWeld.Material,
            ConnectedParts = [boxDelta.Components.Items[1], boxDelta.Components.Items[2]]
        });

        CssWeld topRightWeld = GetWeld(shapeSteelBoxDelta.TopRight, materials[2]);

        boxDelta.Welds.Add(new ComponentWeld
        {
            Size = topRightWeld.Size,
            WeldType = topRightWeld.WeldType,
            Material = topRightWeld.Material,
            ConnectedParts = [boxDelta.Components.Items[3], boxDelta.Components.Items[0]]
        });

        CssWeld bottomRightWeld = GetWeld(shapeSteelBoxDelta.BottomRight, materials[4]);

        boxDelta.Welds.Add(new ComponentWeld
        {
            Size = bottomRightWeld.Size,
            WeldType = bottomRightWeld.WeldType,
            Material = bottomRightWeld.Material,
            ConnectedParts = [boxDelta.Components.Items[1], boxDelta.Components.Items[3]]
        });

        return boxDelta;
    }

    /// <summary>
    /// The centerline is first converted to the geometry library's polyline, then through
    /// Geometry2DConvertor, before the general thin-walled section is created with the shape's
    /// thickness and radius.
    /// </summary>
    private static ICrossSection GetShapeThinWalledGeneral(ShapeThinWalledGeneral shapeThinWalledGeneral, CssFactory cssFactory, IMaterial material)
    {
        return cssFactory.CreateCssCFGeneral(SyneLin.GeometricItems.Geometry2DConvertor.Convert(ConvertPolyline(shapeThinWalledGeneral.Centerline)), shapeThinWalledGeneral.Thickness, shapeThinWalledGeneral.Radius, material);
    }

    /// <summary>
    /// Create Cross-section from gcss css
    /// </summary>
    /// <exception cref="ArgumentException"></exception>
    private static ICrossSection GetGeneralCss(CssInfo model, IReadOnlyList<IMaterial> materials, IGetMprlElement getMprlElement)
    {
        // Only CssInfoGeneral carries the gcss data; any other info type throws ArgumentException
        // here, even when the shape is a ShapeSteelGcss.
        if (model is not CssInfoGeneral general)
        {
            throw new ArgumentException("SMConvert.ToSM: Expecting CssInfoGeneral model");
        }

        // Components are converted first, each recursively through ToSM, with its own material
        // taken by position from materials.
        GcssComponentsAttribute data = ConvertGcssAttribute(general.GcssShape.Data, materials, getMprlElement);
        Characteristics charac = ConvertGcssCharacteristics(general.GcssShape.Data.Characteristics);

        var crsec = CrossSectionBuilder.BuildCrossSection(data.Components, out CrossSectionAddData addData, true);
        // The type is set after building, so it replaces whatever type the builder assigned.
        crsec.CrossSectionType = CrossSectionType.eGeneralCss;
        crsec.CssCharact = charac;

        // The stored characteristics drive an origin shift. When the area exceeds 1e-6 in
        // magnitude and either centroid coordinate does too, the section moves by the negated
        // centroid: Cgx 50 and Cgy 0 shift it by (-50, 0). An area at or below the threshold skips
        // the shift even with a nonzero centroid.
        if (Math.Abs(charac.A) > 1e-6)
        {
            if (Math.Abs(charac.Cgx) > 1e-6 || Math.Abs(charac.Cgy) > 1e-6)
            {
                crsec.ShiftOrigin(-charac.Cgx, -charac.Cgy);
            }
        }

        ((ElementWithAttributes)crsec).AddAttribute(data);

        return crsec;
    }


    /// <summary>
    /// Wraps the component's region in a single CssComponent with the primary material and lets the
    /// factory build the section from that one-item list.
    /// </summary>
    private static ICrossSection GetGeneralComponentCss(ShapeGeneralCrossSectionComponent comp, IMaterial material, CssFactory cssFactory, IGetMprlElement getMprlElement)
    {
        return cssFactory.CreateCrossSectionFromCssComponents(new List<ICssComponent>
        {
            new CssComponent(comp.region, material)
        });
    }

    /// <summary>
    /// Components are paired with materials by enumeration position: the i-th value of
    /// data.Components gets materials[i], so the list needs one material per component in the same
    /// order. ToDictionary keys by component Id and throws if two components share one. Stress
    /// points become fibres in their enumeration order.
    /// </summary>
    private static GcssComponentsAttribute ConvertGcssAttribute(GeneralCrossSectionShapeData data, IReadOnlyList<IMaterial> materials, IGetMprlElement getMprlElement)
    {
        return new GcssComponentsAttribute
        {
            Components = data.Components.Values
                .Select((x, i) => ConvertGcssComponent(x, materials[i], getMprlElement))
                .ToDictionary(x => x.Id, x => x),

            Fibres = data.StressPoints.Values.Select(ConvertGcssFibre).ToList()
        };
    }

    /// <summary>
    /// Each component's shape is converted by calling ToSM again with a one-material list and the
    /// component name as the section name, so name-based MPRL naming also applies to nested
    /// components. The offsets become PosY and PosZ, and the two rotations become Rx1 and Rx2.
    /// </summary>
    private static ICssComponentDataItem ConvertGcssComponent(GeneralCrossSectionShapeData.Component data, IMaterial material, IGetMprlElement getMprlElement)
    {
        return new CssComponentDataItem
        {
            Id = data.Id,
            Name = data.Name,
            ComponentAsCss = ToSM(new CssInfo(data.Shape, [], null, null), [material], data.Name, getMprlElement),
            InsertPointID = data.InsertPointID,
            PosY = data.OffsetY,
            PosZ = data.OffsetZ,
            Rx1 = data.Rotation,
            Rx2 = data.InsertionPointRotation,
            MirrorY = data.MirrorY,
            MirrorZ = data.MirrorZ,
            MeshSize = data.MeshSize,
            ZeroPointID = data.ZeroPointID,
            PrevComponentID = data.PrevComponentID,
            NextComponentID = data.NextComponentID,
            RelatedCssComponentID = data.RelatedComponentID,
            CustomMeshSize = data.CustomMeshSize,
        };
    }

    /// <summary>
    /// Copies a stress point. PointType is parsed from its string by enum member name with
    /// Enum.Parse, which is case-sensitive and throws ArgumentException for text naming no member.
    /// </summary>
    private static IGcssFibre ConvertGcssFibre(GeneralCrossSectionShapeData.StressPoint stressPoint)
    {
        return new SyneLin.GcssModeler.StressPointDataItem
        {
            Id = stressPoint.Id,
            AssociatedCssComponentId = stressPoint.CssPartId,
            AssociatedCssComponentInsertPoint = stressPoint.CssPartInsertPoint,
            PosY = stressPoint.OffsetY,
            PosZ = stressPoint.OffsetZ,
            PointType = Enum.Parse<StressPointType>(stressPoint.PointType),
            SectionAngle = stressPoint.SectionAngle,
            UserDefined = stressPoint.UserDefined,
            Index = stressPoint.Index
        };
    }

    /// <summary>
    /// Field-by-field copy of the stored characteristics; GetGeneralCss uses the area and centroid
    /// from this copy for the origin shift.
    /// </summary>
    private static Characteristics ConvertGcssCharacteristics(GeneralCrossSectionShapeData.GcssCharacteristics chars)
    {
        var charac = new Characteristics
        {
            A = chars.A,
            Av1 = chars.Av1,
            Av2 = chars.Av2,
            Sx = chars.Sx,
            Sy = chars.Sy,
            Ix = chars.Ix,
            Iy = chars.Iy,
            It = chars.It,
            Ixy = chars.Ixy,
            Cgx = chars.Cgx,
            Cgy = chars.Cgy,
            PaintingSurface = chars.PaintingSurface,
            Wpl1 = chars.Wpl1,
            Wpl2 = chars.Wpl2
        };
        return charac;

    }


    /// <summary>
    /// An empty segment list returns an empty polyline without even a start point. Otherwise the
    /// result begins with the start point, then gets one segment per source segment carrying only
    /// its end point. Lines become line segments, and circular arcs carry radius, large-arc flag
    /// and sweep flag. Any other segment type throws NotImplementedException.
    /// </summary>
    public static SyneLin.GeometricItems.Polyline ConvertPolyline(Polyline polyline)
    {
        if (polyline.Segments.Any())
        {
            var result = new SyneLin.GeometricItems.Polyline();
            result.Segments.Add(SyneLin.GeometricItems.Segment.StartPoint(polyline.StartPoint.X, polyline.StartPoint.Y));

            foreach (Segment segment in polyline.Segments)
            {
                if (segment is LineSegment line)
                {
                    result.Segments.Add(SyneLin.GeometricItems.Segment.LineSegment(line.EndPoint.X, line.EndPoint.Y));
                }
                else if (segment is CircularArcSegment arc)
                {
                    result.Segments.Add(SyneLin.GeometricItems.Segment.ArcSegment(arc.Radius, arc.LargeArcFlag, arc.SweepFlag, arc.EndPoint.X, arc.EndPoint.Y));
                }
                else
                {
                    throw new NotImplementedException($"Segment type {segment.GetType()} not implemented");
                }
            }

            return result;
        }

        return new SyneLin.GeometricItems.Polyline();
    }

    /// <summary>
    /// True only for a composed info whose component is a catalog reference with a non-empty
    /// element name; then name and table are set. Otherwise name is null and table is Guid.Empty.
    /// The attribute tells the compiler that name is non-null only on true.
    /// </summary>
    private static bool TryGetComponentMprl(CssInfo cssInfo, [NotNullWhen(true)] out string? name, out Guid table)
    {
        if (cssInfo is CssInfoComposed { Component: CssRef.Mprl mprl } && !string.IsNullOrEmpty(mprl.ElementName))
        {
            name = mprl.ElementName;
            table = mprl.TableId;
            return true;
        }

        name = null;
        table = Guid.Empty;
        return false;
    }

    private static FabricationType GetFabricationType(ICssShape cssShape)
    {
        return cssShape switch
        {
            ShapeSteelAngle or ShapeSteelChannel or ShapeSteelCircularHollow or ShapeSteelRectangularHollow
                or ShapeSteelI or ShapeSteelRectangle or ShapeSteelRound or ShapeSteelTICut => FabricationType.Hot,
            ShapeThinWalledOmega or ShapeThinWalledC or ShapeThinWalledCp or ShapeThinWalledL or ShapeThinWalledLgen
                or ShapeThinWalledZ or ShapeThinWalledRegPolygon or ShapeThinWalledSigma or ShapeThinWalledU
                or ShapeThinWalledZed or ShapeThinWalledRectangularHollow or ShapeThinWalledCircularHollow
                or ShapeThinWalled2Co or ShapeThinWalled2Cpo or ShapeThinWalledGeneral => FabricationType.Bended,
            ShapeSteelWeldedI or ShapeSteelWeldedIAsym or ShapeSteelWeldedT => FabricationType.Welded,
            _ => FabricationType.General
        };
    }
}
