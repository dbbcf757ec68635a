/*
 * Maps each node reaction component to a ResultsProperty. The three forces get a new
 * ForceConverter and the three moments a new BendMomentConverter on every call, numbered 0 to 5 in
 * case order.
 */
using CI.Common.UnitConverters;
using GALVENO.Results;
using System;

namespace GALVENO.Results.Presenter
{
    public static class NodeReactionsConvention
    {
        public static IResultsProperty GetResultsProperty(NodeReaction component)
        {
            switch (component)
            {
                case NodeReaction.RX:
                    return new ResultsProperty("Rx", "Rx", 0, new ForceConverter(), 1,GraphDirection.VerticalUp);
                case NodeReaction.RY:
                    return new ResultsProperty("Ry", "Ry", 1, new ForceConverter(), 1, GraphDirection.Horizontal);
                case NodeReaction.RZ:
                    return new ResultsProperty("Rz", "Rz", 2, new ForceConverter(), 1, GraphDirection.VerticalUp);
                case NodeReaction.RMX:
                    return new ResultsProperty("Rmx", "Rmx", 3, new BendMomentConverter(), 1f,GraphDirection.VerticalUp);
                case NodeReaction.RMY:
                    // RMY and RMZ pass -1 as the factor while the other reactions pass 1.
                    return new ResultsProperty("Rmy", "Rmy", 4, new BendMomentConverter(), -1f,GraphDirection.VerticalUp);
                case NodeReaction.RMZ:
                    return new ResultsProperty("Rmz", "Rmz", 5, new BendMomentConverter(), -1f, GraphDirection.Horizontal);
                // Any unlisted component throws NotImplementedException.
                default: throw new NotImplementedException();
            }
        }
    }
}
