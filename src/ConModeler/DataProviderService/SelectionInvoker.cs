/*
 * Fills the static non-public fields of a delegate type with generated factory delegates that
 * create new instances through a resolved constructor. ExtractFunction resolves both tokens
 * against moduleType in the same way as DeploymentLoader. For each field it then emits a dynamic
 * method whose parameters mirror the constructor's and loads them in order. The method ends with
 * Newobj, so each delegate returns a fresh object of the constructor's declaring type.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace ConModeler.DataProviderService
{
	internal class SelectionInvoker
	{
		private static readonly ModuleHandle moduleType;

		static SelectionInvoker()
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
				throw;
			}
			FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			foreach (FieldInfo targetField in fields)
			{
				try
				{
					ParameterInfo[] parameters = constructorInfo.GetParameters();
					// There is no leading instance parameter here; a constructor with no
					// parameters gives a delegate with none, and then no Ldarg is emitted at all.
					int num = parameters.Length;
					Type[] array = new Type[num];
					for (int j = 0; j < num; j++)
					{
						array[j] = parameters[j].ParameterType;
					}
					DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, constructorInfo.DeclaringType, array, type, skipVisibility: true);
					ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
					if (num > 0)
					{
						iLGenerator.Emit(OpCodes.Ldarg_0);
					}
					if (num > 1)
					{
						iLGenerator.Emit(OpCodes.Ldarg_1);
					}
					if (num > 2)
					{
						iLGenerator.Emit(OpCodes.Ldarg_2);
					}
					if (num > 3)
					{
						iLGenerator.Emit(OpCodes.Ldarg_3);
					}
					if (num > 4)
					{
						// Arguments from index 4 on have no short opcode and are loaded with
						// Ldarg_S and a byte index.
						for (int i = 4; i < num; i++)
						{
							iLGenerator.Emit(OpCodes.Ldarg_S, (byte)i);
						}
					}
					iLGenerator.Emit(OpCodes.Newobj, constructorInfo);
					iLGenerator.Emit(OpCodes.Ret);
					Delegate value = dynamicMethod.CreateDelegate(type);
					targetField.SetValue(null, value);
				}
				catch (Exception)
				{
					// Per-field failures are swallowed so one mismatched field does not stop the
					// rest from being filled.
					continue;
				}
			}
		}
	}
}
