namespace CI
{
    /// <summary>
    /// A type that makes a copy sharing no mutable state with the original.
    /// </summary>
    public interface IDeepCloneable<T>
    {
        T DeepClone();
    }
}
