using System;
using AnalysisModelCreatorConnection.GenericCalculators;
using GALVENO.Services.Setup.Steel.ECEN;
using PrideZa.ConnectionBasicTypes.Data;

namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// The resistances by EN 1993-1-8: bolts (Table 3.4), fillet welds
    /// by the directional method (4.5.3.2, beta_w of Table 4.1), the concrete under base plates
    /// (6.2.5), base plates' friction (6.2.2 (6)) and the bolts' and welds' least dimensions (Table 3.3,
    /// 4.5.2). Under horizontal tying GammaMu stands for GammaM2, as in CalculatorFormulasEN.
    /// </summary>
    public class CalculatorEN : ICalculator
    {
        private readonly ISteelSetupECEN steelSetup;
        private readonly IConnectionSetup connectionSetup;
        private readonly bool horizontalTying;

        public CalculatorEN(ISteelSetupECEN steelSetup, IConnectionSetup connectionSetup, bool horizontalTying)
        {
            this.steelSetup = steelSetup;
            this.connectionSetup = connectionSetup;
            this.horizontalTying = horizontalTying;
        }

        public double GammaM2 => horizontalTying ? steelSetup.GammaMu : steelSetup.GammaM2;

        /// <summary>Ft,Rd = k2 fub As / gM2.</summary>
        public double BoltTensionResistance(BoltData boltData)
        {
            return CalculatorGeneral.BoltTensionResistance(boltData.K2, boltData.Fub, boltData.TensionArea, GammaM2, double.NaN);
        }

        /// <summary>Fv,Rd = beta_p alpha_v fub A / gM2 per shear plane.</summary>
        public double BoltShearResistance(BoltData boltData)
        {
            return GenericCalculatorEN.BoltShearResistance(boltData.TensionArea, boltData.GrossArea, boltData.Fub, GammaM2, boltData.CrossThread, boltData.GradeName, boltData.Betap);
        }

        /// <summary>Bp,Rd = 0.6 pi dm tp fu / gM2.</summary>
        public double BoltPunchingResistance(double plateFu, double th, double dm)
        {
            return 0.6 * Math.PI * dm * th * plateFu / GammaM2;
        }

        /// <summary>Fb,Rd = k1 alpha_b fu d t / gM2.</summary>
        public double BoltBearingResistance(BearingData bearingData)
        {
            return bearingData.K1 * bearingData.Alpha_b * bearingData.Fu * bearingData.D_fbrd * bearingData.Th_fbrd / GammaM2;
        }

        /// <summary>Fv,Ed / Fv,Rd + Ft,Ed / (1.4 Ft,Rd).</summary>
        public double InteractionTensionShear(double fved, double fvrd, double fted, double ftrd)
        {
            return fved / fvrd + fted / (1.4 * ftrd);
        }

        /// <summary>beta_w by the weaker joined part's fu (Table 4.1: S235 0.8, S275 0.85, S355 0.9, higher 1.0).</summary>
        public double WeldCorrelationFactor(double fu)
        {
            if (fu <= 3.6e8)
            {
                return 0.8;
            }
            if (fu <= 4.3e8)
            {
                return 0.85;
            }
            return fu <= 5.1e8 ? 0.9 : 1.0;
        }

        /// <summary>fu / (beta_w gM2), against sqrt(sigma_perp^2 + 3 (tau_perp^2 + tau_par^2)).</summary>
        public double WeldEquivalentStressResistance(double fu)
        {
            return fu / (WeldCorrelationFactor(fu) * GammaM2);
        }

        /// <summary>0.9 fu / gM2, against sigma_perp.</summary>
        public double WeldPerpendicularStressResistance(double fu)
        {
            return 0.9 * fu / GammaM2;
        }

        /// <summary>beta_j, 2/3 where the grout is at most 0.2 of the plate's least width and as strong as the block (6.2.5 (7)).</summary>
        public double ConcreteJointCoefficient()
        {
            return 2.0 / 3.0;
        }

        /// <summary>kj = min(sqrt(Ac1 / Ac0), 3) of the contact area Ac0 and the supporting area Ac1 (EN 1992-1-1 6.7).</summary>
        public double ConcreteConcentrationFactor(double contactArea, double supportingArea)
        {
            return Math.Min(Math.Sqrt(supportingArea / contactArea), 3.0);
        }

        /// <summary>fjd = beta_j kj alpha_cc fck / gamma_c.</summary>
        public double ConcreteBearingStrength(double fck, double kj)
        {
            return ConcreteJointCoefficient() * kj * connectionSetup.AlphaCC * fck / connectionSetup.GammaC;
        }

        /// <summary>Ff,Rd = Cf,d Nc,Ed, with the setup's friction coefficient; no friction under tension.</summary>
        public double BasePlateFrictionResistance(double compression)
        {
            return connectionSetup.FrictionCoefficient * Math.Max(0.0, compression);
        }

        /// <summary>Table 3.3: e1, e2 at least 1.2 d0, p1 at least 2.2 d0, p2 at least 2.4 d0 (a zero or unknown distance is none).</summary>
        public bool BoltDistancesSatisfied(double d0, double e1, double e2, double p1, double p2)
        {
            return Least(e1, 1.2 * d0) && Least(e2, 1.2 * d0) && Least(p1, 2.2 * d0) && Least(p2, 2.4 * d0);
        }

        /// <summary>4.5.2: a throat of at least 3 mm, a length of at least 30 mm and 6 throats.</summary>
        public bool WeldDimensionsSatisfied(double throat, double length)
        {
            return throat >= 0.003 && length >= Math.Max(0.03, 6.0 * throat);
        }

        private static bool Least(double distance, double limit)
        {
            return double.IsNaN(distance) || distance <= 0.0 || distance >= limit;
        }
    }
}
