using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Members;
using CI.StructModel.Members.Connections.Helpers;
using CI.StructModel.Members.Loading;
using CI.StructModel.Structure;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;
using PrideZa.Diagnostics;

namespace StructuralModelTools
{
	using CI.CrossSection.Basic;
	using CI.Geometry2D.Objects;
	using CI.ReinforcedSection;
	using GALVENO.Services.Common;
	using GALVENO.Services.Import.OpenModel;
	using CI.StructModel.Structure.SteelStructure;

	/// <summary>
	/// Holds no state or members, so constructing it has no effect.
	/// </summary>
	public class BucklingLengthUpdateIdea
	{
		public BucklingLengthUpdateIdea()
		{
		}
	}
}
