/*
 * Project item whose info marks the PurlinsSideRailsLink product, saved with its own file
 * extension. EavesBeam and SideRailsWall read and write through ModelToSave, which is replaced by
 * the loaded Data after deserialization.
 */
using System.Xml.Serialization;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.SideRails;

namespace Pelvilor.Common
{
	
	public class SideRailsEavesBeamProjectItem : ProjectItemBase 
	{   
		public EavesData EavesBeam
		{
			get { return ModelToSave.EavesBeam; }
			set { ModelToSave.EavesBeam = value; }
		}

	    public SideRailsData2 SideRailsWall
	    {
	        get { return ModelToSave.SideRailsWall; }
	        set { ModelToSave.SideRailsWall = value; }
	    }

		public SideRailsEavesBeamModel ModelToSave { get; set; } = new SideRailsEavesBeamModel();

		public SideRailsEavesBeamProjectItem()
		{
			this.Info = new ProjectInfo {Product = ProductCategory.PurlinsSideRailsLink };
		}

		public override System.Type GetDataType()
		{
			return typeof(SideRailsEavesBeamModel);
		}

		public override string GetExtension()
		{
			return ".pfdse";
		}

		public override void OnDeserialized()
		{
			base.OnDeserialized();
			// Runs after the base step. The cast throws InvalidCastException if Data holds another
			// type.
			ModelToSave = (SideRailsEavesBeamModel)Data;
		}

		public override object CalculationSettings()
		{
			// Reads from Data, not from ModelToSave.
			return ((SideRailsEavesBeamModel) Data).EavesBeam.CalculationSettings;
		}

		public override object CalculationSettingsDefault()
		{
			return EavesCalculationSettings.Default;
		}
	}

    
}
