/*
 * Runs the FEM calculation on service input with a barDiv count defaulting to 40; one overload
 * takes one optional stiffness map, the other separate maps for forces and deflections.
 */
using System.Collections.Generic;
using GALVENO.Services.Common;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Structure;
namespace Pelvilor.CalcController;

public interface IFemService
{
    void Calculate(IServiceInputParam param, IDictionary<IElement1D, ICrossSection> effectiveStiffnesses = null, int barDiv = 40);

    void Calculate(IServiceInputParam param, IDictionary<IElement1D, ICrossSection> forcesStiffnesses, IDictionary<IElement1D, ICrossSection> deflectStiffnesses, int barDiv = 40);
}
