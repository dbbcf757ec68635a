using System.Linq;
using CI.Common.CheckMember;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Structure;
using StructuralModelTools.Creator;
using StructuralModelTools.Services;
using Xunit;

namespace ZalveVan.Tests.Part019
{
    public class TaperedMemberTests
    {
        private static readonly MatSteel Steel = new MatSteel { Id = 1, Name = "S355", fy = 355e6, E = 210e9 };

        private static CrossSection RolledI(int id, double height, double flange) => Section(id, CrossSectionType.RolledI,
            new CssSteelShapeIrec { Width = 0.2, Height = height, FlangeThickness = flange, WebThickness = 0.008 });

        private static CrossSection Section(int id, CrossSectionType type, IRegion2D shape)
        {
            var css = new CrossSection { Id = id, Name = "CSS" + id, CrossSectionType = type };
            css.Components.Items.Add(new CssComponent(shape, Steel));
            return css;
        }

        private static (DesignMember, Member1D) TaperedMember(CrossSection memberCss, params Span[] spans)
        {
            var member = new Member1D { Id = 3, CrossSection = memberCss, IsTapered = true };
            foreach (var span in spans)
            {
                member.TaperedSpans.Add(span);
            }
            var designMember = new DesignMember { Id = 7, Name = "B7" };
            designMember.Members.Add(member);
            return (designMember, member);
        }

        [Fact]
        public void ATaperWhoseFlangesThickenIsRefusedOnItsSpan()
        {
            var start = RolledI(1, 0.3, 0.012);
            var (designMember, _) = TaperedMember(start, new Span { AbsoluteStart = 0, AbsoluteEnd = 1, CrossSection = start, CrossSectionEnd = RolledI(2, 0.5, 0.016) });

            var issues = new TaperedMemberValidationService().ValidateDesignMember(designMember).ToList();

            var issue = Assert.Single(issues);
            Assert.Equal("DesignMember[@Id=7]/Span[0]", issue.ElementXPath);
            Assert.Contains("plate thicknesses", issue.MessageMarkupString);
        }

        [Fact]
        public void ValidationStopsAtTheFirstStageThatFindsIssues()
        {
            // A hollow section cannot be tapered: the member's own section ends the validation.
            var rhs = Section(1, CrossSectionType.RolledRHS, new Rectangle2D { Width = 0.2, Height = 0.3 });
            var (hollow, _) = TaperedMember(rhs, new Span { AbsoluteStart = 0, AbsoluteEnd = 1, CrossSection = rhs, CrossSectionEnd = RolledI(2, 0.4, 0.012) });
            Assert.Equal("DesignMember[@Id=7]/CrossSection[@Id=1]", Assert.Single(new TaperedMemberValidationService().ValidateDesignMember(hollow)).ElementXPath);

            // Spans of one section kind but two kinds between their ends: one issue per span, and a
            // section met at several ends is reported once.
            var i1 = RolledI(1, 0.3, 0.012);
            var welded = Section(2, CrossSectionType.Iw, new Rectangle2D { Width = 0.2, Height = 0.012 });
            var (mixed, _) = TaperedMember(i1,
                new Span { AbsoluteStart = 0, AbsoluteEnd = 0.5, CrossSection = i1, CrossSectionEnd = welded },
                new Span { AbsoluteStart = 0.5, AbsoluteEnd = 1, CrossSection = welded, CrossSectionEnd = i1 });
            Assert.Equal(new[] { "DesignMember[@Id=7]/Span[0]", "DesignMember[@Id=7]/Span[1]" },
                new TaperedMemberValidationService().ValidateDesignMember(mixed).Select(i => i.ElementXPath));

            // A member that is not tapered raises nothing.
            var (straight, member) = TaperedMember(i1, new Span { AbsoluteStart = 0, AbsoluteEnd = 1, CrossSection = i1, CrossSectionEnd = welded });
            member.IsTapered = false;
            Assert.Empty(new TaperedMemberValidationService().ValidateDesignMembers(new IDesignMember[] { straight }));
        }

        [Fact]
        public void AMemberThatIsNotTaperedGetsASpanElementPerElement()
        {
            var css = RolledI(1, 0.3, 0.012);
            var member = new Member1D { Id = 3, CrossSection = css };
            var a = new Point3D(0, 0, 0);
            var b = new Point3D(2, 0, 0);
            member.Elements1D.Add(new Element1D { Name = "E1", LineSegment = new LineSegment3D(a, b), EccentricityBeginZ = 0.1, RotationRx = 0.5 });
            member.Elements1D.Add(new Element1D { Name = "E2", LineSegment = new LineSegment3D(b, new Point3D(5, 0, 0)), EccentricityEndY = -0.05 });

            var elements = new SpanElementCreator().GetElements(member);

            Assert.Equal(new[] { "E1", "E2" }, elements.Select(e => e.Name));
            Assert.All(elements, e => Assert.Same(css, e.CrossSection));
            var first = (SpanElement)elements[0];
            var second = (SpanElement)elements[1];
            Assert.Same(member.Elements1D[0].LineSegment, first.Segment);
            Assert.Equal(0.1, first.EccentricityBeginZ);
            Assert.Equal(0.5, first.RotationRx);
            Assert.Equal(-0.05, second.EccentricityEndY);
            Assert.Same(css, elements[1].EndCss);
        }
    }
}
