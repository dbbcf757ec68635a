/*
 * Pairs a fixed Id with a connection data contract and a result storage; UpdateModel takes a
 * replacement contract and returns a model.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Models.Connection.Interfaces;
using System;

namespace PrideZa.Models.Connection;

public interface IConnectionDataModel
{
	Guid Id { get; }
	ConnectionDataContract DataContract { get; }
	IConnectionResultStorage ConnectionResultStorage { get; }
	IConnectionDataModel UpdateModel(ConnectionDataContract dataContract);
}
