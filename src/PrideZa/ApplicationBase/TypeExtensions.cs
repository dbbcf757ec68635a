/*
 * Reports whether any public constructor of a type has an IServiceProvider parameter in any
 * position, with or without other parameters.
 */
using System;
using System.Linq;

namespace PrideZa.ApplicationBase
{
	internal static class TypeExtensions
	{
		public static bool HasConstructorWithIServiceProviderParam(this Type type)
		{
			return type.GetConstructors().FirstOrDefault(ctor => ctor.GetParameters().Any(param => param.ParameterType == typeof(IServiceProvider))) != null;
		}
	}
}
