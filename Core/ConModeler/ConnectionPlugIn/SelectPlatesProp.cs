using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A library command's choice of several parts of the connection (plates, plates of members, members).
    /// </summary>
    [Serializable]
    [CollectionDataContract]
    public class SelectPlatesProp : List<SelectOpCmdWithFilterSwitchProp>
    {
    }
}
