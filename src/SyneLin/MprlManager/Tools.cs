/*
 * Reads material and cross-section tables from in-memory MPRL storage, filtered by country code,
 * and flattens each table row into a tuple of strings. OpenModel country codes are turned into CI
 * country codes by enum name before any query. Each query gets the storage from the factory, asks
 * for the tree of matching tables, then reads every row of each table. The public Tuple-returning
 * methods reshape these value tuples for callers.
 */
namespace SyneLin.MprlManager {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using CI;
	using SyneLin.MprlModel;
	using SyneLin.MprlModel.StorageManager;

	public static class Tools {
		/// <summary>
		/// Drops the fourth element, which holds the table unique ID of the row's table.
		/// </summary>
		public static List<Tuple<string, string, string>> GetAllMprlMaterials(SyneLin.OpenModel.CountryCode countryCode) {
			return GetAllMaterialsInNamedStructure(countryCode)
				.Select(a => Tuple.Create(a.name, a.id, a.ident))
				.ToList();
		}

		/// <summary>
		/// EC8 is renamed through the web service code type; every other code keeps its own enum
		/// name.
		/// </summary>
		private static string CiCountryCodeToWsCodeType(SyneLin.OpenModel.CountryCode countryCode) {
			if(countryCode==SyneLin.OpenModel.CountryCode.EC8) {
				return SyneLin.WsLibCssService.CodeType.EC8.ToString();
			}
			return countryCode.ToString();
		}

		public static List<(string name, string id, string ident, string crossText)> GetAllMaterialsInNamedStructure(SyneLin.OpenModel.CountryCode countryCode) {
			// Enum.Parse throws ArgumentException when the converted name has no matching
			// CI.CountryCode member.
			return GetAllMaterialsInNamedStructure((CI.CountryCode)Enum.Parse(typeof(CI.CountryCode), CiCountryCodeToWsCodeType(countryCode)));
		}

		/// <summary>
		/// Results follow a fixed type order: Steel, Concrete, Reinforcement, Welding, then Bolt.
		/// GetMaterials' group element lands in the crossText slot, since tuple names are not
		/// checked.
		/// </summary>
		public static List<(string name, string id, string ident, string crossText)> GetAllMaterialsInNamedStructure(CI.CountryCode countryCode) {
			var results = new List<(string name, string id, string ident, string crossText)>();
			
			results.AddRange(GetMaterials(MaterialType.Steel,countryCode));
			results.AddRange(GetMaterials(MaterialType.Concrete,countryCode));
			results.AddRange(GetMaterials(MaterialType.Reinforcement,countryCode));
			results.AddRange(GetMaterials(MaterialType.Welding,countryCode));
			results.AddRange(GetMaterials(MaterialType.Bolt,countryCode));

			return results;
		}

		public static List<(string name, string id, string ident, string group)> GetMaterials(MaterialType materialType, CI.CountryCode ciCountryCode) {
			// A memory storage is requested on every call, with both extra arguments null.
			var storage = StorageFactory.Instance.GetStorage(StorageType.Memory, null, null);
			var filter = new MprlFilter();
			filter.ContainerType = TableContainerType.MaterialTables;
			filter.MaterialFilter = materialType;
			filter.CountryCodeFilter = ciCountryCode;
			var tables = storage.GetDatabaseTree(filter);

			var resultList = new List<(string name, string id, string ident, string group)>();
			foreach(var entry in tables) {
				foreach(var mat in storage.GetTable(entry.TableUniqueID)) {
					// The id element carries the material type name, and ident repeats the row
					// name.
					resultList.Add((mat.Name, materialType.ToString(), mat.Name, entry.TableUniqueID.ToString()));
				}
			}

			return resultList;
		}

		/// <summary>
		/// Get all structures defined in kmat
		/// </summary>
		/// <param name="countryCode"></param>
		public static List<Tuple<string, string, string, string>> GetAllMprlCrossections(SyneLin.OpenModel.CountryCode countryCode) {
			// The output holds name, table name, table ID and group name, in that order.
			var results = GetCrossections(countryCode);
			return results.
				Select(a => Tuple.Create(a.name, a.ident, a.id.ToString(), a.italianCode.ToString()) ).
				ToList();
		}

		public static List<(string name, string crossText, string id, string ident, string italianCode)> GetCrossections(SyneLin.OpenModel.CountryCode countryCode) {
			return GetCrossections((CI.CountryCode)Enum.Parse(typeof(CI.CountryCode), CiCountryCodeToWsCodeType(countryCode)));
		}

		public static List<(string name, string crossText, string id, string ident, string italianCode)> GetCrossections(CI.CountryCode ciCountryCode) {
			var storage = StorageFactory.Instance.GetStorage(StorageType.Memory, null, null);
			var filter = new MprlFilter();
			filter.ContainerType = TableContainerType.CrosssectionTables;
			filter.CrossSectionTypeFilter = CssType.AllBuildingWithIntl;
			filter.CountryCodeFilter = ciCountryCode;
			var tables = storage.GetDatabaseTree(filter);

			var resultList = new List<(string name, string crossText, string id, string ident, string italianCode)>();
			foreach(var entry in tables) {
				foreach(var mat in storage.GetTable(entry.TableUniqueID)) {
					// The name fills both name and crossText; ident takes the table name and
					// italianCode the group name.
					resultList.Add((mat.Name, mat.Name, entry.TableUniqueID.ToString(), entry.TableName, entry.GroupName));
				}
			}

			return resultList;
		}
	}
}
