using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Connections.Data;
using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Check of one weld of a connection.
    /// </summary>
    public class WeldCheckResData : BaseCheckResData
    {
        public double GammaM2 { get; set; }

        public double GammaMfi { get; set; }

        public bool BaseMetalCapacity { get; set; }

        public double BetaW { get; set; }

        public double DesignedThickness { get; set; }

        public IList<string> DetailingErrorsInfo { get; set; }

        public double EquivalentStressResistance { get; set; }

        public bool FireDesign { get; set; }

        public double Fn { get; set; }

        public double Fuw { get; set; }

        public bool IsButtWeld { get; set; }

        public bool IsHorizontalTying { get; set; }

        public string JoinedItemName { get; set; }

        public double LegSize { get; set; }

        public double Length { get; set; }

        public double LengthElem { get; set; }

        public double LengthElemReduced { get; set; }

        public double MaterialFu { get; set; }

        public string MaterialName { get; set; }

        public double MaxEquivalentStress { get; set; }

        public double Rnd { get; set; }

        public double SigmaPerpendicular { get; set; }

        public double SigmaPerpendicularResistance { get; set; }

        public double Taux { get; set; }

        public double Tauy { get; set; }

        public double UnityCheckBaseMetal { get; set; }

        public double UnityCheckStress { get; set; }

        public double UnityCheckWeld { get; set; }

        public WeldCheckMethodHK WeldCheckMethodHK { get; set; }

        public WeldTypeCode WeldType2 { get; set; }

        public bool WeldWithContact { get; set; }

        public double kwTheta { get; set; }

        public double WeldResistance { get; set; }

        /// <summary>
        /// The welds (their ids) that this result stands for, and the ids their analysis elements'
        /// results stand under.
        /// </summary>
        public IList<int> Items { get; set; } = new List<int>();

        public IList<int> StructItems { get; set; } = new List<int>();

        /// <summary>
        /// The weld's stresses at its nodes, by analysis element id and node in order along the weld:
        /// sigma_perp, tau_perp, tau_par, the contact stress and the equivalent stress (Pa).
        /// </summary>
        public IDictionary<int, IDictionary<int, float[]>> ForcesAllItems { get; set; } = new Dictionary<int, IDictionary<int, float[]>>();

        /// <summary>
        /// The equivalent stress along the weld: points (distance, stress).
        /// </summary>
        public IList<double[]> WeldStressDiagram { get; set; } = new List<double[]>();

        /// <summary>
        /// Copies every property of a weld's result onto another (a report's adapter of it).
        /// </summary>
        public static void Copy(WeldCheckResData from, WeldCheckResData to)
        {
            foreach (var property in typeof(WeldCheckResData).GetProperties())
            {
                if (property.CanRead && property.CanWrite)
                {
                    property.SetValue(to, property.GetValue(from));
                }
            }
        }

        public double BaseMetalResistance { get; set; }
    }
}
