/*
 * Forwards calls by name to a library assembly loaded at run time from the executing assembly's
 * directory, picking the 64-bit or 32-bit file from the process bitness. The first call to
 * InvokeMethod loads the assembly and creates one instance of the named type under a lock. Every
 * public wrapper then passes its method name and boxed arguments through InvokeMethod and casts
 * the result to int.
 */
using System;
using System.Linq;
using System.Reflection;
using System.IO;

namespace SyneLin.WsBase
{
    /// <summary>
    /// Třída poskytuje rozhrani na funkce v Lib.dll (x86) a Lib_x64.dll (x64) s využitím dynamického načtení
    /// </summary>
    /// <remarks>
    /// 1. DLL se ioaded dle aktualní architektury procesu
    /// 2. novì je tøída singleton (padlock + mySubject + double check zamek)
    /// </remarks>
    static class SFLibProxy
    {
        /// <summary>
        /// Proxy instance
        /// </summary>
        private static Object mySubject = null;

        /// <summary>
        /// Dynamicky vytvori instance, bud x86 anebo x64
        /// </summary>
        /// <param name="method">jmeno funkce</param>
        /// <param name="args">poel param</param>
        static private Object InvokeMethod(string method, Object[] args)
        {
           // Double-checked locking: the unlocked check skips the lock once the instance exists,
           // and the second check inside stops two threads that both saw null from loading twice.
           if (mySubject==null)
           {
              lock (padlock)
              {
                  if (mySubject == null)
                  {
                      // CodeBase is a URI; unescaping the path plus fragment yields a file path
                      // even when the directory name contains '#' or escaped characters.
                      var uriBuilder = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                      string directory = System.IO.Path.GetDirectoryName(Uri.UnescapeDataString(uriBuilder.Path + uriBuilder.Fragment));
                      if (Environment.Is64BitProcess)
                         mySubject = (Assembly.LoadFrom(directory + @"\SyneLin" + GetStr(() => { return string.Concat(".SF", "Lib_x64", ".dll"); }))).CreateInstance(GetStr(() => { return "SyneLin"; }) + GetStr(() => { return ".SF"; }) + GetStr(() => { return "Lib"; }));
                      else
                         mySubject = (Assembly.LoadFrom(directory + @"\SyneLin" + GetStr(() => { return ".SF"; })  + GetStr(() => { return "Lib.dll"; }))).CreateInstance(GetStr(() => { return "SyneLin"; })  + GetStr(() => { return ".SF"; }) + GetStr(() => { return "Lib"; }));
                  }
              }
           }
 
           // Only public static methods are found, so Invoke ignores the instance argument. A name
           // that is not found makes GetMethod return null and the call throws. If CreateInstance
           // found no type, mySubject stays null, this line throws, and the next call tries
           // loading again.
           return mySubject.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Static).Invoke(mySubject, args);
        }

        /// <summary>
        /// Objekt uzamceni vlakna
        /// </summary>
        private static readonly object padlock = new object();

        public static int DoInitialize(string product, string ver, string storage)
        {
            // The invoked method must return a boxed int, or the cast throws.
            return (int)InvokeMethod(@GetStr(() => { return "DoInitialize"; }), new Object[] { product, ver, storage });
        }

        public static int DoPhdl_SAC(int arg)
        {
            return (int)InvokeMethod(@GetStr(() => { return "DoPhdl_SAC"; }), new Object[] { arg });
        }

        public static int DoPhdl_StaCS()
        {
            return (int)InvokeMethod(@GetStr(() => { return "DoPhdl_StaCS"; }), null);
        }

        public static int DoPhdl_StoCS()
        {
            return (int)InvokeMethod(@GetStr(() => { return "DoPhdl_StoCS"; }), null);
        }

        public static int DoPhdl_SDOTF()
        {
            return (int)InvokeMethod(@GetStr(() => { return "DoPhdl_SDOTF"; }), null);
        }

        public static int DoPhdl_SDOTFA()
        {
            return (int)InvokeMethod(@GetStr(() => { return "DoPhdl_SDOTFA"; }), null);
        }

        public static int DoPhdl_RAIW(string msg, bool overwrite)
        {
            return (int)InvokeMethod(@GetStr(() => { return "DoPhdl_RAIW"; }), new Object[] { msg, overwrite });
        }

        public static int DoPhdl_RVLIW(string msg, bool overwrite)
        {
            return (int)InvokeMethod(@GetStr(() => { return "DoPhdl_RVLIW"; }), new Object[] { msg, overwrite });
        }

        public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
        {
            return (int)InvokeMethod(@GetStr(() => { return "DoPhdl_RPLIW"; }), new Object[] { msg, name, overwrite });
        }

        /// <summary>
        /// Returns whatever the delegate yields; the names are assembled through it unchanged.
        /// </summary>
        private static string GetStr(Func<string> source)
        {
            return source();
        }
    }
}
