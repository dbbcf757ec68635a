/*
 * Entry point for code checks of each connector kind. Every check returns a dictionary keyed by
 * int with values typed as IBaseCheckResData. Bolts, anchors, preloaded bolts, concrete blocks and
 * base plate shear take connector and load data, while welds take weld structure and weld load
 * data instead.
 */
using PrideZa.ConnectionBasicTypes.Check.DTO;
using System.Collections.Generic;
using SyneLin.OpenModel;

#nullable enable
namespace PrideZa.ConnectionBasicTypes;

public interface ICheckCalculator
{
	IDictionary<int, IBaseCheckResData> CheckBolts(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper);
	IDictionary<int, IBaseCheckResData> CheckAnchors(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper);
	IDictionary<int, IBaseCheckResData> CheckPreloadedBolts(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper);
	/// <summary>
	/// CheckPins is the only check that takes no IUnitConverterWrapper.
	/// </summary>
	IDictionary<int, IBaseCheckResData> CheckPins(IConnectorData connectorData, ConnectorLoadData connectorLoadData);
	IDictionary<int, IBaseCheckResData> CheckWelds(WeldStructData weldStructData, WeldLoadData weldLoadData, IUnitConverterWrapper unitConverterWrapper);
	IDictionary<int, IBaseCheckResData> CheckConcreteBlocks(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper);
	IDictionary<int, IBaseCheckResData> CheckBasePlateShear(IConnectorData connectorData, ConnectorLoadData connectorLoadData, IUnitConverterWrapper unitConverterWrapper);
	IWeldEstimationConstants WeldEstimationConstants();
}
