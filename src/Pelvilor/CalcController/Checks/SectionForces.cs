/*
 * Carries the values at one position along a beam for a planar check, namely M, V, P, N and w,
 * with a position, an index and flags for lap, end-bay and support sections. The copy constructors
 * clone a section under a new position, and SectionForcesHelper changes sections in place, adds
 * them up and folds positions about midspan.
 */
using System.Diagnostics;
using System.Linq;

namespace Pelvilor.CalcController.Checks
{
    [DebuggerDisplay("{SectionId}: M={System.Math.Round(M/1000, 5)}; V={System.Math.Round(V/1000, 5)}; P={System.Math.Round(P/1000, 3)}")]
    public class SectionForces : ISectionForces2D, ISectionForces
    {
        public int IndexOfPointLoad { get; set; } = -1;
        public double Ss { get; set; } = 50 / 1000.0;

        public SectionForces(double sectionId, bool isLapSection, bool isEndbay, double m, double v = 0, double p = 0, double n = 0)
        {
            SectionId = sectionId;
            IsLapSection = isLapSection;
            IsEndBay = isEndbay;
            M = m;
            V = v;
            P = p;
            N = n;
        }

        public SectionForces(double sectionId, double m, double v = 0, double p = 0, double n = 0)
        {
            SectionId = sectionId;
            IsLapSection = false;
            IsEndBay = false;
            M = m;
            V = v;
            P = p;
            N = n;
        }


        public SectionForces()
        {
        }

        public SectionForces(SectionForces source) : this(source.SectionId, source.SectionIndex, source)
        {
        }

        /// <summary>
        /// Copies every force value plus w, Ss, IndexOfPointLoad and the lap, end-bay and support
        /// flags from source; the position and index come from the arguments.
        /// </summary>
        public SectionForces(double sectionId, int sectionIndex, SectionForces source)
        {
            SectionId = sectionId;
            SectionIndex = sectionIndex;
            IsLapSection = source.IsLapSection;
            IsEndBay = source.IsEndBay;
            M = source.M;
            V = source.V;
            P = source.P;
            N = source.N;
            w = source.w;
            Ss = source.Ss;
            IndexOfPointLoad = source.IndexOfPointLoad;
            IsSupportSection = source.IsSupportSection;
        }

        /// <summary>
        /// Creates a new instance on each read, so callers may change it freely; it is marked as an
        /// end bay and not as a lap section.
        /// </summary>
        public static SectionForces Zero => new SectionForces(0, false, true, 0, 0, 0, 0);
        public bool IsEndBay { get; set; }
        public bool IsLapSection { get; set; }
        public bool SuppressLtb { get; set; }
        public bool IsSupportSection { get; set; }
        public double M { get; set; }
        public double N { get; set; }
        public double P { get; set; }
        public double SectionId { get; set; }
        public int SectionIndex { get; set; }
        public bool CheckSection { get; set; }

        public double V { get; set; }
        public double w { get; set; }
        public bool SuppressLtbSP { get; set; }
    }

    public static class SectionForcesHelper
    {
        /// <summary>
        /// Adds M, N, P and V of increment into master in place; master's w, Ss, position and flags
        /// are left alone.
        /// </summary>
        public static void AddTo(this SectionForces increment, SectionForces master)
        {
            master.M += increment.M;
            master.N += increment.N;
            master.P += increment.P;
            master.V += increment.V;
        }

        /// <summary>
        /// Adds increment times coeff to master component by component, including Wy and Wz, then
        /// takes increment's SectionId and returns master. For example, master My 10, increment My
        /// 4 and coeff 1.5 give My 16.
        /// </summary>
        public static SectionForces3D SumWithCoeff(this SectionForces3D master, SectionForces3D increment, double coeff = 1)
        {
            master.Nx += increment.Nx * coeff;
            master.My += increment.My * coeff;
            master.Mz += increment.Mz * coeff;
            master.Py += increment.Py * coeff;
            master.Pz += increment.Pz * coeff;
            master.Vy += increment.Vy * coeff;
            master.Vz += increment.Vz * coeff;
            master.Wz += increment.Wz * coeff;
            master.Wy += increment.Wy * coeff;
            master.SectionId = increment.SectionId;
            return master;
        }
        /// <summary>
        /// Overwrites N on each section, zero included, and returns the same list so that calls can
        /// be chained.
        /// </summary>
        public static System.Collections.Generic.IList<SectionForces> SetNormalForce(this System.Collections.Generic.IList<SectionForces> source, double n)
        {
            for (int i = source.Count - 1; i >= 0; i--)
            {
                source[i].N = n;
            }

            return source;
        }

        public static void SetSs(this System.Collections.Generic.IEnumerable<SectionForces> source, double ss)
        {
            foreach (var item in source)
            {
                item.Ss = ss;
            }
        }

        /// <summary>
        /// Returns new copies with positions folded about midspan. With beamLength 6, a section at
        /// 4.5 becomes 1.5, while one at 3 stays 3 because only positions strictly past half are
        /// mirrored. Each copy gets SectionIndex 0, and source is unchanged.
        /// </summary>
        public static System.Collections.Generic.IList<SectionForces> ForStrengthCheck(this System.Collections.Generic.IList<SectionForces> source, double beamLength)
        {
            return source.Select(f =>
                new SectionForces(f.SectionId > beamLength / 2 ? beamLength - f.SectionId : f.SectionId, 0, f)).ToArray();
        }

        /// <summary>
        /// Sets P on each element in place and returns the same sequence.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<SectionForces> SetP(this System.Collections.Generic.IEnumerable<SectionForces> source, double p)
        {
            foreach (var elem in source)
            {
                elem.P = p;
            }

            return source;
        }
    }
}
