#region Using

using System;


#endregion

namespace SyneLin.WsLib
{
	/// <summary>
	/// Defines data type in LibItem setup parameters.
	/// </summary>
	public enum SetupItemType
	{
		/// <summary>
		/// Type is not defined.
		/// </summary>
		NoSet = 0,
		/// <summary>
		/// Group of parameters.
		/// </summary>
		Groupe,
		/// <summary>
		/// Bool parameter.
		/// </summary>
		Bool,
		/// <summary>
		/// Integral parameter.
		/// </summary>
		Int,
		/// <summary>
		/// Double parameter.
		/// </summary>
		Double,
		/// <summary>
		/// String parameter.
		/// </summary>
		String,
		/// <summary>
		/// Boolean and double parameters.
		/// </summary>
		BoolDouble,
		/// <summary>
		/// List of doubles parameter.
		/// </summary>
		ListDouble,
		/// <summary>
		/// Enum parameters.
		/// </summary>
		Enum
	}
    
}
