using CI.Geometry3D;
using CI.StructModel.Creator;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Structure;
using CI;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace StructuralModelTools.Creator
{
    public class SpanElementCreator : ISpanElementCreator
    {
        private static readonly IIdeaLogger ideaLogger = IdeaLogger.CreateLogger(nameof(SpanElementCreator), LoggerCreationOptions.NotSet);

        /// <summary>
        /// Gets the elements.
        /// </summary>
        /// <param name="member">The member.</param>
        /// <param name="mergeMemberElements">if set to true, the tapered spans are split at the ends of the member elements.</param>
        /// <returns></returns>
        public IList<ISpanElement> GetElements(IMember1D member, bool mergeMemberElements = true)
        {
            if (member.IsMemberTapered())
            {
                IMemberTapered tapered = member.MemberTapered();
                if (tapered != null && (tapered.TaperedSpans?.Any() ?? false))
                {
                    ideaLogger.Warning("Member [" + member.Id + "], tapered span is not supported as flexible member.");
                    double sumElementLength = 0;
                    List<double> xElementStart = new List<double>(member.Elements1D.Count);
                    for (int elementIndex = 0; elementIndex < member.Elements1D.Count; elementIndex++)
                    {
                        double element1DLength = GeomOperation.GetLength(member.Elements1D[elementIndex].LineSegment);
                        sumElementLength += element1DLength;
                        if (mergeMemberElements)
                        {
                            xElementStart.Add(sumElementLength);
                        }
                    }

                    List<ISpanElement> result = new List<ISpanElement>();

                    IList<ISpan> taperedSpans = ResolveDiscontinuity(member.MemberTapered().TaperedSpans, member.CrossSection);

                    for (int i = 0; i < taperedSpans.Count; i++)
                    {
                        ISpan taperedSpan = taperedSpans[i];
                        double spanStart = taperedSpan.AbsoluteStart * sumElementLength;
                        double spanEnd = taperedSpan.AbsoluteEnd * sumElementLength;
                        var absSpanStart = spanStart;
                        ICrossSection crossSection = taperedSpan.CrossSection;
                        ICrossSection crossSectionEnd = taperedSpan.CrossSectionEnd;
                        // element ends that are in the span
                        foreach (
                            double splitPoint in xElementStart.SkipWhile(x => x.IsLesserOrEqual(spanStart, 1e-10)).TakeWhile(x => x.IsLesser(spanEnd, 1e-10)).ToArray())
                        {
                            ICrossSection splitCrossSection = null;
                            if (crossSection != crossSectionEnd && crossSectionEnd != null)
                            {
                                double ratio = (splitPoint - spanStart) / (spanEnd - spanStart);
                                try
                                {
                                    splitCrossSection = TaperedCrossSection.Interpolate(taperedSpan.CrossSection, taperedSpan.CrossSectionEnd, false, ratio);
                                }
                                catch (ArgumentException ex)
                                {
                                    ideaLogger.Error("Interpolation of the tapered cross-section failed.", ex);
                                }
                            }

                            if (splitCrossSection == null)
                            {
                                splitCrossSection = crossSection;
                            }

                            Span spanPart = new SpanGenerated { Name = taperedSpan.Name, AbsoluteStart = absSpanStart / sumElementLength, AbsoluteEnd = splitPoint / sumElementLength, CrossSection = crossSection, CrossSectionEnd = splitCrossSection };
                            if (spanPart.AbsoluteEnd.IsLesserOrEqual(1d, 1e-10))
                            {
                                result.Add(CreateSpanElement(member, spanPart));
                            }

                            absSpanStart = splitPoint;
                            crossSection = splitCrossSection;
                        }

                        //create span element
                        Span lastSpanPart = new SpanGenerated { Name = taperedSpan.Name, AbsoluteStart = absSpanStart / sumElementLength, AbsoluteEnd = taperedSpan.AbsoluteEnd, CrossSection = crossSection, CrossSectionEnd = crossSectionEnd };
                        if (lastSpanPart.AbsoluteEnd.IsLesserOrEqual(1d, 1e-10))
                        {
                            result.Add(CreateSpanElement(member, lastSpanPart));
                        }
                    }

                    return result;
                }
            }

            ideaLogger.Warning("Member [" + member.Id + "] has no discontinuous cross-section on elements.");
            return member.Elements1D.Select(e =>
            {
                SpanElement spanElement = new SpanElement(e.Name);
                spanElement.CrossSection = member.CrossSection;
                spanElement.EccentricityBeginX = e.EccentricityBeginX;
                spanElement.EccentricityBeginY = e.EccentricityBeginY;
                spanElement.EccentricityBeginZ = e.EccentricityBeginZ;
                spanElement.EccentricityEndX = e.EccentricityEndX;
                spanElement.EccentricityEndY = e.EccentricityEndY;
                spanElement.EccentricityEndZ = e.EccentricityEndZ;
                spanElement.Segment = e.LineSegment;
                spanElement.RotationRx = e.RotationRx;
                return spanElement;
            }).ToArray();
        }

        /// <summary>
        /// Resolves the discontinuity.
        /// </summary>
        /// <param name="spans">The spans.</param>
        /// <param name="memberCrossSection">The member cross section.</param>
        /// <returns></returns>
        /// <autogeneratedoc />
        private static IList<ISpan> ResolveDiscontinuity(IList<ISpan> spans, ICrossSection memberCrossSection)
        {
            // order spans
            spans = SpanDistanceUtils.OrderSpans(spans);

            List<ISpan> resolvedSpans = new List<ISpan>();

            for (int i = 0; i < spans.Count; i++)
            {
                double absSpanStart = resolvedSpans.Count == 0 ? 0 : resolvedSpans[resolvedSpans.Count - 1].AbsoluteEnd;
                if (absSpanStart.IsGreaterOrEqual(1d, 1e-10))
                {
                    //member end reached - no more spans
                    break;
                }
                ISpan actualSpan = spans[i];
                double absSpanEnd = Math.Min(actualSpan.AbsoluteStart, actualSpan.AbsoluteEnd);
                if (absSpanStart.IsLesser(absSpanEnd, 1e-10))
                {
                    //gap before the actual span
                    Span newSpan = new SpanGenerated { AbsoluteStart = absSpanStart, AbsoluteEnd = absSpanEnd, CrossSection = memberCrossSection };
                    resolvedSpans.Add(newSpan);
                }
                else if (absSpanStart.IsGreater(absSpanEnd, 1e-10))
                {
                    double halfSpanLength = Math.Max(actualSpan.AbsoluteStart, actualSpan.AbsoluteEnd);
                    if (!absSpanStart.IsLesserOrEqual(halfSpanLength, 1e-10))
                    {
                        // span is already covered
                        continue;
                    }

                    bool reverse = actualSpan.AbsoluteStart > actualSpan.AbsoluteEnd;
                    Span secondPart = new SpanGenerated
                    {
                        Name = actualSpan.Name,
                        AbsoluteStart = absSpanStart,
                        AbsoluteEnd = halfSpanLength,
                        CrossSection = reverse ? actualSpan.CrossSectionEnd : actualSpan.CrossSection,
                        CrossSectionEnd = reverse ? actualSpan.CrossSection : actualSpan.CrossSectionEnd
                    };
                    resolvedSpans.Add(secondPart);
                    continue;
                }

                if (actualSpan.AbsoluteStart > actualSpan.AbsoluteEnd)
                {
                    //actual span - switch side
                    Span reversedSpan = new SpanGenerated
                    {
                        Name = actualSpan.Name,
                        AbsoluteStart = actualSpan.AbsoluteEnd,
                        AbsoluteEnd = actualSpan.AbsoluteStart,
                        CrossSection = actualSpan.CrossSectionEnd,
                        CrossSectionEnd = actualSpan.CrossSection
                    };
                    resolvedSpans.Add(reversedSpan);
                }
                else
                {
                    //simple span
                    resolvedSpans.Add(actualSpan);
                }
            }

            // resolve the end
            ISpan lastSpan = resolvedSpans.Last();
            if (lastSpan.AbsoluteEnd.IsLesser(1d, 1e-10))
            {
                // fill the rest of the member
                Span fixedSpan = new SpanGenerated { AbsoluteStart = lastSpan.AbsoluteEnd, AbsoluteEnd = 1, CrossSection = memberCrossSection };
                resolvedSpans.Add(fixedSpan);
            }
            else if (lastSpan.AbsoluteEnd.IsGreater(1d, 1e-10))
            {
                // trim the last span to the member end
                Span newSpan = new SpanGenerated { Name = lastSpan.Name, AbsoluteStart = lastSpan.AbsoluteStart, AbsoluteEnd = 1, CrossSection = lastSpan.CrossSection, CrossSectionEnd = lastSpan.CrossSectionEnd };
                if (newSpan.AbsoluteStart.IsEqual(newSpan.AbsoluteEnd, 1e-10))
                {
                    // remove bad length span
                    resolvedSpans.RemoveAt(resolvedSpans.Count - 1);
                }
                else
                {
                    // simplify last spans
                    resolvedSpans[resolvedSpans.Count - 1] = newSpan;
                }
            }

            return resolvedSpans;
        }

        /// <summary>
        /// Gets the valid spans.
        /// </summary>
        /// <param name="spans">The spans.</param>
        /// <returns></returns>
        private static IList<ISpan> GetValidSpans(IList<ISpan> spans)
        {
            return spans.Where(s =>
                (s.AbsoluteStart.IsGreaterOrEqual(0d, 1e-10) || s.AbsoluteEnd.IsGreaterOrEqual(0d, 1e-10)) &&
                (s.AbsoluteStart.IsLesserOrEqual(1d, 1e-10) || s.AbsoluteEnd.IsLesserOrEqual(1d, 1e-10)) &&
                !s.AbsoluteStart.IsEqual(s.AbsoluteEnd, 1e-10)).ToArray();
        }

        /// <summary>
        /// Calculates the eccentricity between baseCS and currentCS according to member alignment origin.
        /// </summary>
        /// <param name="alignment">MemberAlignment</param>
        /// <param name="currentCrossSection">CrossSection of the current element.</param>
        /// <param name="baseCrossSection">CrossSection of the member/span.</param>
        /// <returns></returns>
        private Point CalculateAlignmentEccentricity(Alignment alignment, ICrossSection currentCrossSection, ICrossSection baseCrossSection)
        {
            if (alignment == Alignment.Center)
                return new Point(0, 0);

            Rect currentRectangle = currentCrossSection.GetBoundingRect();
            Rect baseRectangle = baseCrossSection.GetBoundingRect();

            double eY = 0;
            double eZ = 0;
            switch (alignment)
            {
                case Alignment.Top:
                    eZ = (baseRectangle.Top - currentRectangle.Top);
                    break;
                case Alignment.Bottom:
                    eZ = (baseRectangle.Bottom - currentRectangle.Bottom);
                    break;
                case Alignment.Left:
                    eY = (baseRectangle.Left - currentRectangle.Left);
                    break;
                case Alignment.Right:
                    eY = (baseRectangle.Right - currentRectangle.Right);
                    break;
                case Alignment.TopLeft:
                    eZ = (baseRectangle.Top - currentRectangle.Top);
                    eY = (baseRectangle.Left - currentRectangle.Left);
                    break;
                case Alignment.TopRight:
                    eZ = (baseRectangle.Top - currentRectangle.Top);
                    eY = (baseRectangle.Right - currentRectangle.Right);
                    break;
                case Alignment.BottomLeft:
                    eZ = (baseRectangle.Bottom - currentRectangle.Bottom);
                    eY = (baseRectangle.Left - currentRectangle.Left);
                    break;
                case Alignment.BottomRight:
                    eZ = (baseRectangle.Bottom - currentRectangle.Bottom);
                    eY = (baseRectangle.Right - currentRectangle.Right);
                    break;
            }

            return new Point(eY, eZ);
        }

        /// <summary>
        /// Creates the span element.
        /// </summary>
        /// <param name="member">The member.</param>
        /// <param name="s">The s.</param>
        /// <returns></returns>
        /// <autogeneratedoc />
        public SpanElement CreateSpanElement(IMember1D member, ISpan s)
        {
            const double tolerance = 1E-10;
            ICrossSection memberCrossSection = member.CrossSection;
            Point additionalMemberEccentricitySpanStart = CalculateAlignmentEccentricity(member.Alignment, s.CrossSection, memberCrossSection);
            Point pMoveFromReferenceToCg;
            {
                Alignment alignment = member.Alignment;
                ICrossSection alignCrossSection = s.CrossSectionEnd;
                if (alignCrossSection == null)
                    alignCrossSection = s.CrossSection;
                pMoveFromReferenceToCg =
                            CalculateAlignmentEccentricity(alignment, alignCrossSection, memberCrossSection);
            }

            var midPoints = GeomOperation.GetSegments(member.Geometry, s.AbsoluteStart, s.AbsoluteEnd);
            ISegment3D segment3D;
            // Take the second segment if the span does not start at the member start
            if (s.AbsoluteStart.IsGreater(0, tolerance) && midPoints.Count > 1)
                segment3D = midPoints[1];
            else
                segment3D = midPoints[0];

            SpanElement spanElement = new SpanElement(s);
            spanElement.CrossSection = s.CrossSection;
            spanElement.CrossSectionEnd = s.CrossSectionEnd;
            spanElement.EccentricityBeginY = additionalMemberEccentricitySpanStart.X;
            spanElement.EccentricityBeginZ = additionalMemberEccentricitySpanStart.Y;
            spanElement.EccentricityEndY = pMoveFromReferenceToCg.X;
            spanElement.EccentricityEndZ = pMoveFromReferenceToCg.Y;
            spanElement.Segment = segment3D;

            // Additional eccentricity is inherited only in case of short element
            if (GeomOperation.GetSegmentAtPosition(member.Geometry, s.AbsoluteStart + 0.001, out double _, out int _) is ISegment3D segment)
            {
                if (member.GetElement1D(segment) is IElement1D element)
                {
                    if (element.ShortElement())
                    {
                        spanElement.EccentricityBeginX += element.EccentricityBeginX;
                        spanElement.EccentricityBeginY += element.EccentricityBeginY;
                        spanElement.EccentricityBeginZ += element.EccentricityBeginZ;
                        spanElement.EccentricityEndX += element.EccentricityEndX;
                        spanElement.EccentricityEndY += element.EccentricityEndY;
                        spanElement.EccentricityEndZ += element.EccentricityEndZ;
                    }
                }
            }

            return spanElement;
        }
    }
}
