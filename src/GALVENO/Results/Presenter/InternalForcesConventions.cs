/*
 * Maps each one-dimensional internal-force component to a ResultsProperty. N, Vy and Vz get a
 * ForceConverter and the moments get a BendMomentConverter, with a new converter created on every
 * call. The number passed third runs from 0 to 5 in case order.
 */
using CI.Common.UnitConverters;
using GALVENO.Results;
using System;

namespace GALVENO.Results.Presenter
{
    public static class InternalForcesConventions
    {
        public static IResultsProperty GetResultsProperty(InternalForces1D component)
        {
            switch (component)
            {
                case InternalForces1D.N: 
                    return new ResultsProperty("N", "N", 0, new ForceConverter(), 1,GraphDirection.VerticalUp);
                case InternalForces1D.Vy:
                    return new ResultsProperty("Vy", "Vy", 1, new ForceConverter(), 1, GraphDirection.Horizontal);
                case InternalForces1D.Vz:
                    return new ResultsProperty("Vz", "Vz", 2, new ForceConverter(), 1, GraphDirection.VerticalUp);
                case InternalForces1D.Mx:
                    return new ResultsProperty("Mx", "Mx", 3, new BendMomentConverter(), 1f,GraphDirection.VerticalUp);
                case InternalForces1D.My:
                    // My and Mz pass -1 as the factor where the other four pass 1; that factor is
                    // the only difference in kind between them.
                    return new ResultsProperty("My", "My", 4, new BendMomentConverter(), -1f,GraphDirection.VerticalUp);
                case InternalForces1D.Mz:
                    return new ResultsProperty("Mz", "Mz", 5, new BendMomentConverter(), -1f, GraphDirection.Horizontal);
                // Any unlisted component throws NotImplementedException.
                default: throw new NotImplementedException();
            }
        }
    }
}
