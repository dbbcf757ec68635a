/*
 * Carries the values at one position along a beam for a check about two axes, namely My, Mz, Vy,
 * Vz, Py, Pz, Nx, Wy and Wz, with a position, an index and flags. IsEndBay and IsLapSection have
 * no setters, so they are fixed when the object is constructed. SectionForces3DHelper changes
 * lists in place, adds sections together and folds positions about midspan, and its Combine method
 * builds one of these sections from two planar SectionForces.
 */
using System.Diagnostics;
using System.Linq;
using CI;

namespace Pelvilor.CalcController.Checks
{
    [DebuggerDisplay("{SectionId}: My={System.Math.Round(My/1000, 3)}; Mz={System.Math.Round(Mz/1000, 3)}; Vy={System.Math.Round(Vy/1000, 3)}; Vz={System.Math.Round(Vz/1000, 3)}; Wz={System.Math.Round(Wz, 3)};")]
    public class SectionForces3D : ISectionForces3D, ISectionForces
    {
        /// <summary>
        /// Can be assigned only inside this assembly, by SetSs or by the copy constructors; Ssy
        /// always returns this same value.
        /// </summary>
        public double Ssz { get; internal set; } = 16 / 1000.0;

        public SectionForces3D(double sectionId, bool isLapSection, bool isEndbay, double my, double mz, double vy = 0, double vz = 0, double py = 0, double pz = 0, double nx = 0)
        {
            SectionId = sectionId;
            IsLapSection = isLapSection;
            IsEndBay = isEndbay;
            My = my;
            Mz = mz;
            Vy = vy;
            Vz = vz;
            Py = py;
            Pz = pz;
            Nx = nx;
        }

        public SectionForces3D(SectionForces3D source) : this(source.SectionId, source)
        { }

        public SectionForces3D(double sectionId, SectionForces3D source)
        {
            SectionId = sectionId;
            IsLapSection = source.IsLapSection;
            IsEndBay = source.IsEndBay;
            My = source.My;
            Mz = source.Mz;
            Vy = source.Vy;
            Vz = source.Vz;
            Py = source.Py;
            Pz = source.Pz;
            Nx = source.Nx;
            Ssz = source.Ssz;
            Wy = source.Wy;
            Wz = source.Wz;
        }

        public SectionForces3D(double sectionId, int sectionIndex, SectionForces3D source)
        {
            SectionId = sectionId;
            SectionIndex = sectionIndex;
            IsLapSection = source.IsLapSection;
            IsEndBay = source.IsEndBay;
            My = source.My;
            Mz = source.Mz;
            Vy = source.Vy;
            Vz = source.Vz;
            Py = source.Py;
            Pz = source.Pz;
            Nx = source.Nx;
            Ssz = source.Ssz;
            Wy = source.Wy;
            Wz = source.Wz;
        }

        public SectionForces3D()
        {
        }

        /// <summary>
        /// Creates a new instance on each read, with the end-bay flag set and the lap flag clear.
        /// </summary>
        public static SectionForces3D Zero => new SectionForces3D(0, false, true, 0, 0, 0, 0, 0, 0);
        public bool IsEndBay { get; }
        public bool IsLapSection { get; }

        public double My { get; set; }

        public double Mz { get; set; }

        public double Nx { get; set; }

        public double Py { get; set; }

        public double Pz { get; set; }

        public double SectionId { get; set; }

        public int SectionIndex { get; set; }
        public double Ssy => Ssz;

        public double Vy { get; set; }
        public double Vz { get; set; }
        public double Wy { get; set; }
        public double Wz { get; set; }
        public bool CheckSection { get; set; }
        public bool ConnectionSection { get; set; }
    }

    public static class SectionForces3DHelper
    {
        /// <summary>
        /// Adds Nx, My, Mz, Py, Pz, Vy and Vz of increment into master in place; master's Wy, Wz,
        /// position and flags are not touched.
        /// </summary>
        public static void AddTo(this SectionForces3D increment, SectionForces3D master)
        {
            master.Nx += increment.Nx;
            master.My += increment.My;
            master.Py += increment.Py;
            master.Vy += increment.Vy;
            master.Mz += increment.Mz;
            master.Pz += increment.Pz;
            master.Vz += increment.Vz;
        }

        /// <summary>
        /// When IsZero(1E-9) reports n as zero, the list comes back untouched and the existing Nx
        /// values stay. Otherwise every Nx is overwritten. This differs from the planar version,
        /// which also writes zero.
        /// </summary>
        public static System.Collections.Generic.IList<SectionForces3D> SetNormalForce(this System.Collections.Generic.IList<SectionForces3D> source, double n)
        {
            if (!n.IsZero(1E-9))
                for (int i = source.Count - 1; i >= 0; i--)
                {
                    source[i].Nx = n;
                }

            return source;
        }

        public static void SetSs(this System.Collections.Generic.IEnumerable<SectionForces3D> source, double ss)
        {
            foreach (var item in source)
            {
                item.Ssz = ss;
            }
        }

        /// <summary>
        /// Uses the same midpoint folding as the planar version: positions strictly beyond
        /// beamLength / 2 become beamLength minus the position, on new copies.
        /// </summary>
        public static System.Collections.Generic.IList<SectionForces3D> ForStrengthCheck(this System.Collections.Generic.IList<SectionForces3D> source, double beamLength)
        {
            return source.Select(f => new SectionForces3D(f.SectionId > beamLength / 2 ? beamLength - f.SectionId : f.SectionId, f)).ToArray();
        }

        /// <summary>
        /// Crosses the two inputs: My, Vz and Pz come from mySource, while Mz, Vy and Py come from
        /// mzSource. The position and flags follow mySource, and Nx starts at 0.
        /// </summary>
        public static SectionForces3D Combine(SectionForces mySource, SectionForces mzSource)
        {
            return new SectionForces3D(mySource.SectionId, mySource.IsLapSection, mySource.IsEndBay, mySource.M, mzSource.M, mzSource.V, mySource.V, mzSource.P, mySource.P, 0);
        }
    }
}
