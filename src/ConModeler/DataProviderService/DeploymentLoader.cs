/*
 * Fills the static non-public fields of a delegate type with generated delegates that run an
 * existing constructor on a caller-supplied instance. ExtractFunction resolves a type token and a
 * constructor token against moduleType. For each such field it then emits a dynamic method that
 * forwards every argument to a Call of that constructor, and stores a delegate of the resolved
 * type in the field. The static constructor sets moduleType before any token is resolved.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace ConModeler.DataProviderService
{
	internal class DeploymentLoader
	{
		private static readonly ModuleHandle moduleType;

		/// <summary>
		/// typeof never yields null, so the condition always holds and moduleType always becomes
		/// the handle of the executing assembly's first module.
		/// </summary>
		static DeploymentLoader()
		{
			if (typeof(MulticastDelegate) != null)
			{
				moduleType = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		public static void ExtractFunction(int token, int cancel, int currentHandler)
		{
			Type type;
			ConstructorInfo constructorInfo;
			try
			{
				ModuleHandle moduleHandle = moduleType;
				type = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(token));
				// Only when currentHandler is 16777215 is the constructor resolved without
				// context; any other value is resolved as a type handle and passed as the
				// declaring type, which GetMethodFromHandle needs for members of generic types.
				if (currentHandler == 16777215)
				{
					ModuleHandle moduleHandle2 = moduleType;
					constructorInfo = (ConstructorInfo)MethodBase.GetMethodFromHandle(moduleHandle2.ResolveMethodHandle(cancel));
				}
				else
				{
					ModuleHandle moduleHandle3 = moduleType;
					constructorInfo = (ConstructorInfo)MethodBase.GetMethodFromHandle(moduleHandle3.ResolveMethodHandle(cancel), moduleType.ResolveTypeHandle(currentHandler));
				}
			}
			catch (Exception)
			{
				// Resolution failures are rethrown unchanged, so a bad token ends the whole call
				// before any field is touched.
				throw;
			}
			FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			foreach (FieldInfo targetField in fields)
			{
				try
				{
					ParameterInfo[] parameters = constructorInfo.GetParameters();
					// One extra leading parameter holds that instance; a two-parameter constructor
					// gives a three-parameter delegate. parameterCount is never below 1, so Ldarg_0 is always
					// emitted.
					int parameterCount = parameters.Length + 1;
					Type[] parameterTypes = new Type[parameterCount];
					parameterTypes[0] = constructorInfo.DeclaringType.MakeByRefType();
					for (int j = 1; j < parameterCount; j++)
					{
						parameterTypes[j] = parameters[j - 1].ParameterType;
					}
					// The dynamic method returns void, is owned by the resolved type and skips
					// visibility checks, so it can call non-public constructors.
					DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, null, parameterTypes, type, skipVisibility: true);
					ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
					if (parameterCount > 0)
					{
						iLGenerator.Emit(OpCodes.Ldarg_0);
					}
					if (parameterCount > 1)
					{
						iLGenerator.Emit(OpCodes.Ldarg_1);
					}
					if (parameterCount > 2)
					{
						iLGenerator.Emit(OpCodes.Ldarg_2);
					}
					if (parameterCount > 3)
					{
						iLGenerator.Emit(OpCodes.Ldarg_3);
					}
					if (parameterCount > 4)
					{
						for (int i = 4; i < parameterCount; i++)
						{
							iLGenerator.Emit(OpCodes.Ldarg_S, (byte)i);
						}
					}
					iLGenerator.Emit(OpCodes.Call, constructorInfo);
					iLGenerator.Emit(OpCodes.Ret);
					Delegate value = dynamicMethod.CreateDelegate(type);
					targetField.SetValue(null, value);
				}
				catch (Exception)
				{
					// A field whose delegate cannot be built or assigned is skipped, so the
					// remaining fields are still filled.
					continue;
				}
			}
		}
	}
}
