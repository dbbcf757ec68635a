using Pelvilor.CalcController.Purlins;

namespace Instances
{
    internal static class CantileverResultFactory
    {
        /// <summary>
        /// Builds a fresh summary whose thirteen values all hold the double default of zero, so a
        /// caller reading it before setting any property sees every check as 0 and IsSatisfied as
        /// true.
        /// </summary>
        public static PurlinCheckSummary Create(CantileverBeamResults results)
        {
            return new PurlinCheckSummary();
        }
    }

    /// <summary>
    /// Mutable holder of check results; every property reads or writes its own backing field with
    /// no validation or range limit, so any double, including negatives, NaN or infinity, is stored
    /// as given.
    /// </summary>
    internal sealed class PurlinCheckSummary
    {
        /// <summary>
        /// The twelve values come in pairs for Udp and Wupl, each split into span and cant entries
        /// for the ULS check, the SLS check and the deflection.
        /// </summary>
        private double _ulsCheckSpanUdp;
        private double _ulsCheckCantUdp;
        private double _slsCheckSpanUdp;
        private double _deflSpanUdp;
        private double _slsCheckCantUdp;
        private double _deflCantUdp;
        private double _ulsCheckSpanWupl;
        private double _ulsCheckCantWupl;
        private double _slsCheckSpanWupl;
        private double _deflSpanWupl;
        private double _slsCheckCantWupl;
        private double _deflCantWupl;
        /// <summary>
        /// Single value read by IsSatisfied; nothing in this class derives it from the twelve
        /// values above, so it must be set on its own.
        /// </summary>
        private double _check;

        public PurlinCheckSummary()
        {
        }

        public double UlsCheckSpanUdp
        {
            get
            {
                return _ulsCheckSpanUdp;
            }
            set
            {
                _ulsCheckSpanUdp = value;
            }
        }
        public double UlsCheckCantUdp
        {
            get
            {
                return _ulsCheckCantUdp;
            }
            set
            {
                _ulsCheckCantUdp = value;
            }
        }

        public double SlsCheckSpanUdp
        {
            get
            {
                return _slsCheckSpanUdp;
            }
            set
            {
                _slsCheckSpanUdp = value;
            }
        }

        public double DeflSpanUdp
        {
            get
            {
                return _deflSpanUdp;
            }
            set
            {
                _deflSpanUdp = value;
            }
        }

        public double SlsCheckCantUdp
        {
            get
            {
                return _slsCheckCantUdp;
            }
            set
            {
                _slsCheckCantUdp = value;
            }
        }

        public double DeflCantUdp
        {
            get
            {
                return _deflCantUdp;
            }
            set
            {
                _deflCantUdp = value;
            }
        }

        public double UlsCheckSpanWupl
        {
            get
            {
                return _ulsCheckSpanWupl;
            }
            set
            {
                _ulsCheckSpanWupl = value;
            }
        }

        public double UlsCheckCantWupl
        {
            get
            {
                return _ulsCheckCantWupl;
            }
            set
            {
                _ulsCheckCantWupl = value;
            }
        }

        public double SlsCheckSpanWupl
        {
            get
            {
                return _slsCheckSpanWupl;
            }
            set
            {
                _slsCheckSpanWupl = value;
            }
        }

        public double DeflSpanWupl
        {
            get
            {
                return _deflSpanWupl;
            }
            set
            {
                _deflSpanWupl = value;
            }
        }

        public double SlsCheckCantWupl
        {
            get
            {
                return _slsCheckCantWupl;
            }
            set
            {
                _slsCheckCantWupl = value;
            }
        }

        public double DeflCantWupl
        {
            get
            {
                return _deflCantWupl;
            }
            set
            {
                _deflCantWupl = value;
            }
        }

        public double Check
        {
            get
            {
                return _check;
            }
            set
            {
                _check = value;
            }
        }

        /// <summary>
        /// Scales Check by 1000 and the int cast truncates toward zero before comparing, so the
        /// limit is a ratio of 1.0 judged at three decimals: Check 1.0009 gives 1000.9, truncated
        /// to 1000, and passes; Check 1.0015 gives 1001 and fails; any Check at or below 1.0,
        /// including 0 and negative values, passes.
        /// </summary>
        public bool IsSatisfied => (int)(Check * 1000.0) <= 1000;
    }
}
