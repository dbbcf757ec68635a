using System.Collections.Generic;
using System.Linq;
using SyneLin.Common;
using SyneLin.Connections.Data;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    /// <summary>
    /// Makes a load effect of each load case, with an internal force for each of the case's forces
    /// on the members (at a member's begin for reference point 0, else at its end), and a
    /// percentage force for each of its forces in percent. Where a pattern is given, the forces are
    /// the pattern's members and ends, each with the case's force there (none where the case gives
    /// none). Each item added is recorded.
    /// </summary>
    public class UpdateLoadingCommand
    {
        public void Execute(UpdateLoadingCmdParam arg)
        {
            ConnectionDataContract data = arg.Data;
            int forceId = data.Forces.Keys.Concat(data.ForcesPercentage.Keys).DefaultIfEmpty(0).Max();
            int loadId = data.Loads.Keys.DefaultIfEmpty(0).Max();
            foreach (CalcCaseData loadCase in arg.LoadCases ?? new List<CalcCaseData>())
            {
                var load = new LoadEffectData { Id = ++loadId, Name = loadCase.Name };
                foreach (InternalForcesData force in Shape(loadCase.ForcesOnSegments, arg.LoadingPattern))
                {
                    force.Id = ++forceId;
                    Add(data.Forces, force, TypeIdent.cnIForces, arg.DataRecords);
                    load.InternalForces.Add(force.Id);
                }

                foreach (InternalForcesData force in Shape(loadCase.ForcesPercentageOnSegments, arg.LoadingPercentagePattern))
                {
                    force.Id = ++forceId;
                    Add(data.ForcesPercentage, force, TypeIdent.cnIForcesPercentage, arg.DataRecords);
                    load.InternalForces.Add(force.Id);
                }

                data.Loads.Add(load.Id, load);
                arg.DataRecords?.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = load.Id, Value = load, Type = TypeIdent.cnLoads.ToString() });
            }
        }

        private static IEnumerable<InternalForcesData> Shape(List<InternalForceOnSegmentData> forces, List<InternalForcesData> pattern)
        {
            forces = forces ?? new List<InternalForceOnSegmentData>();
            if (pattern == null || pattern.Count == 0)
            {
                return forces.Select(f => ToForce(f, f.BeamSegmentId, f.Position == 0));
            }

            return pattern.Select(p => ToForce(forces.FirstOrDefault(f => f.BeamSegmentId == p.BeamId && (f.Position == 0) == p.IsBegin), p.BeamId, p.IsBegin));
        }

        private static InternalForcesData ToForce(InternalForceOnSegmentData force, int beamId, bool isBegin)
        {
            var result = new InternalForcesData { BeamId = beamId, IsBegin = isBegin };
            if (force != null)
            {
                result.N = force.N;
                result.Vy = force.Qy;
                result.Vz = force.Qz;
                result.Mx = force.Mx;
                result.My = force.My;
                result.Mz = force.Mz;
            }

            return result;
        }

        private static void Add(Dictionary<int, InternalForcesData> forces, InternalForcesData force, TypeIdent type, List<WsDataRecord> records)
        {
            forces.Add(force.Id, force);
            records?.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = force.Id, Value = force, Type = type.ToString() });
        }
    }
}
