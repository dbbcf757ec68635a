/*
 * Exposes manufacturer anchor catalogs, read from JSON files in a folder, as a read-only storage
 * of three table kinds: anchors, anchor grades and epoxy grades. Load must run first, because it
 * fills the shared catalogs list that every query reads. Table descriptions, table contents and
 * element lookups all resolve a table id by scanning the loaded elements' TableId values. Single
 * elements are converted into bolt-assembly or bolt-grade model objects. Deleting a manufacturer
 * removes matching catalogs from memory and its file from disk.
 */
using SyneLin.MprlModel;
using PrideZa.Translation;
using PrideZa.MprlModelManufacturers.Factories;
using PrideZa.MprlModelManufacturers.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SyneLin.MprlModel.StorageManager;

namespace PrideZa.MprlModelManufacturers
{
	public class JsonStorage : IStorage
	{
		public IEnumerable<CI.MPRL.MprlModel_v2.GeneralAnchor.GeneralAnchorCatalog> GetAnchorCatalogs()
		{
			return catalogs;
		}

		public string Path { get; set; }

		public StorageType StorageType => StorageType.Manufacturers;

		public SyneLin.MprlService.ConversionTable.IMprlConversionTablesIndex ConversionTables
		{
			get => throw new NotImplementedException();
			set => throw new NotImplementedException();
		}

		public void Close()
		{
		}

		/// <summary>
		/// Projects one catalog's elements of a table kind into headers, all tagged as user tables
		/// of the general-anchor container; the projection takes every element of that kind in the
		/// catalog, without filtering by table id.
		/// </summary>
		private readonly Dictionary<TableType, Func<CI.MPRL.MprlModel_v2.GeneralAnchor.GeneralAnchorCatalog, IEnumerable<IMprlElementHeader>>> tableSelectors = new Dictionary<TableType, Func<CI.MPRL.MprlModel_v2.GeneralAnchor.GeneralAnchorCatalog, IEnumerable<IMprlElementHeader>>>
		{
			[TableType.Anchors] = c => c.Anchors.Select(anchor => new MprlElementHeader
			{
				DatabaseTableType = EfTableType.User,
				ElementTableType = TableContainerType.GeneralAnchor,
				DatabaseTableUniqueId = anchor.TableId,
				Name = anchor.Name,
				UniqueElementId = anchor.Id
			}),

			[TableType.AnchorGrades] = c => c.AnchorGrades.Select(grade => new MprlElementHeader
			{
				DatabaseTableType = EfTableType.User,
				ElementTableType = TableContainerType.GeneralAnchor,
				DatabaseTableUniqueId = grade.TableId,
				Name = grade.Name,
				UniqueElementId = grade.Id
			}),

			[TableType.EpoxyGrades] = c => c.EpoxyGrades.Select(epoxy => new MprlElementHeader
			{
				DatabaseTableType = EfTableType.User,
				ElementTableType = TableContainerType.GeneralAnchor,
				DatabaseTableUniqueId = epoxy.TableId,
				Name = epoxy.Name,
				UniqueElementId = epoxy.Id
			})
		};

		/// <summary>
		/// Shared state replaced by Load and read by every query; order follows the file order
		/// returned by the directory listing.
		/// </summary>
		private readonly List<CI.MPRL.MprlModel_v2.GeneralAnchor.GeneralAnchorCatalog> catalogs = [];

		public IList<DatabaseTableDescription> GetDatabaseTree(IMprlFilter filter)
		{
			// A null filter returns the full tree; only a filter lacking the GeneralAnchor
			// container flag empties it.
			if (ShouldFilterOutGeneralAnchors(filter))
			{
				return [];
			}

			var anchors = CreateDatabaseTableDescription(Resources.ManufacturerDatabase_Anchors, TableType.Anchors);
			var anchorGrades = CreateDatabaseTableDescription(Resources.ManufacturerDatabase_AnchorGrades, TableType.AnchorGrades);
			var epoxyGrades = CreateDatabaseTableDescription(Resources.ManufacturerDatabase_EpoxyGrades, TableType.EpoxyGrades);

			// Result is grouped by kind, not by catalog: every catalog's anchors table, then every
			// catalog's grade table, then every epoxy table.
			return anchors.Concat(anchorGrades).Concat(epoxyGrades).ToList();
		}

		private IEnumerable<DatabaseTableDescription> CreateDatabaseTableDescription(string tableName, TableType tableType)
		{
			// Each catalog yields one description per kind; the id is derived from manufacturer,
			// version and kind name, so the same catalog in different kinds gets distinct ids.
			// GroupName for manufacturer "M" and version "v2" is "M (v2)", and just "M" when the
			// version is null or empty.
			return catalogs.Select(catalog => new DatabaseTableDescription
			{
				TableName = tableName,
				TableUniqueID = AnchorGradeCatalogMapper.GenerateGuidFromStrings([catalog.Manufacturer, catalog.CatalogVersion, tableType.ToString()]),
				ContainerType = TableContainerType.GeneralAnchor,
				GroupName = string.IsNullOrEmpty(catalog.CatalogVersion) ? catalog.Manufacturer : $"{catalog.Manufacturer} ({catalog.CatalogVersion})",
				Manufacturer = catalog.Manufacturer,
				CatalogVersion = catalog.CatalogVersion,
				CountryCode = CI.CountryCode.Global,
				UserTable = false,
			});
		}

		public IMprlElement GetElement(IMprlElementHeader elementHeader)
		{
			// None and EpoxyGrades both fall to the default arm, which returns a new
			// MprlEpoxyGrade with no catalog data copied into it.
			TableType tableType = GetTableTypeById(elementHeader.DatabaseTableUniqueId);

			return tableType switch
			{
				TableType.Anchors => CreateAnchorData(elementHeader.UniqueElementId, elementHeader.DatabaseTableUniqueId),
				TableType.AnchorGrades => CreateAnchorGradeData(elementHeader.UniqueElementId, elementHeader.DatabaseTableUniqueId),
				_ => new MprlEpoxyGrade(),
			};
		}

		public IMprlElementHeader GetElementById(Guid tableId, Guid elementId)
		{
			throw new NotImplementedException();
		}

		public IList<IMprlElementHeader> GetTable(Guid tableID)
		{
			TableType tableType = GetTableTypeById(tableID);

			// A table id unknown to every loaded element resolves to None and yields an empty
			// list.
			if (tableType == TableType.None || !tableSelectors.TryGetValue(tableType, out var selector) || selector == null)
			{
				return [];
			}

			// Picks the first catalog whose elements of the resolved kind carry this table id; its
			// whole collection of that kind is then returned through the selector.
			var catalog = catalogs.FirstOrDefault(c =>
				tableType == TableType.Anchors && c.Anchors.Any(a => a.TableId == tableID) ||
				tableType == TableType.AnchorGrades && c.AnchorGrades.Any(g => g.TableId == tableID) ||
				tableType == TableType.EpoxyGrades && c.EpoxyGrades.Any(e => e.TableId == tableID)
			);

			if (catalog == null)
			{
				return [];
			}

			return [.. selector(catalog)];
		}

		public IList<SyneLin.MprlModel.DataContract.PropertyDescriptor> GetTableProperties(Guid tableID)
		{
			throw new NotImplementedException();
		}

		public MprlTableProperties GetTablePropertiesStructured(Guid tableID)
		{
			throw new NotImplementedException();
		}

		public bool Load(bool refresh)
		{
			// A missing or empty path leaves the previously loaded catalogs untouched.
			if (string.IsNullOrEmpty(Path) || !Directory.Exists(Path))
			{
				return false;
			}

			JsonSerializerSettings serializerSettings = new()
			{
				ContractResolver = new ImportFileContractResolver()
			};

			// Only top-level .json files are read; files that deserialize to null are dropped
			// before mapping.
			var importFiles = Directory.GetFiles(Path, "*.json", SearchOption.TopDirectoryOnly)
				.Select(File.ReadAllText)
				.Select(json => JsonConvert.DeserializeObject<ImportFile>(json, serializerSettings))
				.Where(file => file != null)
				.ToList();

			// Clearing happens only after every file has been read and parsed, so the list is
			// emptied only once parsing is done.
			catalogs.Clear();
			var loadedCatalogs = importFiles.Select(importFile => AnchorGradeCatalogMapper.ToModel(importFile))
				.ToList();

			catalogs.AddRange(loadedCatalogs);

			return true;
		}

		public void Save()
		{
			throw new NotImplementedException();
		}

		public IMprlElementHeader SearchElement(IMprlFilter filter, string elementName, string[]? nameConversionTable = null)
		{
			// Only bolt-grade searches are handled; the first grade with an exactly equal,
			// case-sensitive name wins, scanning catalogs in load order.
			if (filter.MaterialFilter == MaterialType.BoltGrade)
			{
				var anchorGrade = catalogs
					.SelectMany(c => c.AnchorGrades)
					.FirstOrDefault(g => g.Name == elementName);

				if (anchorGrade == null)
				{
					return null;
				}

				return new MprlElementHeader
				{
					DatabaseTableType = EfTableType.User,
					ElementTableType = TableContainerType.GeneralAnchor,
					DatabaseTableUniqueId = anchorGrade.TableId,
					Name = anchorGrade.Name,
					UniqueElementId = anchorGrade.Id,
				};
			}

			throw new NotImplementedException();
		}

		public IMprlElementHeader SearchElementInTable(string elementName, Guid tableId, string[]? nameConversionTable = null)
		{
			throw new NotImplementedException();
		}

		public void DeleteManufacturer(string manufacturerName)
		{
			// The argument must equal manufacturer plus version with no separator: a catalog "M"
			// version "v2" is removed only by "Mv2". Catalogs are removed from memory even when no
			// such file exists.
			string fileToDelete = manufacturerName + ".json";
			string filePath = System.IO.Path.Combine(Path, fileToDelete);
			catalogs.RemoveAll(c => fileToDelete == c.Manufacturer + (c.CatalogVersion ?? string.Empty) + ".json");

			if (File.Exists(filePath))
			{
				File.Delete(filePath);
			}
		}

		private TableType GetTableTypeById(Guid tableId)
		{
			// Checks run in this order, so an id shared by several kinds resolves to the earliest
			// of anchors, grades, epoxy.
			if (catalogs.Any(c => c.Anchors.Any(a => a.TableId == tableId)))
			{
				return TableType.Anchors;
			}

			if (catalogs.Any(c => c.AnchorGrades.Any(g => g.TableId == tableId)))
			{
				return TableType.AnchorGrades;
			}

			if (catalogs.Any(c => c.EpoxyGrades.Any(e => e.TableId == tableId)))
			{
				return TableType.EpoxyGrades;
			}

			return TableType.None;
		}

		private CI.MPRL.MprlModel_v2.Fastener.BoltAssemblyMprlSimple? CreateAnchorData(Guid elementId, Guid tableId)
		{
			// Both ids must match, so an element id seen under a different table id is not found.
			var catalog = catalogs.FirstOrDefault(c => c.Anchors.Any(a => a.Id == elementId && a.TableId == tableId));
			if (catalog is null)
			{
				return null;
			}

			var anchor = catalog.Anchors.FirstOrDefault(a => a.Id == elementId && a.TableId == tableId);
			if (anchor is null)
			{
				return null;
			}

			string name = BuildAnchorName(catalog, anchor);

			// Head dimensions come from the nut, and washer thickness from the head washer, while
			// WasherAtNut is set to true for every anchor.
			return new CI.MPRL.MprlModel_v2.Fastener.BoltAssemblyMprlSimple()
			{
				Name = name,
				BoltGradeTableID = anchor.AnchorGradeTableId,
				BoltGradeID = anchor.AnchorGradeId,
				Diameter = anchor.Diameter,
				BoreHole = anchor.BoreHole,
				HeadDiameter = anchor.Nut.Diameter,
				DiagonalHeadDiameter = anchor.Nut.DiagonalDiameter,
				NutThickness = anchor.Nut.Height,
				GrossCssArea = anchor.Area,
				TensileStressArea = anchor.TensileArea,
				WasherThickness = anchor.WasherAtHead.Thickness,
				WasherAtNut = true,
				KT = anchor.BehaviorInTension.Kt,
				FLT = anchor.BehaviorInTension.Flt,
				KTN = anchor.BehaviorInTension.Ktn,
				ULT = anchor.BehaviorInTension.Ult,
				KS = anchor.BehaviorInShear.Ks,
				FLS = anchor.BehaviorInShear.Fls,
				KSN = anchor.BehaviorInShear.Ksn,
				ULS = anchor.BehaviorInShear.Uls,
			};
		}

		private static string BuildAnchorName(CI.MPRL.MprlModel_v2.GeneralAnchor.GeneralAnchorCatalog catalog, CI.MPRL.MprlModel_v2.GeneralAnchor.AnchorModel anchor)
		{
			var anchorGrade = catalog.AnchorGrades.FirstOrDefault(g => g.Id == anchor.AnchorGradeId);
			var epoxyGrade = catalog.EpoxyGrades.FirstOrDefault(e => e.Id == anchor.EpoxyGradeId);
			// Parts are joined by single spaces, giving e.g. "M v2 E1 G1 A1"; a missing grade or
			// version leaves an empty part and a doubled space.
			return $"{catalog.Manufacturer} {catalog.CatalogVersion} {epoxyGrade?.Name ?? string.Empty} {anchorGrade?.Name ?? string.Empty} {anchor.Name}";
		}

		private CI.MPRL.MprlModel_v2.Material.Other.MaterialBoltGradeSimple? CreateAnchorGradeData(Guid elementId, Guid tableId)
		{
			// Searches grades across all catalogs in load order and takes the first whose element
			// id and table id both match.
			var anchorGrade = catalogs
					.SelectMany(c => c.AnchorGrades)
					.FirstOrDefault(g => g.Id == elementId && g.TableId == tableId);

			if (anchorGrade is null)
			{
				return null;
			}

			return new CI.MPRL.MprlModel_v2.Material.Other.MaterialBoltGradeSimple()
			{
				Name = anchorGrade.Name,
				Fyb = anchorGrade.FYb,
				Fub = anchorGrade.FUb,
				Elongation = anchorGrade.Elongation,
				E = anchorGrade.E,
				G = anchorGrade.G,
				Poisson = anchorGrade.Poisson,
				UnitMass = anchorGrade.UnitMass,
				MaterialType = MaterialType.BoltGrade,
				CountryCode = CI.CountryCode.Global,
				DatabaseTableUniqueId = anchorGrade.TableId,
				UniqueElementId = anchorGrade.Id,
			};
		}

		private static bool ShouldFilterOutGeneralAnchors(IMprlFilter filter)
		{
			if (filter == null)
			{
				return false;
			}

			return !filter.ContainerType.HasFlag(TableContainerType.GeneralAnchor);
		}
	}
}
