using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using PrideZa.ReportTools;
using SyneLin.WsLibCssService;

namespace ConModeler.Report.HtmlReport.Common.FormulaHelpers
{
    /// <summary>
    /// The note of a connector's detailing rules that are not met: each rule's message under the
    /// code's detailing reference.
    /// </summary>
    public static class DetailingMessageFactory
    {
        public static string GenerateDetailingMessage(WeldCheckResData ctx, ConnectorType connectorType, CodeType codeType)
        {
            return GenerateDetailingMessage(ctx.DetailingErrorsInfo, connectorType, codeType);
        }

        public static string GenerateDetailingMessage(IEnumerable<string> errors, ConnectorType connectorType, CodeType codeType)
        {
            var block = new FormulasBlock();
            block.NewHeader(Resources.Explanations.DetailingCheck, new PrideZa.ConnectionPlugIn.CodeObjFactory(codeType).GetDetailingCodeReference(connectorType));
            foreach (string error in errors ?? new string[0])
            {
                block.NewPlainHtml(error, true, EquationPart.Body, "li");
            }

            return block.GetFormulasBlock();
        }
    }
}
