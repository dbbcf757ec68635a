/*
 * Checks the tapered one-dimensional members of design members and returns the non-conformity
 * issues found. ValidateDesignMember runs each tapered member through a fixed sequence of stages:
 * the cross-section types of the member and of its spans, the span materials, each span's own
 * start and end sections, the sections at joins between neighbouring span elements, and finally
 * the span positions. When a stage finds issues, the method returns at once, so later stages and
 * any remaining members are not checked. Results from the later stages are reduced to one issue
 * per ElementXPath, and ValidateDesignMembers appends the results of each design member in turn.
 */
using CI;
using CI.Common.CheckMember;
using CI.Common.Services.NonConformity;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Services.NonConformity;
using CI.StructModel.Correctness;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Structure;
using PrideZa.Diagnostics;
using StructuralModelTools.Creator;
using System;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools.Services
{
    /// <summary>
    /// Service for detecting and processing validation issues with tapered members
    /// </summary>
    public class TaperedMemberValidationService : ITaperedMemberValidationService
    {
        private static readonly IIdeaLogger ideaLogger = IdeaLogger.CreateIdeaLogger(nameof(IStructuralModelCleanerService));

        /// <summary>
        /// Validates a given design member for issues specific to tapered members.
        /// </summary>
        /// <param name="designMember">The design member to validate.</param>
        /// <returns>
        /// An enumerable collection of non-conformity issues detected in the design member,
        /// or an empty collection if no issues are found.
        /// </returns>
        public IEnumerable<INonConformityIssue> ValidateDesignMember(IDesignMember designMember)
        {
            ideaLogger?.Info($"{nameof(ValidateDesignMember)}: '{designMember}'");
            // Used only in the interface stage, where it cuts the member into span elements.
            var spanElementCreator = new SpanElementCreator();
            var retIssues = new List<INonConformityIssue>();

            // Members that are not IMember1D are skipped without any check.
            foreach (var m1d in designMember.Members.OfType<IMember1D>())
            {
                if (m1d.IsMemberTapered())
                {
                    var taperedMember = m1d.MemberTapered();
                    // The null-conditional chain turns a missing tapered definition or span list
                    // into null, and null > 0 is false, so such members are skipped rather than
                    // throwing.
                    if (taperedMember?.TaperedSpans?.Count() > 0)
                    {
                        // The member's own cross-section is checked first; a failure here returns
                        // the list as it stands, without passing through DistinctIssues.
                        AddIfNotNull(retIssues, TaperedMemberValidationService.ValidateCrossSectionType(designMember, m1d.CrossSection));
                        if (retIssues.Count > 0)
                        {
                            return retIssues;
                        }

                        var spans = m1d.MemberTapered().TaperedSpans;

                        // Find "invalid" cross-sections
                        foreach (var span in spans)
                        {
                            // The != operator on these interface types compares references, so
                            // only spans whose two ends are different cross-section objects get
                            // the extra type check.
                            if (span.GetStartCs() != span.GetEndCs())
                            {
                                AddIfNotNull(retIssues, TaperedMemberValidationService.ValidateCrossSectionType(designMember, span.GetStartCs()));
                                AddIfNotNull(retIssues, TaperedMemberValidationService.ValidateCrossSectionType(designMember, span.GetEndCs()));
                            }

                        }
                        if (retIssues.Count > 0)
                        {
                            // Several spans can share an end section and so produce the same issue
                            // more than once; DistinctIssues collapses these by XPath.
                            return DistinctIssues(retIssues);
                        }

                        // Span indices are zero-based positions in the span list and are passed
                        // into the issue messages.
                        int spanIdx = 0;
                        foreach (var span in spans)
                        {
                            // The base material is the material of the first component of the
                            // member's cross-section, and every span is compared against it.
                            if (TaperedMemberValidationService.ValidateMaterial(designMember, m1d.CrossSection.Components.Items[0].Material, span, spanIdx) is INonConformityIssue nonMemberSupoortIssueMaterial)
                            {
                                retIssues.Add(nonMemberSupoortIssueMaterial);
                            }
                            ++spanIdx;
                        }
                        if (retIssues.Count > 0)
                        {
                            return DistinctIssues(retIssues);
                        }

                        int spanCssIdx = 0;
                        foreach (var span in spans)
                        {
                            if (TaperedMemberValidationService.ValidateSpanCrossSections(designMember, span, spanCssIdx) is INonConformityIssue nonMemberSupoortIssueWithCss)
                            {
                                retIssues.Add(nonMemberSupoortIssueWithCss);
                            }
                            ++spanCssIdx;
                        }
                        if (retIssues.Count > 0)
                        {
                            return DistinctIssues(retIssues);
                        }

                        // Elements are compared in neighbouring pairs, so the loop runs Count - 1
                        // times and does nothing for zero or one element.
                        var spanElements = spanElementCreator.GetElements(m1d, true);
                        for (int i = 0; i < spanElements.Count - 1; i++)
                        {
                            var spanElement = spanElements[i];
                            var nextSpanElement = spanElements[i + 1];
                            // Each element's owning span is located by position through SpanIndex,
                            // because the elements do not share span objects with the member.
                            AddIfNotNull(retIssues, TaperedMemberValidationService.ValidateSpanInterfaceCss(designMember, spanElement, SpanIndex(spans, spanElement), nextSpanElement, SpanIndex(spans, nextSpanElement)));
                        }
                        if (retIssues.Count > 0)
                        {
                            return DistinctIssues(retIssues);
                        }

                        int spanIdy = 0;
                        // Take(Count - 1) leaves out the last span, which has no successor; with a
                        // single span nothing is compared.
                        foreach (var span in spans.Take(spans.Count() - 1))
                        {
                            var nextSpan = spans[spanIdy + 1];
                            AddIfNotNull(retIssues, TaperedMemberValidationService.ValidateSpanInterfacePosition(designMember, span, spanIdy, nextSpan, spanIdy + 1));
                            ++spanIdy;
                        }
                    }
                }
            }
            // Reached only when no earlier stage returned, so the list holds position issues
            // alone, or nothing at all if no member was tapered.
            return DistinctIssues(retIssues);
        }

        /// <summary>
        /// Validates multiple design members for potential issues such as invalid member configurations.
        /// </summary>
        /// <param name="designMembers">
        /// An enumerable collection of design members to validate. Each member is checked for validity,
        /// including checks for proper spans, cross-sections, positions, and materials.
        /// </param>
        /// <returns>
        /// An enumerable collection of non-conformity issues found during validation.
        /// Each issue identifies specific problems with a design member such as invalid configurations
        /// or mismatched parameters.
        /// </returns>
        public IEnumerable<INonConformityIssue> ValidateDesignMembers(IEnumerable<IDesignMember> designMembers)
        {
            // A null input gives an empty result, and issues are not deduplicated across different
            // design members.
            var retIssues = new List<INonConformityIssue>();
            if (designMembers != null)
            {
                foreach (var member in designMembers)
                {
                    retIssues.AddRange(ValidateDesignMember(member));
                }
            }
            return retIssues;
        }
        #region private

        /// <summary>
        /// The index of the span that holds the span element. The elements are cut from new spans,
        /// so a span is found by its position along the member, not by reference.
        /// </summary>
        private static int SpanIndex(IEnumerable<ISpan> spans, ISpanElement element)
        {
            // Returns the first span whose extent, normalised to min..max so that either direction
            // works, contains the element's extent. For example, with spans 0–2 and 2–5, an
            // element running from 2 to 3 fails the end test on span 0 (3 > 2) and matches span 1,
            // so the result is 1.
            return spans.FirstIndexOf(s => element.Span.AbsoluteStart.IsGreaterOrEqual(Math.Min(s.AbsoluteStart, s.AbsoluteEnd))
                && element.Span.AbsoluteEnd.IsLesserOrEqual(Math.Max(s.AbsoluteStart, s.AbsoluteEnd), 1e-10));
        }

        private static void AddIfNotNull(IList<INonConformityIssue> issues, INonConformityIssue issue)
        {
            if (issues != null && issue != null)
            {
                issues.Add(issue);
            }
        }

        /// <summary>
        /// Removes duplicate issues by comparing them.
        /// This function ensures that only unique issues are returned.
        /// </summary>
        /// <param name="issues">The list of issues.</param>
        /// <returns>The list of distinct issues.</returns>
        private static IEnumerable<INonConformityIssue> DistinctIssues(IList<INonConformityIssue> issues)
        {
            // Issues that share an ElementXPath collapse to one, even when their messages differ.
            var mdRet = issues.Distinct((x, y) => x.ElementXPath == y.ElementXPath)
                   .ToArray();
            if (mdRet.Length > 0)
            {
                ideaLogger?.Info($"{nameof(DistinctIssues)}, issues count: {mdRet.Length}");
                // Each remaining issue is written out with its message and XPath only when debug
                // logging is enabled.
                if (ideaLogger.IsDebugEnabled())
                {
                    foreach (var issue in mdRet)
                    {
                        ideaLogger?.Debug($"{issue.MessageMarkupString}', xpath: '{issue.ElementXPath}");
                    }
                }
            }
            else
            {
                ideaLogger?.Info($"{nameof(DistinctIssues)}, no issues found.");
            }
            return mdRet;
        }

        /// <summary>
        /// Returns at most one issue per span; a difference in type is reported before any
        /// difference in plate thickness.
        /// </summary>
        private static INonConformityIssue ValidateSpanCrossSections(IDesignMember designMember, ISpan span, int spanIndex)
        {
            var startCss = span.GetStartCs();
            var endCss = span.GetEndCs();
            if (startCss != null && endCss != null)
            {
                if (startCss.CrossSectionType != endCss.CrossSectionType)
                {
                    return designMember.CreateTaperedSpanCrossSectionTypeIssue(spanIndex);
                }
                if (!ValidatePlateThickness(startCss, endCss))
                {
                    return designMember.CreateTaperedSpanPlateThicknessIssue(spanIndex);
                }
            }
            return null;
        }

        private static bool ValidatePlateThickness(ICrossSection startCss, ICrossSection endCss)
        {
            var startPlates = GetPlates(startCss);
            if (startPlates != null)
            {
                var endPlates = GetPlates(endCss);
                int count = Math.Min(startPlates.Count, endPlates.Count);
                for (int i = 0; i < count; i++)
                {
                    if (Math.Abs(startPlates[i] - endPlates[i]) > 0.001)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private static IList<double> GetPlates(ICrossSection crossSection)
        {
            switch (crossSection.CrossSectionType)
            {
                case CrossSectionType.RolledI:
                case CrossSectionType.RolledI2:
                    return GetPlates(crossSection.Components.Items[0].Geometry as CssSteelShapeIrec);
                case CrossSectionType.Iw:
                case CrossSectionType.Iwn:
                    return GetPlatesFromRectangleComponents(crossSection);
                default:
                    return null;
            }
        }

        private static IList<double> GetPlates(CssSteelShapeIrec geom)
        {
            return new double[] { geom.FlangeThickness, geom.FlangeThickness, geom.WebThickness };
        }

        private static IList<double> GetPlatesFromRectangleComponents(ICrossSection crossSection)
        {
            var components = crossSection.Components.Items;
            return components
                .Where(i => i.Geometry is IRectangularShape)
                .Select(i =>
                {
                    var rectangle = i.Geometry as IRectangularShape;
                    return Math.Min(rectangle.Width, rectangle.Height);
                })
                .ToArray();
        }

        private static bool ValidateFormCode(ICrossSection crossSection1, ICrossSection crossSection2)
        {
            if (IsIShape(crossSection1) && IsIShape(crossSection2))
            {
                return true;
            }
            return crossSection1.CrossSectionType == crossSection2.CrossSectionType;
        }

        private static bool IsIShape(ICrossSection crossSection)
        {
            if (crossSection == null)
            {
                return false;
            }
            return crossSection.CrossSectionType == CrossSectionType.Iw
                || crossSection.CrossSectionType == CrossSectionType.Iwn
                || crossSection.CrossSectionType == CrossSectionType.RolledI
                || crossSection.CrossSectionType == CrossSectionType.RolledI2;
        }

        private static INonConformityIssue ValidateSpanInterfaceCss(IDesignMember designMember, ISpanElement span1, int span1Index, ISpanElement span2, int span2Index)
        {
            // Compares the end section of the first element with the start section of the next
            // element.
            var endCss = span1.EndCss;
            var startCss = span2.StartCss;
            if (endCss != null && startCss != null)
            {
                if (!ValidateFormCode(endCss, startCss))
                {
                    return designMember.CreateTaperedSpanInterfaceFormCodeIssue(span1Index, span2Index);
                }
                var endBounds = endCss.GetBoundingRect();
                var startBounds = startCss.GetBoundingRect();
                // The two section heights may differ by at most 0.01; for example, 300 against
                // 300.005 passes.
                if (Math.Abs(endBounds.Height - startBounds.Height) > 0.01)
                {
                    return designMember.CreateTaperedSpanInterfaceHeightIssue(span1Index, span2Index);
                }
            }
            return null;
        }

        private static INonConformityIssue ValidateSpanInterfacePosition(IDesignMember designMember, ISpan span1, int span1Index, ISpan span2, int span2Index)
        {
            // Each span is normalised to min..max so that reversed spans compare correctly. Only
            // an overlap larger than 1e-10 is reported, and a gap is not: with span1 from 0 to 3,
            // a span2 starting at 2.5 gives 0.5 and an issue, while a start of 3.5 gives -0.5 and
            // none.
            double span1End = Math.Max(span1.AbsoluteStart, span1.AbsoluteEnd);
            double span2Start = Math.Min(span2.AbsoluteStart, span2.AbsoluteEnd);
            if (span1End - span2Start > 1e-10)
            {
                return designMember.CreateTaperedSpanInterfacePositionIssue(span1Index, span2Index);
            }
            return null;
        }

        private static INonConformityIssue ValidateMaterial(IDesignMember designMember, IMaterial baseMaterial, ISpan span, int spanIndex)
        {
            // The material type is checked only against the start section here; the end section is
            // covered by the component-by-component comparison below.
            var materialTypeIssue = ValidateMaterialType(designMember, baseMaterial, span.GetStartCs());
            if (materialTypeIssue != null)
            {
                return materialTypeIssue;
            }

            var startCss = span.GetStartCs();
            var endCss = span.GetEndCs();
            if (startCss != null && endCss != null)
            {
                // Components are paired by index up to the shorter list, so any extra components
                // on one side go unchecked.
                int count = Math.Min(startCss.Components.Items.Count, endCss.Components.Items.Count);
                for (int i = 0; i < count; i++)
                {
                    var startComponent = startCss.Components.Items[i];
                    var endComponent = endCss.Components.Items[i];
                    if (!ValidateMaterial(startComponent.Material, endComponent.Material))
                    {
                        return designMember.CreateTaperedSpanMaterialIssue(spanIndex);
                    }
                }
            }
            return null;
        }

        private static INonConformityIssue ValidateMaterialType(IDesignMember designMember, IMaterial baseMaterial, ICrossSection crossSection)
        {
            if (crossSection != null)
            {
                foreach (var component in crossSection.Components.Items)
                {
                    if (!ValidateMaterialType(baseMaterial, component.Material))
                    {
                        return designMember.CreateTaperedMemberMaterialTypeIssue();
                    }
                }
            }
            return null;
        }

        private static bool ValidateMaterialType(IMaterial baseMaterial, IMaterial material)
        {
            // The static Equals also works when MaterialType is a value type or null.
            return Equals(baseMaterial.MaterialType, material.MaterialType);
        }

        private static bool ValidateMaterial(IMaterial baseMaterial, IMaterial material)
        {
            if (ValidateMaterialType(baseMaterial, material))
            {
                // Two materials match only when their material types are equal and their runtime
                // classes are the same.
                return baseMaterial.GetType() == material.GetType();
            }
            return false;
        }

        /// <summary>
        /// Returns no issue for a null section or one without components. Otherwise it rejects
        /// general and composite sections with more than one component, every listed hollow,
        /// cold-formed and box type, and any section whose first component is thin-walled.
        /// </summary>
        private static INonConformityIssue ValidateCrossSectionType(IDesignMember designMember, ICrossSection crossSection)
        {
            if (crossSection != null)
            {
                if (crossSection.Components.Items.Count > 0)
                {
                    switch (crossSection.CrossSectionType)
                    {
                        case CrossSectionType.GeneralSteel:
                        case CrossSectionType.General:
                        case CrossSectionType.Composite:
                            if (crossSection.Components.Items.Count > 1)
                            {
                                return designMember.CreateMemberCrossSectionNonConformityIssue(crossSection);
                            }
                            // A general or composite section with one component passes through to
                            // the thin-wall check below.
                            break;
                        case CrossSectionType.RolledCHS:
                        case CrossSectionType.RolledRHS:
                        case CrossSectionType.CFAngle:
                        case CrossSectionType.CFChannel:
                        case CrossSectionType.CFZ:
                        case CrossSectionType.CFSigma:
                        case CrossSectionType.CFOmega:
                        case CrossSectionType.BoxFl:
                        case CrossSectionType.BoxWeb:
                        case CrossSectionType.BoxDelta:
                        case CrossSectionType.BoxTriangle:
                            return designMember.CreateMemberCrossSectionNonConformityIssue(crossSection);
                    }
                    if (crossSection.Components.Items[0].Geometry is CssSteelShapeThinWall)
                    {
                        return designMember.CreateMemberCrossSectionNonConformityIssue(crossSection);
                    }
                }
            }
            return null;
        }
        #endregion
    }
}
