/*
 * Copies bolt, anchor and weld check inputs and partial safety factors onto result objects. Apart
 * from one product of two gamma factors, it only assigns fields. steelSetup supplies GammaMfi, and
 * through Gamma() it also supplies the resistance factor, chosen once by the horizontal-tying flag
 * given to the constructor. Several setters write the same fields (SlottedHole, GammaC, Vrks,
 * Vrks_k, Vrks_gammaMs), so when more than one runs on one result object, the last call wins.
 */
using GALVENO.Services.Setup.Steel.ECEN;
using SyneLin.ConnectionCalculator;

namespace ConModeler.ConnectionPlugIn
{
	public class CalculatorFormulasEN : ICalculatorFormulas
	{
		protected ISteelSetupECEN steelSetup;
        /// <summary>
        /// Fixed at construction; it decides which factor Gamma() returns for both bolt and weld
        /// results.
        /// </summary>
        private bool isHorizontalTying;

        public CalculatorFormulasEN(ISteelSetupECEN steelSetup, bool isHorizontalTying)
		{
			this.steelSetup = steelSetup;
            this.isHorizontalTying = isHorizontalTying;
        }

		/// <summary>
		/// Collects bolt material, area and factor data; the shear area and alfa_v come from helper
		/// calls rather than stored values.
		/// </summary>
		public void SetFormulasBoltTensionShear(BoltCheckResData boltCheckResData, BoltData boltData)
		{
			boltCheckResData.Fub = boltData.Fub;
			boltCheckResData.A_ftrd = boltData.TensionArea;
			boltCheckResData.A_fvrd = boltData.GetShearArea();
			boltCheckResData.K2 = boltData.K2;
			boltCheckResData.Alfa_v = CalculatorGeneral.GetAlfav(boltData.GradeName, boltData.CrossThread);

			// GammaM2 here receives whichever factor Gamma() selects, so with horizontal tying it
			// actually holds GammaMu.
			boltCheckResData.GammaM2 = Gamma();
			boltCheckResData.GammaMfi = steelSetup.GammaMfi;

			boltCheckResData.DecreaseFtrd = boltData.DecreaseFtrd;
			boltCheckResData.Betap = boltData.Betap;
		}

		public void SetFormulasDataPunching(BoltCheckResData boltCheckResData, double plateFu, double th, double dm)
		{
			boltCheckResData.Fu_Bprd = plateFu;
			boltCheckResData.Tp_Bprd = th;
			boltCheckResData.Dm_Bprd = dm;
		}

		public void SetFormulasDataBearing(BoltCheckResData boltCheckResData, BearingData bearingData)
		{
			boltCheckResData.D_fbrd = bearingData.D_fbrd;
			boltCheckResData.BoreHoleDiameter = bearingData.d0;
			boltCheckResData.Th_fbrd = bearingData.Th_fbrd;
			boltCheckResData.K1 = bearingData.K1;
			boltCheckResData.Alpha_b = bearingData.Alpha_b;
			boltCheckResData.Fu_bearing = bearingData.Fu;
			// Also written by SetFormulaDataFriction; calling both leaves the value of the later
			// call.
			boltCheckResData.SlottedHole = bearingData.SlottedHole;
			boltCheckResData.Kt = bearingData.Kt;
			boltCheckResData.BearingEdgeDist_e1_EN = bearingData.BearingEdgeDist_e1_EN;
			boltCheckResData.BearingEdgeDist_e2_EN = bearingData.BearingEdgeDist_e2_EN;
			boltCheckResData.BearingInterDist_p1_EN = bearingData.BearingInterDist_p1_EN;
			boltCheckResData.BearingInterDist_p2_EN = bearingData.BearingInterDist_p2_EN;
			boltCheckResData.ApplyBearingCheck = bearingData.ApplyBearingCheck;
		}

		public void SetFormulaDataFriction(BoltCheckResData boltCheckResData, double fpc, double gammM3, bool slottedHole, double ny)
		{
			boltCheckResData.Fpc = fpc;
			boltCheckResData.GammaM3 = gammM3;
			boltCheckResData.Ny = ny;
			boltCheckResData.SlottedHole = slottedHole;
		}

		public void SetFormulaDataAnchor(BoltCheckResData boltCheckResData, AnchorCalculation anchorCalculation)
		{
			boltCheckResData.Acn = anchorCalculation.Acn;
			boltCheckResData.Ac0 = anchorCalculation.Ac0;
			boltCheckResData.N0rkc = anchorCalculation.N0rkc;
			boltCheckResData.Psis = anchorCalculation.Psis;
			boltCheckResData.GammaC = anchorCalculation.GammaC;
			boltCheckResData.GammaInstN = anchorCalculation.GammaInstN;
			// The result's Nrkc0 is taken from NrkcRare, not from N0rkc, which goes to its own
			// field above.
			boltCheckResData.Nrkc0 = anchorCalculation.NrkcRare; 
			boltCheckResData.Heff = anchorCalculation.Heff;
		}

		/// <summary>
		/// Stores shear data without a lever arm: Grouting is set false, whereas
		/// SetFormulaDataAnchorShearArm sets it true.
		/// </summary>
		public void SetFormulaDataAnchorShear(BoltCheckResData boltCheckResDataTemp, double vrk, double k, double fu, double ass, double gammaMsShear)
		{
			boltCheckResDataTemp.Vrks = vrk;
			boltCheckResDataTemp.Vrks_k = k;
			boltCheckResDataTemp.Vrks_as = ass;
			boltCheckResDataTemp.Vrks_fuk = fu;
			boltCheckResDataTemp.Vrks_gammaMs = gammaMsShear;

			boltCheckResDataTemp.Grouting = false;
			boltCheckResDataTemp.AnchorShear = true;
		}

		/// <summary>
		/// Unlike SetFormulaDataAnchorShear, this does not touch Vrks_k, Vrks_as or Vrks_fuk, so
		/// any values already on the object stay.
		/// </summary>
		public void SetFormulaDataAnchorShearArm(BoltCheckResData boltCheckResDataTemp, double vrk, double alfaM, double mrks, double leverArm, double gammaMsShear)
		{
			boltCheckResDataTemp.Vrks = vrk;
			boltCheckResDataTemp.Vrks_Mrks = mrks;
			boltCheckResDataTemp.Vrks_alfaM = alfaM;
			boltCheckResDataTemp.Vrks_gammaMs = gammaMsShear;
			boltCheckResDataTemp.Vrks_l = leverArm;

			boltCheckResDataTemp.Grouting = true;
			boltCheckResDataTemp.AnchorShear = true;
		}

		public void SetFormulasWelds(WeldCheckResData weldResData)
		{
			weldResData.GammaM2 = Gamma();
			weldResData.GammaMfi = steelSetup.GammaMfi;
		}

		/// <summary>
		/// GammaC overwrites the value SetFormulaDataAnchor may have stored.
		/// </summary>
		public void SetGamma(BoltCheckResData boltCheckResDataTemp, double gammaInst, double gammac)
		{
			boltCheckResDataTemp.GammaC = gammac;
			boltCheckResDataTemp.GammaInstV = gammaInst;
			// The combined factor is the product, for example 1.2 × 1.5 = 1.8.
			boltCheckResDataTemp.Vrk_gammaMc = gammaInst * gammac;
		}

		public void SetAnchorInteraction(BoltCheckResData boltCheckResDataTemp, double betaN, double betaV, double alfa)
		{
			boltCheckResDataTemp.Interaction_BetaN = betaN;
			boltCheckResDataTemp.Interaction_BetaV = betaV;
			boltCheckResDataTemp.Interaction_Alfa = alfa;
		}

		/// <summary>
		/// Only the v0rkc, area and psi values are stored on the result.
		/// </summary>
		public void SetFormulaDataConcreteEdgeFailure(BoltCheckResData boltCheckResDataTemp, double v0rkc, double acv, double a0cv, double psisv, double psihv, double psievc, double psiav, double dnom, double length, double c)
		{
			boltCheckResDataTemp.v0rkc = v0rkc;
			boltCheckResDataTemp.acv = acv;
			boltCheckResDataTemp.a0cv = a0cv;
			boltCheckResDataTemp.psisv = psisv;
			boltCheckResDataTemp.psihv = psihv;
			boltCheckResDataTemp.psievc = psievc;
			boltCheckResDataTemp.psiav = psiav;
		}

		public void SetFormulaDataConcretePryOutfailure(BoltCheckResData boltCheckResDataTemp, double vrkcp, double k, double nrkc_cp)
		{
			boltCheckResDataTemp.vrkcp = vrkcp;
			// Shares Vrks_k with SetFormulaDataAnchorShear, so the later of the two calls decides
			// its value.
			boltCheckResDataTemp.Vrks_k = k;
			boltCheckResDataTemp.Nrkc_cp = nrkc_cp;
		}

		public void InteractionTensionShear(BoltCheckResData boltCheckResDataTemp, double fved, double fvrd, double fted, double ftrd, BoltData boltData)
		{
		}

		/// <summary>
		/// Returns steelSetup.GammaMu when isHorizontalTying is true, otherwise steelSetup.GammaM2;
		/// it is read on every call, so a change in steelSetup shows up in later results.
		/// </summary>
		protected double Gamma()
		{
			if (isHorizontalTying)
			{
				return steelSetup.GammaMu;
			}

			return steelSetup.GammaM2;
		}
	}
}
