/*
 * Lists value kinds numbered from zero; eOBJ shares Object's value, six.
 */
using System;

namespace SyneLin.WsLib
{
	public enum TypeValue
	{
		Groupe,
		String,
		Int,
		Double,
		Bool,
		Enum,
		Object,
		Expression,
		EnumRadioButtons,
		eOBJ = Object
	}
}
