using System;
using System.Runtime.Serialization;

namespace ConModeler.Data
{
    /// <summary>
    /// The outcome of calculating all connections of a project.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CalculateAllResult
    {
    }
}
