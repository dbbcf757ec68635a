/*
 * Wraps one distributed force as a view-model with change notification, and converts it back to a
 * DistributedForce with ToLoadForce. Each setter stores the value and raises PropertyChanged only
 * when the new value differs from the stored one, so assigning the same value again is silent.
 * Index exists only on this wrapper: it never comes from the source and is not written back.
 */
using MyToolkit.Model;
using Pelvilor.DataModel.MezzanineFloors;

namespace Pelvilor.MezzanineFloors.LoadForces;
public class DistributedForcesViewModel : ObservableObject
{
	/// <summary>
	/// A new row starts with Dx1 0.3 and Dx2 1. The scene drawing reads Dx1 as the gap before the
	/// load and Dx2 as its length. The three load values stay 0.
	/// </summary>
	public DistributedForcesViewModel()
	{
		Dx1 = 0.3;
		Dx2 = 1;
	}

	/// <summary>
	/// Index comes from the caller and not from source. The five remaining values are copied
	/// through the setters.
	/// </summary>
	public DistributedForcesViewModel(int index, DistributedForce source)
	{
		Index = index;

		Dx1 = source.Dx1;
		Dx2 = source.Dx2;

		ValuePermanent = source.ValuePermanent;
		ValueSupplementary = source.ValueSupplementary;
		ValueImposed = source.ValueImposed;
	}

	private double _ValuePermanent;
	private double _ValueSupplementary;
	private double _ValueImposed;
	private double _Dx1;
	private double _Dx2;


	private int _index;

	public int Index
	{
		get => _index;
		set
		{
			if (_index != value)
			{
				_index = value;
				RaisePropertyChanged(nameof(Index));
			}
		}
	}
	public double ValuePermanent
	{
		get => _ValuePermanent;
		set
		{
			if (_ValuePermanent != value)
			{
				_ValuePermanent = value;
				RaisePropertyChanged(nameof(ValuePermanent));
			}
		}
	}

	public double ValueSupplementary
	{
		get => _ValueSupplementary;
		set
		{
			if (_ValueSupplementary != value)
			{
				_ValueSupplementary = value;
				RaisePropertyChanged(nameof(ValueSupplementary));
			}
		}
	}

	public double ValueImposed
	{
		get => _ValueImposed;
		set
		{
			if (_ValueImposed != value)
			{
				_ValueImposed = value;
				RaisePropertyChanged(nameof(ValueImposed));
			}
		}
	}
	public double Dx1
	{
		get => _Dx1;
		set
		{
			if (_Dx1 != value)
			{
				_Dx1 = value;
				RaisePropertyChanged(nameof(Dx1));
			}
		}
	}

	public double Dx2
	{
		get => _Dx2;
		set
		{
			if (_Dx2 != value)
			{
				_Dx2 = value;
				RaisePropertyChanged(nameof(Dx2));
			}
		}
	}
	/// <summary>
	/// Builds a fresh DistributedForce on each call with the current values. Index is dropped, so
	/// two calls give separate objects with equal contents.
	/// </summary>
	public DistributedForce ToLoadForce()
	{
		return new DistributedForce()
		{
			Dx1 = Dx1,
			Dx2 = Dx2,
			ValuePermanent = ValuePermanent,
			ValueSupplementary = ValueSupplementary,
			ValueImposed = ValueImposed
		};
	}
}
