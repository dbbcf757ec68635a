using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Licensing
{
	internal static class FeatureConverter
	{
		private static readonly IIdeaLogger logger = IdeaLogger.GetLogger("FeatureExtensions", LoggerCreationOptions.PrideZaLogsOrEmptyLoggerForTest);
		public static List<IFeature> ToFeatures(this List<FeatureId> featureIds)
		{
			return featureIds.Select(id =>
			{
				try
				{
					return FeatureFactory.Create(id);
				}
				catch (Exception e)
				{
					logger.Error("Unable to create FeatureId: " + id, e);
					return null;
				}
			}).Where(f => f != null).ToList();
		}
	}
}
