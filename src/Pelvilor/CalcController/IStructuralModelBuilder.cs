using System.Collections.Generic;
using GALVENO.Services.Common;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Structure;
namespace Pelvilor.CalcController;

/// <summary>
/// Build left part of structural model - model definition and part geometry
/// </summary>
public interface IStructuralModelBuilder
{
    /// <summary>
    /// Returns solver input; effective stiffnesses come back through the out argument so they can
    /// be passed on to the FEM service.
    /// </summary>
    IServiceInputParam Build(object model, string projectWorkingPath, out IDictionary<IElement1D, ICrossSection> effectiveStiffnesses);
}
