using System;

namespace SyneLin.Common
{
    /// <summary>
    /// Marks a class whose instances are stored as values of workspace data records.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class WsDataRecordAttribute : Attribute
    {
    }
}
