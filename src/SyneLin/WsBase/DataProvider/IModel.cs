/*
 * Disposable model whose data of type D can be replaced after creation.
 */
using System;

namespace SyneLin.WsBase.DataProvider
{
  public interface IModel<D> : IDisposable where D : class
  {
    D Data { get; set; }

    void CreateNewProject(string param, D data);

    string GetModelTypeName();
  }
}
