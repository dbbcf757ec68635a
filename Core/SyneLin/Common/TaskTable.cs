using System;

namespace SyneLin.Common
{
    /// <summary>
    /// The tasks of the workspace's plug-in items, and the decoding of the transaction ids that name
    /// them. Stand-in: the ids' encoding is hidden and not in the first commit, so nothing is decoded
    /// and no id reads as a task.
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
            return false;
        }
    }
}
