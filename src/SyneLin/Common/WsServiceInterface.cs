/*
 * Defines four marker attributes for service declarations. One goes on interfaces and carries
 * optional Assembly and Module strings, one goes on methods and one on module classes. The fourth
 * can be repeated on a class and names an interface, with an optional instance name and
 * description. The attributes only hold data.
 */
using System;

namespace SyneLin.Common
{
    [AttributeUsage(AttributeTargets.Interface)]
    public class WsServiceInterfaceAttribute : Attribute
    {
        string myAssembly;
        string myModule;

        public string Assembly
        {
            get
            {
                return myAssembly;
            }
            set
            {
                myAssembly = value;
            }
        }
        public string Module
        {
            get
            {
                return myModule;
            }
            set
            {
                myModule = value;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class WsServiceMethodAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class WsServiceModuleAttribute : Attribute
    {
    }

    /// <summary>
    /// AllowMultiple lets one class carry several items, each naming its own interface.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class WsServiceModuleItem : Attribute
    {
        Type myInterface;
        string myInstanceName;
        string myDescription;

        /// <summary>
        /// Instance name and description start as null, and IsWsPipe starts as true unless the
        /// attribute usage sets it.
        /// </summary>
        public WsServiceModuleItem(Type _interface)
        {
            myInterface = _interface;
            myInstanceName = null;
            myDescription = null;
            IsWsPipe = true;
        }

        public Type Interface
        {
            get
            {
                return myInterface;
            }
        }
        public string InstanceName
        {
            get
            {
                return myInstanceName;
            }
            set
            {
                myInstanceName = value;
            }
        }
        public string Description
        {
            get
            {
                return myDescription;
            }
            set
            {
                myDescription = value;
            }
        }

        public bool IsWsPipe { get; set; }
    }
}
