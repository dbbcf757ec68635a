/*
 * Declares a class whose only member is an empty parameterless constructor, so creating one holds
 * no state and does no work.
 */
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Structure;
using SyneLin.OpenModel;
using PrideZa.Diagnostics;

namespace StructuralModelTools
{
	using GALVENO.Services.Common;
	using CI.StructModel.Structure.SteelStructure;

	public class BucklingLengthUpdateIdea
	{
		public BucklingLengthUpdateIdea()
		{
		}
	}
}
