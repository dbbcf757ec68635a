/*
 * Registers wind loads as a project item type: the stored data is WindLoad, the extension comes
 * from a resource string, and no calculation settings are given.
 */
using App;
using Licensing;
using Pelvilor.Common;
using Pelvilor.DataModel.Wind;
using System;
using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Project
{
	public class WindProjectItem : ProjectItemBase
    {
        public WindProjectItem()
		{
        }

        public override Type GetDataType()
        {
            return typeof(WindLoad);
        }

        public override string GetExtension()
        {
            return ResourceStrings.GetString(24706);
        }

        public override object CalculationSettings()
        {
            // Null here and in the default variant means this item supplies no settings of its
            // own.
            return null;
        }
        public override object CalculationSettingsDefault()
        {
            return null;
        }
    }
}
