/*
 * Supplies the objects that differ by design code: a formulas generator chosen by connection
 * output type, the check results report, a detailing code reference per connector kind, a concrete
 * block support area calculator and a resource manager.
 */
using System.Resources;
using ConModeler.Report.HtmlReport;
using SyneLin.ConnectionCalculator.CrtBlockSupportAreas;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ConnectionBasicTypes.Data;

namespace PrideZa.ConnectionPlugIn
{
    public interface ICodeObjFactory
    {
        FormulasGenerator GetFormulasGenerator(ConnOutputType connType);

        ICodeDependentReport CreateCheckResultsReport();

        string GetDetailingCodeReference(ConnectorType connectorType);

        ISupportingAreaCalculator GetCrtBlockSupportAreaCalculator();

        ResourceManager GetResourceManager();
    }
}
