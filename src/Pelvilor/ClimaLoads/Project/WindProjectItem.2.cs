/*
 * Defines the wind-load project item: its data type is WindLoad, its file extension comes from a
 * string table entry, and it has no calculation settings.
 */
using Holders;
using Pelvilor.Common;
using Pelvilor.DataModel.Common;
using Pelvilor.DataModel.Wind;
using System;

namespace Pelvilor.ClimaLoads.Project
{
	public class WindProjectItem : ProjectItemBase
	{
		public WindProjectItem()
		{
		}

		public override Type GetDataType()
		{
			return typeof(Pelvilor.DataModel.Wind.WindLoad);
		}
		public override String GetExtension()
		{
			return StringTable.ReadString(24505);
		}

		public override Object CalculationSettings()
		{
			return null;
		}

		/// <summary>
		/// The default is null too, matching the current settings.
		/// </summary>
		public override Object CalculationSettingsDefault()
		{
			return null;
		}
	}
}
