/*
 * Builds service input from a model and working path, returned with span variants and connection
 * stiffnesses; the load-case type map is passed by reference.
 */
using System.Collections.Generic;
using GALVENO.Services.Common;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
namespace Pelvilor.CalcController.Purlins;

public interface ISameSpanStructuralModelBuilder
{
    (IServiceInputParam param, IList<VariableSpan> spansVariant, IList<ConnectionStiffness> stiffness) Build(object model, string projectWorkingPath, ref IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap);
}
