/*
 * Serializable paragraph identified only by ID, which the debugger shows as the summary of each
 * instance.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace SyneLin.WsBasicTypes.Report
{
    [DataContract, DebuggerDisplay("{ID}"), System.Serializable]
    public class ReportParagraph
    {
        /// <summary>
        /// Starts as an empty string rather than null, though the setter accepts null.
        /// </summary>
        string myID = string.Empty;

        [DataMember]
        public string ID
        {
            get
            {
                return myID;
            }
            set
            {
                myID = value;
            }
        }

    }
}
