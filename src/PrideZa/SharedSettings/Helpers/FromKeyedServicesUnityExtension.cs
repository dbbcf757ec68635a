/*
 * Lets a Unity container honour `[FromKeyedServices]` on constructor parameters. A build strategy
 * added at the pre-creation stage checks the constructor Unity selected. If any parameter carries
 * the attribute, the strategy resolves every argument itself (keyed parameters by name, others by
 * type) and creates the instance.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Unity;
using Unity.Builder;
using Unity.Extension;
using Unity.Policy;
using Unity.Resolution;
using Unity.Strategies;

namespace PrideZa.SharedSettings.Helpers;

/// <summary>
/// Support for keyed values
/// </summary>
internal class FromKeyedServicesUnityExtension : UnityContainerExtension
{
	protected override void Initialize()
	{
		// The pre-creation stage runs before Unity's own construction, so the strategy can supply
		// the instance first.
		Context.Strategies.Add(new FromKeyedServicesUnityStrategy(), UnityBuildStage.PreCreation);
	}
}

internal class FromKeyedServicesUnityStrategy : BuilderStrategy
{
	public override void PreBuildUp(ref BuilderContext context)
	{
		// Only the first constructor returned by Unity's selection policy is examined. If there is
		// none, the build proceeds untouched.
		ConstructorInfo constructorInfo = GetPolicy<ISelect<ConstructorInfo>>(ref context).Select(context.Type, context.Registration).Cast<ConstructorInfo>().FirstOrDefault();
		if (constructorInfo != null)
		{
			ParameterInfo[] parameters = constructorInfo.GetParameters();
			// Constructors with no keyed parameter are left entirely to Unity's normal build.
			if (parameters.Any((ParameterInfo parameter) => parameter.GetCustomAttribute<FromKeyedServicesAttribute>() != null))
			{
				object[] arguments = new object[parameters.Length];
				for (int i = 0; i < parameters.Length; i++)
				{
					ParameterInfo parameterInfo = parameters[i];
					FromKeyedServicesAttribute customAttribute = parameterInfo.GetCustomAttribute<FromKeyedServicesAttribute>();
					// The attribute key is cast to `string` to serve as a Unity registration name,
					// so a non-string key throws `InvalidCastException`. Parameters without the
					// attribute are resolved by type alone.
					arguments[i] = ((customAttribute != null) ? context.Container.Resolve(parameterInfo.ParameterType, (string)customAttribute.Key, Array.Empty<ResolverOverride>()) : context.Container.Resolve(parameterInfo.ParameterType));
				}
				context.Existing = Activator.CreateInstance(context.Type, arguments);
				// Setting `Existing` and `BuildComplete` makes Unity use this instance rather than
				// constructing another one.
				context.BuildComplete = true;
			}
		}
		base.PreBuildUp(ref context);
	}
}
