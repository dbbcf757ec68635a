/*
 * Extension methods that read named parameters of a cross-section, matching names
 * case-insensitively. The required getters log an error and throw when the parameter is missing,
 * and the enum getter also throws when the text is empty or unparsable. The optional getters
 * return an Option that is None when no parameter with that name has the requested parameter type.
 * TryGetUniqueName builds on the optional getters: it reads the UniqueName text, picks table names
 * from the model's conversion-table setting and looks the name up in a default storage.
 */
using SyneLin.MprlModel;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using System;
using System.Linq;


using LanguageExt;
using static LanguageExt.Prelude;
using PrideZa.Diagnostics;

namespace StructuralModelTools.Creator
{
	// This extension class solves reading parameters of the cross-sections

	internal static class CrossSectionParameterExtension
	{
		private const string UniqueNameParameter = "UniqueName";
		private const string TableIdParameter = "TableId";

		private static readonly IIdeaLogger ideaLogger = IdeaLoggerFactory.CreateIdeaLogger(
			"StructuralModelTools.Creator.CrossSectionParameterExtension", LoggerCreationOptions.None);
		/// <summary>
		/// Takes the first parameter whose name matches. If that parameter has another type, the
		/// cast throws InvalidCastException rather than the logged exception.
		/// </summary>
		private static T GetParam<T>(this CrossSectionParameter css, string name) where T : Parameter
		{
			var param = css.Parameters.Where(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

            if(param is null)
			{
				ideaLogger.LogError($"{css.CrossSectionType}/{css.Name}: Parameter {name} is missing", null);

				throw new Exception($"Loading cross sections error! {name} not found in the cross-section parameters in the tables!");
			}

			return (T)param;
		}

		/// <summary>
		/// Filters by name before filtering by type, so a matching name of the wrong parameter type
		/// yields None instead of throwing like GetParam.
		/// </summary>
		private static Option<T> GetParamOption<R, T>(this CrossSectionParameter css, string name, Func<R, T> selector)
		{
			return css.Parameters.Where(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase)).OfType<R>().Select(selector).ToOption();
		}

		public static double GetParamDouble(this CrossSectionParameter css, string name)
		{
			return css.GetParam<ParameterDouble>(name).Value;
		}

		public static int GetParamInt(this CrossSectionParameter css, string name)
		{
			return css.GetParam<ParameterInt>(name).Value;
		}

		public static bool GetParamBool(this CrossSectionParameter css, string name)
		{
			return css.GetParam<ParameterBool>(name).Value;
		}

		public static ReferenceElement GetParamReferenceElement(this CrossSectionParameter css, string name)
		{
			return css.GetParam<ParameterReferenceElement>(name).Value;
		}

		/// <summary>
		/// Enum.TryParse here is case-sensitive. It also accepts numeric text, so "7" parses even
		/// when no member has that value.
		/// </summary>
		public static T GetParamStringEnum<T>(this CrossSectionParameter css, string name) where T : struct
		{
			var valueString = css.GetParam<ParameterString>(name).Value;

			if (String.IsNullOrEmpty(valueString))
			{
				ideaLogger.LogError($"{css.CrossSectionType}/{css.Name}: Parameter {name} is empty", null);

				throw new Exception($"Loading cross sections error! {name} is an enum but the value string is empty!");
			}

			if (!Enum.TryParse(valueString, out T value))
			{
				ideaLogger.LogError($"{css.CrossSectionType}/{css.Name}: Parameter {name} has an unexpected value", null);

				throw new Exception($"Loading cross sections error! {name} is an enum but the value string {valueString} doesn't match with any enum value!");
			}

			return value;
		}

		public static Option<double> GetParamDoubleOption(this CrossSectionParameter css, string name)
		{
			return css.GetParamOption<ParameterDouble, double>(name, x => x.Value);
		}

		public static Option<string> GetParamStringOption(this CrossSectionParameter css, string name)
		{
			return css.GetParamOption<ParameterString, string>(name, x => x.Value);
		}

		public static Option<bool> GetParamBoolOption(this CrossSectionParameter css, string name)
		{
			return css.GetParamOption<ParameterBool, bool>(name, x => x.Value);
		}

		public static Option<Guid> GetTableIdOption(this CrossSectionParameter css)
		{
			// A TableId whose text is not a valid GUID yields None, the same as a missing TableId.
			return css.GetParamStringOption(TableIdParameter).Bind(x => Guid.TryParse(x, out Guid id) ? Some(id) : Option<Guid>.None);
		}

		/// <summary>
		/// Returns false with a null name when UniqueName is absent or no stored header matches.
		/// Otherwise it returns the stored header's name, not the UniqueName text.
		/// </summary>
		public static bool TryGetUniqueName(this CrossSectionParameter css, OpenModel openModel, out string cssName)
		{
			var uniqueNameOption = css.GetParamStringOption(UniqueNameParameter);

			if (uniqueNameOption.IsNone)
			{
				cssName = null;
				return false;
			}

			// The empty fallback is never taken, because the None case has already returned.
			var uniqueName = uniqueNameOption
				.IfNone(String.Empty);

            // Stays null when Connectivity is null or the setting is not one of the four listed
            // values, and null is passed on to both searches.
            string[] table = null;

            if (openModel.Connectivity != null)
            {
                switch (openModel.Connectivity.CrossSectionConversionTable)
                {
                    case CrossSectionConversionTable.EC1993:
                        table = new[] { "EN 1993 v1-1" };
                        break;
                    case CrossSectionConversionTable.CISC:
                        table = new[] { "Canada" };
                        break;
                    case CrossSectionConversionTable.SCI:
                        table = new[] { "United Kingdom" };
                        break;
                    case CrossSectionConversionTable.Netherland:
                        table = new[] { "Netherland" };
                        break;
                }
            }

            var storage = MprlStorage.CreateDefaultStorage();
			
			// The table search is tried first. Otherwise runs when TableId is missing or invalid,
			// or when that search returns null, and then it searches all cross-section containers.
			var cssheaderOption = css.GetTableIdOption()
				.Bind(x => Optional(storage.SearchElementInTable(uniqueName, x, table)))
				.Otherwise(() =>
				{
					var filter = new MprlFilter();
					filter.ContainerType = TableContainerType.CrossSection;
					return Optional(storage.SearchElement(filter, uniqueName, table));
				});
			var cssImprlHeader = cssheaderOption.Map(x => x.Name);

            if (cssImprlHeader.IsNone)
			{
				cssName = null;
                return false;
			}
			else
			{
				cssName = cssImprlHeader.IfNone(String.Empty);
                return true;
			}
		}
	}
}
