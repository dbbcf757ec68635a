using CI.Common;
using CI.Geometry2D;
using GALVENO.Services.Steel.FireDesign;
using ITemperatureCurve2D = SyneLin.ConnectionCalculator.FireDesign.ITemperatureCurve2D;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.American;
using CI.StructModel.Libraries.Material.Canada;
using CI.StructModel.Libraries.Material.ECEN;
using System;

namespace PrideZa.ConnectionChecks.Service.SteelFire
{
	/// <summary>
	/// Class implementing IBoltStrategy
	/// </summary>
	/// <seealso cref="CI.Services.Steel.FireDesign.IBoltStrategy" />
	public class BoltStrategyECEN : IBoltStrategy
	{
		/// <summary>
		/// Gets the bolt kb theta.
		/// </summary>
		/// <param name="temperature">The temperature.</param>
		/// <returns>System.Double.</returns>
		public double GetBoltkbTheta(double temperature)
		{
			// kb,θ is the factor that bolt strength is multiplied by at the given temperature. For
			// example, a factor of 0.5 turns a bolt strength of 800 MPa into 400 MPa.
			return MatFireDegradECEN.GetBoltFireDegradECEN(temperature);
		}
	}

	/// <summary>
	/// Class implementing IBoltStrategy
	/// </summary>
	/// <seealso cref="CI.Services.Steel.FireDesign.IBoltStrategy" />
	public class BoltStrategyAISC : IBoltStrategy
	{
		/// <summary>
		/// Gets the bolt kb theta.
		/// </summary>
		/// <param name="temperature">The temperature.</param>
		/// <returns>System.Double.</returns>
		public double GetBoltkbTheta(double temperature)
		{
			return MatFireDegradAISC.GetBoltFireDegradAISC(temperature);
		}
	}

	/// <summary>
	/// Class implementing IBoltStrategy
	/// </summary>
	/// <seealso cref="CI.Services.Steel.FireDesign.IBoltStrategy" />
	public class BoltStrategyCSA : IBoltStrategy
	{
		/// <summary>
		/// Gets the bolt kb theta.
		/// </summary>
		/// <param name="temperature">The temperature.</param>
		/// <returns>System.Double.</returns>
		public double GetBoltkbTheta(double temperature)
		{
			return MatFireDegradCAN.GetBoltFireDegradCSA(temperature);
		}
	}

	/// <summary>
	/// Class implementing IBoltStrategy
	/// </summary>
	/// <seealso cref="CI.Services.Steel.FireDesign.IBoltStrategy" />
	public class BoltStrategyNoFireDesign : IBoltStrategy
	{
		/// <summary>
		/// Gets the bolt kb theta.
		/// </summary>
		/// <param name="temperature">The temperature.</param>
		/// <returns>System.Double.</returns>
		public double GetBoltkbTheta(double temperature)
		{
			// A factor of 1 leaves bolt strength unchanged; this is the strategy used when fire
			// design is off.
			return 1;
		}
	}

	/// <summary>
	/// Class implementing IPlateStrategy
	/// </summary>
	/// <seealso cref="CI.Services.Steel.FireDesign.IPlateStrategy" />
	public class PlateStrategyECEN : IPlateStrategy
	{
		/// <summary>
		/// Gets the platekyTheta.
		/// </summary>
		/// <param name="temperature">The temperature.</param>
		/// <returns>System.Double.</returns>
		public double GetPlatekyTheta(double temperature)
		{
			// Only fyTheta, the yield-strength reduction, is returned. The other three outputs are
			// required by the call but discarded.
			double fyTemp;
			double fyTheta;
			double factorSlope;
			double cTheta;
			MatFireDegradECEN.GetSteelPlateThermalStressStrainReductionFactorsEN(temperature, out fyTemp, out fyTheta, out factorSlope, out cTheta);
			return fyTheta;
		}

		/// <summary>
		/// Gets the SteelFireDesign non-linear curve.
		/// </summary>
		/// <param name="temperature">The temperature.</param>
		/// <param name="matSteel">The mat steel.</param>
		/// <param name="gammaMfi">The gamma mfi.</param>
		/// <returns>TemperatureCurve2D.</returns>
		public ITemperatureCurve2D GetSteelPlatesFireDesignNonLinMatDegradCurve(double temperature, IMatSteel matSteel, double gammaMfi)
		{
			// gammaMfi is passed as the material safety factor used to build the degraded
			// stress-strain curve.
			return MatFireDegradECEN.GetSteelMaterialFireDegradECEN(temperature, matSteel, gammaMfi);
		}
	}

	/// <summary>
	/// Class implementing IPlateStrategy
	/// </summary>
	/// <seealso cref="CI.Services.Steel.FireDesign.IPlateStrategy" />
	public class PlateStrategyAISC : IPlateStrategy
	{
		/// <summary>
		/// Gets the platekyTheta.
		/// </summary>
		/// <param name="temperature">The temperature.</param>
		/// <returns>System.Double.</returns>
		public double GetPlatekyTheta(double temperature)
		{
			double fyTemp;
			double fyTheta;
			double factorSlope;
			double cTheta;
			MatFireDegradAISC.GetSteelThermalStressStrainReductionFactorsAISC(temperature, out fyTemp, out fyTheta, out factorSlope, out cTheta);
			return fyTheta;
		}

		/// <summary>
		/// Gets the SteelFireDesign non-linear curve.
		/// </summary>
		/// <param name="temperature">The temperature.</param>
		/// <param name="matSteel">The mat steel.</param>
		/// <param name="safetyFactor">The gamma mfi.</param>
		/// <returns>TemperatureCurve2D.</returns>
		public ITemperatureCurve2D GetSteelPlatesFireDesignNonLinMatDegradCurve(double temperature, IMatSteel matSteel, double safetyFactor)
		{
			return MatFireDegradAISC.GetSteelMaterialFireDegradAISC(temperature, matSteel, safetyFactor);
		}
	}

	/// <summary>
	/// Class implementing IPlateStrategy
	/// </summary>
	/// <seealso cref="CI.Services.Steel.FireDesign.IPlateStrategy" />
	public class PlateStrategyCSA : IPlateStrategy
	{
		/// <summary>
		/// Gets the platekyTheta.
		/// </summary>
		/// <param name="temperature">The temperature.</param>
		/// <returns>System.Double.</returns>
		public double GetPlatekyTheta(double temperature)
		{
			double fyTemp;
			double fyTheta;
			double factorSlope;
			double cTheta;
			MatFireDegradCAN.GetSteelThermalStressStrainReductionFactorsCSA(temperature, out fyTemp, out fyTheta, out factorSlope, out cTheta);
			return fyTheta;
		}

		/// <summary>
		/// Gets the SteelFireDesign non-linear curve.
		/// </summary>
		/// <param name="temperature">The temperature.</param>
		/// <param name="matSteel">The mat steel.</param>
		/// <param name="safetyFactor">The gamma mfi.</param>
		/// <returns>TemperatureCurve2D.</returns>
		public ITemperatureCurve2D GetSteelPlatesFireDesignNonLinMatDegradCurve(double temperature, IMatSteel matSteel, double safetyFactor)
		{
			return MatFireDegradCAN.GetMaterialFireDegradCSA(temperature, matSteel, safetyFactor);
		}
	}

	/// <summary>
	/// Class implementing IPlateStrategy
	/// </summary>
	/// <seealso cref="CI.Services.Steel.FireDesign.IPlateStrategy" />
	public class PlateStrategyNoFireDesign : IPlateStrategy
	{
		/// <summary>
		/// Gets the platekyTheta.
		/// </summary>
		/// <param name="temperature">The temperature.</param>
		/// <returns>System.Double.</returns>
		public double GetPlatekyTheta(double temperature)
		{
			// A factor of 1 leaves plate yield strength unchanged.
			return 1;
		}

		/// <summary>
		/// Gets the SteelFireDesign non-linear curve.
		/// </summary>
		/// <param name="temperature">The temperature.</param>
		/// <param name="matSteel">The mat steel.</param>
		/// <param name="safetyFactor">The gamma mfi.</param>
		/// <returns>TemperatureCurve2D.</returns>
		public ITemperatureCurve2D GetSteelPlatesFireDesignNonLinMatDegradCurve(double temperature, IMatSteel matSteel, double safetyFactor)
		{
			// Returns no curve at all, so callers of this method must cope with null when fire
			// design is off.
			return null;
		}
	}

	/// <summary>
	/// Forwards each request to the bolt, weld or plate strategy it was built with. The chosen
	/// combination decides which design rules apply, or none.
	/// </summary>
	public class SteelFireDesign : ISteelFireDesign
	{
		/// <summary>
		/// Gets the fire bolt.
		/// </summary>
		/// <value>The fire bolt.</value>
		public IBoltStrategy FireBolt { get; }

		/// <summary>
		/// Gets the fire weld.
		/// </summary>
		/// <value>The fire weld.</value>
		public IWeldStrategy FireWeld { get; }

		/// <summary>
		/// Gets the fire plate.
		/// </summary>
		/// <value>The fire plate.</value>
		public IPlateStrategy FirePlate { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="SteelFireDesign"/> class.
		/// </summary>
		public SteelFireDesign()
		{
			// The default combination applies no fire reduction: every factor is 1 and the plate
			// curve is null.
			this.FireBolt = new BoltStrategyNoFireDesign();
			this.FireWeld = new WeldStrategyNoFireDesign();
			this.FirePlate = new PlateStrategyNoFireDesign();
		}

		/// <summary>
		/// Strategies are stored as given, without checks. A null strategy fails on the first call
		/// that uses it.
		/// </summary>
		public SteelFireDesign(IBoltStrategy boltStrategy, IWeldStrategy weldStrategy, IPlateStrategy plateStrategy)
		{
			this.FireBolt = boltStrategy;
			this.FireWeld = weldStrategy;
			this.FirePlate = plateStrategy;
		}

		/// <summary>
		/// Gets the bolt kb Theta.
		/// </summary>
		/// <param name="temperature">The temperature.</param>
		/// <returns>System.Double.</returns>
		public double GetBoltkbTheta(double temperature)
		{
			return this.FireBolt.GetBoltkbTheta(temperature);
		}

		/// <summary>
		/// Gets the weld kw Theta.
		/// </summary>
		/// <param name="temperature">The temperature.</param>
		/// <returns>System.Double.</returns>
		public double GetWeldkwTheta(double temperature)
		{
			return FireWeld.GetWeldkwTheta(temperature);
		}

		/// <summary>
		/// Gets the platekyTheta.
		/// </summary>
		/// <param name="temperature">The temperature.</param>
		/// <returns>System.Double.</returns>
		public double GetPlatekyTheta(double temperature)
		{
			return FirePlate.GetPlatekyTheta(temperature);
		}

		/// <summary>
		/// Gets the SteelFireDesign non-linear curve.
		/// </summary>
		/// <param name="temperature">The temperature.</param>
		/// <param name="matSteel">The mat steel.</param>
		/// <param name="safetyFactor">The gamma mfi.</param>
		/// <returns>TemperatureCurve2D.</returns>
		public ITemperatureCurve2D GetSteelPlatesFireDesignNonLinMatDegradCurve(double temperature, IMatSteel matSteel, double safetyFactor)
		{
			return FirePlate.GetSteelPlatesFireDesignNonLinMatDegradCurve(temperature, matSteel, safetyFactor);
		}
	}

	/// <summary>
	/// Class implementing IWeldStrategy
	/// </summary>
	/// <seealso cref="CI.Services.Steel.FireDesign.IWeldStrategy" />
	public class WeldStrategyECEN : IWeldStrategy
	{
		/// <summary>
		/// kw,θ is the factor weld strength is multiplied by at the given temperature, under the
		/// European rules.
		/// </summary>
		public double GetWeldkwTheta(double temperature)
		{
			return MatFireDegradECEN.GetWeldFireDegradECEN(temperature);
		}
	}

	/// <summary>
	/// Class implementing IWeldStrategy
	/// </summary>
	/// <seealso cref="CI.Services.Steel.FireDesign.IWeldStrategy" />
	public class WeldStrategyNoFireDesign : IWeldStrategy
	{
		public double GetWeldkwTheta(double temperature)
		{
			// A factor of 1.0 leaves weld strength unchanged.
			return 1.0;
		}
	}
}
