namespace CI.DataModel
{
  /// <summary>
  /// The containers of a model, one for each kind of item, changed inside transactions.
  /// </summary>
  public interface IContainerStorage
  {
    void BeginTransaction(TransactionType type = TransactionType.Write);

    void EndTransaction();

    IContainer<T> GetContainer<T>();

    bool TryGetContainer<T>(out IContainer<T> container);
  }
}
