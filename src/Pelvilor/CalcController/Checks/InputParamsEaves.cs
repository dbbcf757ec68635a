/*
 * Extends the shared check inputs with extra slots for a special case and two further cases, each
 * held three ways: a float list, a CombinationCritical object and a double value. The list and
 * object slots start null and the doubles start at zero. Neither constructor sets them, so callers
 * must fill them after construction.
 */
namespace Pelvilor.CalcController.Checks
{
    using System.Collections.Generic;
    using Pelvilor.DataModel;

    public class InputParamsEaves : InputParams
    {
        public InputParamsEaves()
            : base()
        {
        }

        /// <summary>
        /// Forwards every argument to the base constructor unchanged and inserts a fixed false
        /// between psi0 and loads4combi, so callers of this type cannot choose that flag.
        /// </summary>
        public InputParamsEaves(IDictionary<TypeOfLoadCase, double> loads, double loadWidth, IList<CombinationCritical> combinations,
            double deflectionLimit, double deflectionLimit2, double ned, float psi0, IDictionary<TypeOfLoadCase, double> loads4combi)
            : base(loads, loadWidth, combinations, deflectionLimit, deflectionLimit2, ned, psi0, false, loads4combi)
        {
        }

        /// <summary>
        /// Null until assigned, so readers must check for null before use.
        /// </summary>
        public IList<float> CombiDownloadDesignSpecial { get; set; } = null;

        public IList<float> CombiDownloadDesignAcc1 { get; set; } = null;

        public IList<float> CombiDownloadDesignAcc2 { get; set; } = null;

        public IList<float> CombiUpliftDesignAcc1 { get; set; } = null;

        public IList<float> CombiUpliftDesignAcc2 { get; set; } = null;

        public IList<float> CombiDownloadCharSpecial { get; set; } = null;

        /// <summary>
        /// Each slot with the New suffix sits beside a float list of the same base name. The class
        /// keeps no link between the two, so setting one leaves the other as it was.
        /// </summary>
        public CombinationCritical CombiDownloadDesignSpecialNew { get; set; } = null;

        public CombinationCritical CombiDownloadDesignAcc1New { get; set; } = null;

        public CombinationCritical CombiDownloadDesignAcc2New { get; set; } = null;

        public CombinationCritical CombiUpliftDesignAcc1New { get; set; } = null;

        public CombinationCritical CombiUpliftDesignAcc2New { get; set; } = null;

        public CombinationCritical CombiDownloadCharSpecialNew { get; set; } = null;

        /// <summary>
        /// Plain doubles read 0 until set, and nothing here ties them to the lists or combinations
        /// above.
        /// </summary>
        public double QddSpecial { get; set; }

        public double QddAcc1 { get; set; }

        public double QddAcc2 { get; set; }

        public double QudAcc1 { get; set; }

        public double QudAcc2 { get; set; }

        public double QddSpecialChar { get; set; }
    }
}
