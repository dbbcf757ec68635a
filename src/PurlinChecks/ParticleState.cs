/*
 * Holds paired ky_θ and kE_θ arrays, three zero entries each unless replaced, and copies the pair
 * at one index into a ProfileCheckCalculator3.
 */
namespace PurlinChecks {
internal class ParticleState {
	double[] kyThetaValues;
	double[] kEThetaValues;
#region Constructors

internal ParticleState()
{
	this.kyThetaValues = new double[3];
	this.kEThetaValues = new double[3];
}

#endregion
#region Properties

internal double[] ky_θ {
	get {
		return this.kyThetaValues;
	}
	set {
		this.kyThetaValues = value;
	}
}
internal double[] kE_θ {
	get {
		return this.kEThetaValues;
	}
	set {
		this.kEThetaValues = value;
	}
}

#endregion
#region Public methods

/// <summary>
/// The index must be valid for both arrays, and the setters can swap in arrays of other lengths.
/// </summary>
public void CopyEntry(ProfileCheckCalculator3 calculator, int index)
{
	calculator.ky_θ = this.ky_θ[index];
	calculator.kE_θ = this.kE_θ[index];
}

#endregion
}
}
