/*
 * Builds a transaction identifier as the task's text, a pipe, then the name, e.g. "5|Load".
 */
namespace SyneLin.Common
{
  public static class TaskTableHelper
  {
    public static string TransactionID(object task, string name)
    {
      return task.ToString() + "|" + name;
    }
  }
}
