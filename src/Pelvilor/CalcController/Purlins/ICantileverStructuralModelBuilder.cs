using System.Collections.Generic;
using GALVENO.Services.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
namespace Pelvilor.CalcController.Purlins;

/// <summary>
/// Cantilever structural model builder
/// </summary>
public interface ICantileverStructuralModelBuilder
{
    (IServiceInputParam inputParams, IList<(IList<VariableSpan> profileSpan, int femIndexStartLeft, int femIndexLastLeft)> spanProfileIndices) Build(object model, string projectWorkingPath, IList<ProfileChars> _profiles, ref Dictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap);
}
