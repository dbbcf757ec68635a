using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

namespace ConModeler.DataProviderService
{
  /// <summary>
  /// Binds static delegate fields to methods named by metadata tokens of this assembly's first
  /// module.
  /// </summary>
  internal class ProcessService
  {
    private static readonly int currentReason;

    private static readonly int cancel;

    private static readonly int currentHandler;

    private static readonly int syncObjectID;

    private static readonly int handlerToken;

    private static readonly int previousVersion;

    private static readonly int childId;

    private static readonly int nameAvailable;

    private static readonly int valuesHeader;

    private static readonly int managerInitialized;

    private static readonly int reasonAvailable;

    private static readonly int keywordsDisposed;

    private static readonly int sessionMap;

    private static readonly int nameHeader;

    private static readonly int categoryInitialized;

    private static readonly int versionInitialized;

    private static readonly int previousCategory;

    private static readonly int currentGenerator;

    private static readonly int queryDisposed;

    private static readonly int activeOutput;

    private static readonly ModuleHandle idDisposed;

    private int ExtractFunction => true ? 1 : 0;

    static ProcessService()
    {
      if (typeof(MulticastDelegate) != null)
      {
        // Tokens are only meaningful against this module, so the handle is captured once here and
        // reused for every resolution.
        idDisposed = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
      }
    }

    /// <summary>
    /// Assigns one delegate to every static non-public field of the type named by currentReason. A
    /// currentHandler of 16777215 resolves the method from its own token without a declaring-type
    /// context.
    /// </summary>
    public static void ReduceServer(int currentReason, int cancel, int currentHandler)
    {
      Type type;
      try
      {
        ModuleHandle moduleHandle = idDisposed;
        checked
        {
          type = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(currentReason));
          MethodInfo methodInfo = (currentHandler != 16777215) ? ((MethodInfo)MethodBase.GetMethodFromHandle(idDisposed.ResolveMethodHandle(cancel), idDisposed.ResolveTypeHandle(currentHandler))) : ((MethodInfo)MethodBase.GetMethodFromHandle(idDisposed.ResolveMethodHandle(cancel)));
          FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
          foreach (FieldInfo fieldInfo in fields)
          {
            // A failure on one field is swallowed, so that field keeps its old value and the
            // remaining fields are still bound.
            try
            {
              Delegate value;
              if (methodInfo.IsStatic)
              {
                value = Delegate.CreateDelegate(fieldInfo.FieldType, methodInfo);
              }
              else
              {
                // Instance methods get a dynamic wrapper whose first argument is the receiver.
                // Reference types pass it as object; value types pass a byref so the call acts on
                // the caller's copy.
                ParameterInfo[] parameters = methodInfo.GetParameters();
                int num = parameters.Length + 1;
                Type[] array = new Type[num];
                array[0] = ((!methodInfo.DeclaringType.IsValueType) ? typeof(object) : methodInfo.DeclaringType.MakeByRefType());
                for (int j = 1; j < num; j++)
                {
                  array[j] = parameters[j - 1].ParameterType;
                }
                // skipVisibility lets the wrapper call non-public members, and the resolved type
                // owns it.
                DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, methodInfo.ReturnType, array, type, skipVisibility: true);
                ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
                // Arguments 0 to 3 use the short opcodes; later ones use Ldarg_S with their index.
                iLGenerator.Emit(OpCodes.Ldarg_0);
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
                  for (int k = 4; k < num; k++)
                  {
                    iLGenerator.Emit(OpCodes.Ldarg_S, k);
                  }
                }
                // Fields marked IsFamilyOrAssembly get virtual dispatch; all others call the exact
                // resolved method.
                iLGenerator.Emit(fieldInfo.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, methodInfo);
                iLGenerator.Emit(OpCodes.Ret);
                value = dynamicMethod.CreateDelegate(type);
              }
              fieldInfo.SetValue(null, value);
            }
            catch (Exception)
            {
            }
          }
        }
      }
      catch (Exception)
      {
        // Bad type or method tokens are rethrown to the caller, unlike per-field errors.
        throw;
      }
    }
  }
}
