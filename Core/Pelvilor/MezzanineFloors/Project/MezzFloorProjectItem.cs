using System;
using Pelvilor.Common;
using Pelvilor.DataModel.MezzanineFloors;

namespace Pelvilor.MezzanineFloors.Project
{
    /// <summary>
    /// A saved mezzanine floor (.pfdmf): the project controller makes it for the MezzanineFloors
    /// category, and MezzanineFloorViewModel creates and opens it. The floor has no calculation
    /// settings of its own.
    /// </summary>
    public class MezzFloorProjectItem : ProjectItemBase
    {
        public MezzFloorProjectItem()
        {
            Info = new ProjectInfo { Product = ProductCategory.MezzanineFloors };
        }

        public override Type GetDataType() => typeof(MezzanineFloorsData);

        public override string GetExtension() => ProjectExtension.pfdmf;

        public override object CalculationSettings() => null;

        public override object CalculationSettingsDefault() => null;
    }
}
