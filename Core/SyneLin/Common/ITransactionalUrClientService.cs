using System;

namespace SyneLin.Common
{
  /// <summary>
  /// An undo/redo stack that groups the steps pushed between BeginTransaction and CommitTransaction.
  /// </summary>
  public interface ITransactionalUrClientService : IUrClientService
  {
    Guid BeginTransaction(string name);

    void CommitTransaction(Guid transactionId);
  }
}
