namespace CI.K2Solver
{
    /// <summary>
    /// The states of a solver task under the names the analysis executors test them by, as flag
    /// bits of the task's status.
    /// </summary>
    public static class TaskStatus
    {
        public const SolverTaskStatus.StatusFlags Failed = SolverTaskStatus.StatusFlags.FAILURE;
    }
}
