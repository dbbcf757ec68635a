/*
 * Forwards a fixed set of int-returning calls, by name, to an object obtained from an assembly
 * that is loaded on first use. InvokeMethod creates mySubject once under padlock with
 * double-checked locking. To do so it builds a directory from helper calls and chooses between two
 * argument sets for the assembly. It then passes the method name, static public binding flags,
 * mySubject and the arguments to helper calls and returns their result. Each public wrapper
 * supplies its own name through GetStr and boxes its parameters into the argument array.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using ConModeler.DataProviderService;

namespace SyneLin.WsBase
{
	internal static class SFLibProxy
	{
		private static object mySubject;

		private static readonly object padlock = new object();

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static object InvokeMethod(string method, object[] args)
		{
			// The outer check skips the lock once mySubject is set; the inner check stops a thread
			// that waited on padlock from loading a second time.
			if (mySubject == null)
			{
				lock (padlock)
				{
					if (mySubject == null)
					{
						UriBuilder uriBuilder = WindowSettings.CloneLine(CommandContext.CloneLine(ReferenceService.CloneLine()));
						string directory = ServerTree.CloneLine(PathResolver.CloneLine(ServerCollection.CloneLine(SelectionEventArgs.CloneLine(uriBuilder), ResourceType.CloneLine(uriBuilder))));
						string text = WindowToken.CloneLine(() => SolutionStack.CloneLine(245));
						string text2 = WindowToken.CloneLine(() => SolutionStack.CloneLine(260));
						string text3 = WindowToken.CloneLine(() => SolutionStack.CloneLine(267));
						Assembly assembly;
						// The two branches differ only in the last argument: text3 when
						// ActivatorSerializer.CloneLine returns true, text otherwise.
						if (ActivatorSerializer.CloneLine())
						{
							assembly = NodeEditor.CloneLine(PluginCollection.CloneLine(directory, WindowToken.CloneLine(() => SolutionStack.CloneLine(290)), text2, text3));
						}
						else
						{
							assembly = NodeEditor.CloneLine(PluginCollection.CloneLine(directory, WindowToken.CloneLine(() => SolutionStack.CloneLine(290)), text2, text));
						}
						mySubject = ActionDictionary.CloneLine(assembly, NodeLayout.CloneLine(WindowToken.CloneLine(() => SolutionStack.CloneLine(305)), text2, WindowToken.CloneLine(() => SolutionStack.CloneLine(318))));
					}
				}
			}
			return ActivatorManager.CloneLine(ControlDesigner.CloneLine(ToolboxLoader.CloneLine(mySubject), method, BindingFlags.Static | BindingFlags.Public), mySubject, args);
		}

		public static int DoInitialize(string product, string ver, string storage)
		{
			// The result is unboxed straight to int, so the invoked method must return a boxed int
			// or the cast throws InvalidCastException; a null result throws
			// NullReferenceException.
			return (int)InvokeMethod(GetStr(() => SolutionStack.CloneLine(325)), new object[3] { product, ver, storage });
		}

		public static int DoPhdl_SAC(int arg)
		{
			return (int)InvokeMethod(GetStr(() => SolutionStack.CloneLine(350)), new object[1] { arg });
		}

		public static int DoPhdl_StaCS()
		{
			// Wrappers without parameters pass null rather than an empty array.
			return (int)InvokeMethod(GetStr(() => SolutionStack.CloneLine(371)), null);
		}

		public static int DoPhdl_StoCS()
		{
			return (int)InvokeMethod(GetStr(() => SolutionStack.CloneLine(396)), null);
		}

		public static int DoPhdl_SDOTF()
		{
			return (int)InvokeMethod(GetStr(() => SolutionStack.CloneLine(421)), null);
		}

		public static int DoPhdl_SDOTFA()
		{
			return (int)InvokeMethod(GetStr(() => SolutionStack.CloneLine(446)), null);
		}

		public static int DoPhdl_RAIW(string msg, bool overwrite)
		{
			return (int)InvokeMethod(GetStr(() => SolutionStack.CloneLine(473)), new object[2] { msg, overwrite });
		}

		public static int DoPhdl_RVLIW(string msg, bool overwrite)
		{
			return (int)InvokeMethod(GetStr(() => SolutionStack.CloneLine(496)), new object[2] { msg, overwrite });
		}

		public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
		{
			return (int)InvokeMethod(GetStr(() => SolutionStack.CloneLine(521)), new object[3] { msg, name, overwrite });
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static string GetStr(Func<string> source)
		{
			return PartitionOptions.CloneLine(source);
		}
	}
}
