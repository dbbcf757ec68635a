using System;

namespace SyneLin.Common
{
    /// <summary>
    /// The tasks of the workspace's plug-in items, and the reading of the transaction ids that name
    /// them: "task|name", as TaskTableHelper.TransactionID writes them.
    /// </summary>
    public static class TaskTable
    {
        public enum TaskIdent
        {
            Geometry,
            Loads,
            Design,
            Check,
            Report,
            AnalysisSetup,
            Parameters
        }

        public static bool TryDecodeTransaction(string transactionId, out Tuple<TaskIdent, string> transaction)
        {
            return TryDecodeTransaction<TaskIdent>(transactionId, out transaction);
        }

        /// <summary>The transaction's task as the caller's own task ids (whose values are TaskIdent's).</summary>
        public static bool TryDecodeTransaction<T>(string transactionId, out Tuple<T, string> transaction) where T : struct, Enum
        {
            transaction = null;
            int bar = transactionId?.IndexOf('|') ?? -1;
            if (bar < 0 || !Enum.TryParse(transactionId.Substring(0, bar), out T task))
            {
                return false;
            }
            transaction = Tuple.Create(task, transactionId.Substring(bar + 1));
            return true;
        }
    }
}
