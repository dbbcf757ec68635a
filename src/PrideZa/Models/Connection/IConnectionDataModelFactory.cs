/*
 * Builds a connection data model from an id, its data contract and a result storage.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Models.Connection.Interfaces;
using System;

namespace PrideZa.Models.Connection;

public interface IConnectionDataModelFactory
{
	IConnectionDataModel CreateConnectionDataModel(Guid id, ConnectionDataContract dataContract, IConnectionResultStorage connectionResultStorage);
}
