/*
 * Draws a bolt that picks its washer sizes and draw strategy from whether timber plates are among
 * its connected parts. The constructor scans ConnectedParts once and caches three flags that the
 * getters read. ConnectedParts must hold at least one part, because First and Last throw on an
 * empty sequence.
 */
using CI.GraphicModel.Strategy.PointStrategy;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Model;
using System;
using System.Linq;

namespace SyneLin.ConnectionPresenter
{
	public class BoltPresenter : ConnectorPresenter
	{
		/// <summary>
		/// These flags are set only in the constructor, so later changes to the parts are not seen.
		/// </summary>
		private bool throughBolt = false;
		private bool firstTimber = false;
		private bool lastTimber = false;

		public BoltPresenter(IConnectionPresenterSetup connectionPresentSetup, BoltVM boltVM) : base(connectionPresentSetup, boltVM)
		{
			if (boltVM.Grid.ConnectedParts.Any(prt => prt.Plate.Material is IMatTimber))
				throughBolt = true;

			if (boltVM.Grid.ConnectedParts.First().Plate.Material is IMatTimber)
				firstTimber = true;

			if (boltVM.Grid.ConnectedParts.Last().Plate.Material is IMatTimber)
				lastTimber = true;
		}

		public override double HeadWasherDimension
		{
			get
			{
				if (firstTimber)
				{
					// A timber washer is 2.5 times the shank radius plus 0.0005. For example,
					// radius 0.008 gives 0.0205.
					return ShankRadius * 2.5 + 0.0005;
				}
				return base.HeadWasherDimension;
			}
		}


		public override double EndWasherDimension
		{
			get
			{
				if (lastTimber)
				{
					return ShankRadius * 2.5 + 0.0005;
				}

				return base.EndWasherDimension;
			}
		}

		public override Enum TypeStrategy
		{
			get
			{
				// A single timber part anywhere in the stack switches to the through-timber
				// strategy.
				if (throughBolt)
					return PointStrategyTypes.BoltThroughTimber;

				return base.TypeStrategy;
			}
		}


	}
}
