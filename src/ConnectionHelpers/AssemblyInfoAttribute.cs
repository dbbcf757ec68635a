/*
 * Defines an attribute whose constructor accepts one string but keeps nothing of it.
 */
using System;

namespace ConnectionHelpers
{
	internal class AssemblyInfoAttribute : Attribute
	{
		public AssemblyInfoAttribute(string str)
		{
		}
	}
}
