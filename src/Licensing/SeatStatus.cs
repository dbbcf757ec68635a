/*
 * Exposes a seat token's validity dates and its reserved features, converting the features once at
 * construction and reading the dates from the token on each access.
 */
using System;
using System.Collections.Generic;
using PrideZa.License.Seat;

namespace Licensing;

internal class SeatStatus : ISeatStatus
{
	private readonly List<IFeature> reservedFeatures;

	private readonly SeatToken seatToken;

	private SeatStatus()
	{
	}

	public SeatStatus(SeatToken seatToken)
	{
		this.seatToken = seatToken;
		// Converted once here, so ReservedFeatures returns this same list on every call.
		reservedFeatures = FeatureConverter.ToFeatures(seatToken.ReservedFeatures);
	}

	public List<IFeature> ReservedFeatures
	{
		get { return reservedFeatures; }
	}

	public DateTime ValidFrom
	{
		get { return seatToken.ValidFrom; }
	}

	public DateTime ValidTo
	{
		get { return seatToken.ValidTo; }
	}
}
