using PrideZa.ReportTools;
using Xunit;

namespace ZalveVan.Tests.Part017
{
    public class FormulasBlockTests
    {
        [Fact]
        public void AFormulaWithItsCheckAndExplanationIsWrittenInOneFormulasBlock()
        {
            var block = new FormulasBlock();
            block.NewHeader("Bending check", "6.2.5");
            block.NewEquation("M_{Ed}", "12.5", "kNm", FormulasBlock.GetHTMLRel("<="), "M_{Rd}", "20.0", "kNm");
            block.AddNewExplanation("M_{Ed}", "12.5", "kNm", "design bending moment");
            block.GetExplanations();
            string html = block.GetFormulasBlock();

            Assert.StartsWith("<div class=\"formulas-sec\">", html);
            Assert.EndsWith("</div>" + System.Environment.NewLine, html);
            Assert.Contains("<span class=\"formula-header\">Bending check</span>", html);
            Assert.Contains("<span class=\"\"> (6.2.5)</span>", html);
            Assert.Contains("<td class=\"formula-text div-inline\">\\(M_{Ed}\\space \\)</td><td>12.5 </td><td>kNm</td><td>&#8804;</td>"
                + "<td class=\"formula-text div-inline\">\\(M_{Rd}\\space \\)</td><td>20.0 </td><td>kNm</td>", html);
            Assert.Contains("<table class=\"formula-table nogrid\"><tr style='display:table-row-group;'>", html);
            Assert.Contains(" &#8211; design bending moment", html);
        }

        [Fact]
        public void OnlyTheFourOrderRelationsHaveASignAndWhereIsAlwaysIndented()
        {
            Assert.Equal("&#8805;", FormulasBlock.GetHTMLRel(">="));
            Assert.Equal("", FormulasBlock.GetHTMLRel("="));

            var block = new FormulasBlock();
            block.NewPlainHtml("WHERE:", false, EquationPart.Header);
            Assert.Contains("<span class=\"indent\">WHERE:</span>", block.GetFormulasBlock());
        }
    }
}
