using System;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service
{
    /// <summary>
    /// A connection of a project opened for its checks: its stored data, its model built from them and
    /// its analysed FEM item.
    /// </summary>
    public interface IConnectionInProject : IDisposable
    {
        IConnItemPersitence GetPersitentData();

        IConItemModel GetModel();

        IConItemFEM GetConItemFEM();
    }
}
