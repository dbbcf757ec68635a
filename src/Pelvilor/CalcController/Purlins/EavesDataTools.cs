/*
 * Extension methods that resolve EavesData inputs for purlin checks. Deflection limits come from
 * the referenced same-span data when that is set, otherwise from the eaves' own values. Wall load,
 * wind width and cladding height are each chosen by cladding type, and the accidental-case checks
 * depend on the country code.
 */
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Purlins
{
	public static class EavesDataTools
	{
		public static LoadData GetRoofLoad(this EavesData data)
		{
			return data.RoofLoad;
		}

		internal static double GetVerticalDeflectionLimit(this EavesData data)
		{
			// The data's own limit is used when the type is not Reference or when no referenced
			// span is set.
			if (data.SameSpanDataType == DataType.Reference)
			{
				if (data.ReferencedSameSpan != null)
				{
					return data.ReferencedSameSpan.DeflectionLimit;
				}
			}
			return data.VerticalDeflectionLimit;
		}

		internal static double GetVerticalDeflectionLimit2(this EavesData data)
		{
			if (data.SameSpanDataType == DataType.Reference)
			{
				if (data.ReferencedSameSpan != null)
				{
					return data.ReferencedSameSpan.DeflectionLimit2;
				}
			}
			return data.VerticalDeflectionLimit2;
		}

		public static LoadData GetWallLoad(this EavesData data)
		{
			LoadData load = new LoadData();
			// Unless wind data is User, a new LoadData with nothing assigned is returned; Panels
			// cladding gets wind values but no dead load.
			if (data.WindDataType == DataType.User)
			{
				switch (data.CladdingType)
				{
				case WallCladdingType.Sheeting:
					load.DeadLoad = data.CladdingWeight;
					break;
				case WallCladdingType.Eaves:
					load.DeadLoad = data.EavesLiningWeight;
					break;
				}
				load.WindPressure = data.WindPressure;
				load.WindUplift = data.WindUplift;
			}
			return load;
		}

		public static double GetWallWindLoadWidth(this EavesData data)
		{
			switch (data.CladdingType)
			{
			case WallCladdingType.Sheeting:
			case WallCladdingType.Panels:
				// Sheeting and panels take half the spacing to the side rails.
				return data.DistanceToSideRails / 2.0;
			case WallCladdingType.Eaves:
				return data.EavesLiningHeight;
			default:
				throw new System.NotImplementedException(PurlinChecks.TextResources.GetText(4585));
			}
		}

		internal static double GetCladdingHeight(this EavesData data)
		{
			switch (data.CladdingType)
			{
			case WallCladdingType.Eaves:
				return data.EavesLiningHeight;
			case WallCladdingType.Panels:
				return 0.0;
			case WallCladdingType.Sheeting:
				return data.WallLoadingHeight;
			default:
				throw new System.NotImplementedException(PurlinChecks.TextResources.GetText(4618));
			}
		}

		internal static double GetGutterArea(this EavesData data)
		{
			// For example, 0.2 × 0.1 × 10000 gives 200.
			return data.GutterWidth * data.GutterHeight * 10000;
		}

		public static bool CanBeAccidental1(this EavesData data)
		{
			// The unsigned cast makes codes below 4 wrap to large values, so only codes 4 to 6
			// return false.
			if ((uint)(data.CountryCode - 4) <= 2u)
			{
				return false;
			}
			return true;
		}

		public static bool CanBeAccidental2(this EavesData data)
		{
			// Only codes 3 to 6 return false.
			if ((uint)(data.CountryCode - 3) <= 3u)
			{
				return false;
			}
			return true;
		}
	}
}
