/*
 * Applies a batch of change records to the connection's dictionaries. DataRecorderUpdate walks the
 * records in list order. For each record, GetDict turns the record's type name into the matching
 * dictionary, which is then added to, edited or removed from using the record's Id and Value. A
 * later record for the same key overwrites an earlier one.
 */
using SyneLin.Common;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using SyneLin.Common.Parameters;

namespace ConModeler.ConnectionPlugIn
{
	// DataRecord type: ConnectionDataContract
	// Ident type: Connection
	public partial class ConnectionDataContract
	{
		private IDictionary GetDict(string id)
		{
			// Enum.Parse is case-sensitive here and throws ArgumentException for a name that is
			// not a TypeIdent member. A valid member without a case below reaches
			// NotImplementedException instead.
			TypeIdent tmp = (TypeIdent)Enum.Parse(typeof(TypeIdent), id);
			// return dictionary on location 'id'
			switch (tmp)
			{
				case TypeIdent.Material:
				{
					return Materials;
				}
				case TypeIdent.cnCss:
				{
					return CrossSections;
				}
				case TypeIdent.cnBeam:
				{
					return Beams;
				}
				case TypeIdent.cnLoads:
				{
					return Loads;
				}
				case TypeIdent.cnConParameters:
				{
					return Parameters;
				}
				case TypeIdent.cnParamModelLinks:
				{
					return ParamModelLinks;
				}
				case TypeIdent.cnIForces:
				{
					return Forces;
				}
				case TypeIdent.cnIForcesPercentage:
				{
					return ForcesPercentage;
				}
				case TypeIdent.cnOpCommand:
				{
					return OpCommands;
				}
				case TypeIdent.cnDissipativeItem:
				{
					return DissipativeZones;
				}
				case TypeIdent.cnTemperature:
				{
					return TemperatureComponents;
				}
				case TypeIdent.cnReportSetup:
				{
					return ReportSetup;
				}
				case TypeIdent.cnBoltAssembly:
				{
					return BoltAssembly;
				}
				case TypeIdent.cnPin:
				{
					return Pin;
				}
				case TypeIdent.cnHeader:
				{
					// The header has no dictionary, so each call returns a new single-entry
					// dictionary keyed 1. Records of this type change only that temporary
					// dictionary and leave HeaderData untouched.
					return new Dictionary<int, ConnectionHeaderData>() { { 1, null } };
				}
				case TypeIdent.cnClippingBox:
				{
					return ClippingBox;
				}
				case TypeIdent.cnAppliedTemplate:
				{
					return AppliedTemplates;
				}
				default:
					throw new NotImplementedException();
			}
		}

		public void DataRecorderUpdate(List<WsDataRecord> data)
		{
			// If a record throws, the loop stops, and the records before it stay applied.
			foreach(WsDataRecord record in data)
			{
				switch (record.Action)
				{
					// key and value will get pair and goes to dictionary 
					// if added by another call - change value
				case WsDataRecordAction.eAdd:
				{
					IDictionary dict = GetDict(record.Type);
					// Through the non-generic IDictionary, the key and value must match the
					// dictionary's generic types, or Add and the indexer throw ArgumentException.
					if (dict.Contains(record.Id))
					{
						GetDict(record.Type)[record.Id] = record.Value;
					}
					else
					{
						dict.Add(record.Id, record.Value);
					}
					break;
				}
				case WsDataRecordAction.eDelete:
				{
					// Removing an Id that is not present does nothing.
					GetDict(record.Type).Remove(record.Id);
					break;
				}
				case WsDataRecordAction.eEdit:
				{
					// The indexer adds the entry when the Id is absent, so editing a missing key
					// behaves like an add.
					GetDict(record.Type)[record.Id] = record.Value;
					break;
				}
				default:
					throw new NotImplementedException();
				}
			}
		}
	}
}
