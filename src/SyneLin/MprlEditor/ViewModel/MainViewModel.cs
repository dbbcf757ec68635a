/*
 * Drives the MPRL editor window by building one storage aggregate and sharing it with a tree of
 * database tables and every editing, import, export and save command, each of which also gets this
 * view model. Selection flows down a chain of setters. Setting SelectedTableHeader loads the
 * chosen table's rows, either from the user database query services or from storage, and assigns
 * them to SelectedTable. SelectedTable then picks its first row as SelectedElementHeader, which
 * rebuilds SelectedElement and re-evaluates whether the element commands can run. RegenerateView
 * rebuilds the tree and walks it level by level to restore a selection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using SyneLin.MprlClient.Editor.Commands;
using SyneLin.MprlClient.View;
using SyneLin.MprlClient.ViewModel;
using SyneLin.MprlEditor;
using SyneLin.MprlEditor.Commands;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlService;
using SyneLin.MprlService.Properties;
using PrideZa.Diagnostics.Checks;
using PrideZa.MprlModelManufacturers;
using PrideZa.Mvvm.Command;
using PrideZa.UserMprl;

namespace SyneLin.MprlEditor.ViewModel;

public partial class MainViewModel : ObservableObject
{
	[ObservableProperty]
	private TreeVM _treeViewModel;

	[ObservableProperty]
	private object _selectedElement;

	private TreeItemVM _selectedTreeItem;

	private IList<object> _selectedTable;

	private object _selectedElementHeader;

	private readonly IStorage _storage;

	private readonly MprlPropertyPresenterFactory _mprlPropertyPresenterFactory;

	private readonly IUserMprlDatabaseService _userMprlDatabaseService;

	public MprlPropertyPresenterFactory PropertyPresenterFactory => _mprlPropertyPresenterFactory;

	public MainViewModel(List<StorageType> userDBStorageTypes)
	{
		// The JSON user tables file sits in a SYNELIN_MPRL folder under local application data,
		// with its file name taken from settings.
		string userTablesPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SYNELIN_MPRL", Settings.Default.XamlMprlUserTablesFileName);
		// Every requested storage type starts with a null path. Only UserMprlDbJson gets a real
		// path below. A storage type listed twice makes ToDictionary throw.
		Dictionary<StorageType, string> dictionary = userDBStorageTypes.ToDictionary((StorageType config) => config, (StorageType config) => (string)null);
		if (dictionary.ContainsKey(StorageType.UserMprlDbJson))
		{
			dictionary[StorageType.UserMprlDbJson] = userTablesPath;
		}
		_mprlPropertyPresenterFactory = new MprlPropertyPresenterFactory();
		_storage = StorageManager.Instance.GetMprlStoragesAggregate(dictionary, null);
		IMprlFilter mprlFilter = new MprlFilter();
		_userMprlDatabaseService = new AppDataUserMprlDatabaseService();
		// New items can be created only when the aggregate returned is not a JsonStorage.
		bool canCreateNewItems = (_storage as JsonStorage) == null;
		TreeViewModel = new TreeVM(_storage, mprlFilter, canCreateNewItems, _userMprlDatabaseService);
		ImportContainerCSVCommand = new ImportContainersFromCSVCommand(_storage, this);
		ImportTableGroupNxCommand = new ImportTableGroupNxCommand(_storage, this);
		ImportTableGroupCSVCommand = new ImportTableGroupFromCSVCommand(_storage, this);
		ImportTableNxCommand = new ImportTableNxCommand(_storage, this);
		ImportTableCSVCommand = new ImportTableFromCSVCommand(_storage, this);
		ImportTableJSONCommand = new ImportManufacturerFromJSONCommand(_storage, this);
		EditTreeItemCommand = new EditTreeItemCommand(_storage, this, _mprlPropertyPresenterFactory);
		DeleteTreeItemCommand = new DeleteTreeItemCommand(_storage, this, _userMprlDatabaseService, true);
		MoveTreeItemCommand = new MoveTreeItemCommand(_storage, this);
		EditElementCommand = new EditMprlElementCommand(_storage, this, _mprlPropertyPresenterFactory);
		DeleteElementCommand = new DeleteMprlElementCommand(_storage, this, _userMprlDatabaseService, true);
		ExportTableCommand = new MprlClient.Editor.Commands.ExportMprlTableCommand(_storage, this, true);
		SaveCommand = new SaveCommand(_storage);
		SaveAsCommand = new SaveAsCommand(_storage);
		UnitsCommand = new UnitSettingsCommand();
		CSVSettingsCommand = new MprlClient.Editor.Commands.CSVSettingsCommand();
	}

	public void RegenerateView(DatabaseTableDescription toBeSelected = null)
	{
		// The old selection is captured before the refresh so that its Tag can be used to find the
		// same table in the rebuilt tree.
		TreeItemVM selectedTreeItem = _selectedTreeItem;
		IMprlFilter filter = new MprlFilter();
		TreeViewModel.Refresh(filter);
		if (selectedTreeItem == null && toBeSelected == null)
		{
			return;
		}
		// An explicit toBeSelected takes precedence over the previous selection's Tag.
		DatabaseTableDescription descr = toBeSelected ?? selectedTreeItem.Tag;
		if (descr == null)
		{
			return;
		}
		// The match goes level by level: first the user table, then the container type, then the
		// table id inside any child of that container. If any level has no match, the method
		// returns and leaves the selection unchanged.
		TreeItemVM userTableItem = TreeViewModel.TreeRoot.FirstOrDefault((TreeItemVM x) => x.Tag.UserTable == descr.UserTable);
		if (userTableItem == null)
		{
			return;
		}
		userTableItem.IsExpanded = true;
		userTableItem.IsSelected = false;
		TreeItemVM containerItem = userTableItem.Children.FirstOrDefault((TreeItemVM x) => x.Tag.ContainerType == descr.ContainerType);
		if (containerItem == null)
		{
			return;
		}
		containerItem.IsExpanded = true;
		foreach (TreeItemVM child in containerItem.Children)
		{
			// The search stops at the first child that holds the table. Assigning
			// SelectedTableHeader also loads that table's rows.
			TreeItemVM tableItem = child.Children.FirstOrDefault((TreeItemVM z) => z.Tag.TableUniqueID == descr.TableUniqueID);
			if (tableItem != null)
			{
				child.IsExpanded = true;
				tableItem.IsExpanded = true;
				tableItem.IsSelected = true;
				SelectedTableHeader = tableItem;
				break;
			}
		}
	}

	public void ReloadDatabase()
	{
		// Closing and then loading again discards in-memory state and rereads the stores.
		_storage.Close();
		_storage.Load(true);
	}

	public ICommand ImportContainerCSVCommand { get; set; }

	public ICommand ImportTableGroupNxCommand { get; set; }

	public ICommand ImportTableGroupCSVCommand { get; set; }

	public ICommand ImportTableNxCommand { get; set; }

	public ICommand ImportTableCSVCommand { get; set; }

	public ICommand ImportTableJSONCommand { get; set; }

	public ICommand SaveCommand { get; set; }

	public ICommand SaveAsCommand { get; set; }

	public ICommand EditTreeItemCommand { get; set; }

	public ICommand EditElementCommand { get; set; }

	public ICommand DeleteTreeItemCommand { get; set; }

	public ICommand DeleteElementCommand { get; set; }

	public ICommand MoveTreeItemCommand { get; set; }

	public ICommand UnitsCommand { get; set; }

	public ICommand CSVSettingsCommand { get; set; }

	public ICommand ExportTableCommand { get; set; }

	/// <summary>
	/// Internal debug elements stay hidden in this build.
	/// </summary>
	public Visibility DebugInternalVisibility => Visibility.Collapsed;

	public TreeItemVM SelectedTableHeader
	{
		get
		{
			return _selectedTreeItem;
		}
		set
		{
			// There is no equality check here, so every assignment queries the rows again, even
			// when the same item is reassigned.
			_selectedTreeItem = value;
			if (_selectedTreeItem is UserMprlTypeTreeItemVM userMprlTypeTreeItemVM)
			{
				// Shapes with the general cross-section id read from the Gcss query service. Every
				// other shape reads cross sections filtered by its shape id.
				if (userMprlTypeTreeItemVM.ShapeId == PrideZa.CssData.Shapes.ShapeSteelGcss.Id)
				{
					// Each query result is turned into a list of objects so that both entity kinds
					// can bind to the same table view.
					SelectedTable = _userMprlDatabaseService.GcssQueryService.GetAll().GetResultFromAwaiterOnNonUiThread().Cast<object>()
						.ToList();
				}
				else
				{
					SelectedTable = _userMprlDatabaseService.CssQueryService.GetAllByShape(userMprlTypeTreeItemVM.ShapeId).GetResultFromAwaiterOnNonUiThread().Cast<object>()
						.ToList();
				}
			}
			else if (_selectedTreeItem is UserMprlTableTreeItemVM userMprlTableTreeItemVM)
			{
				// A table item is filtered by its table id, and its shape decides which of the two
				// query services is used.
				if (userMprlTableTreeItemVM.Table.ShapeId == PrideZa.CssData.Shapes.ShapeSteelGcss.Id)
				{
					SelectedTable = _userMprlDatabaseService.GcssQueryService.GetAllByTable(userMprlTableTreeItemVM.Table.Id).GetResultFromAwaiterOnNonUiThread().Cast<object>()
						.ToList();
				}
				else
				{
					SelectedTable = _userMprlDatabaseService.CssQueryService.GetAllByTable(userMprlTableTreeItemVM.Table.Id).GetResultFromAwaiterOnNonUiThread().Cast<object>()
						.ToList();
				}
			}
			else if (_selectedTreeItem.Tag != null)
			{
				// Plain tree items with a Tag read their rows from storage by TableUniqueID.
				SelectedTable = _storage.GetTable(_selectedTreeItem.Tag.TableUniqueID).Cast<object>().ToList();
			}
			else
			{
				// Assigning null makes the SelectedTable setter clear the element and regenerate
				// the tree.
				SelectedTable = null;
			}
			(EditElementCommand as CommandBaseWithValidation)?.RaiseCanExecuteChanged();
			OnPropertyChanged("SelectedTableHeader");
		}
	}

	public IList<object> SelectedTable
	{
		get
		{
			return _selectedTable;
		}
		set
		{
			_selectedTable = value;
			// With three rows, row 0 becomes the element header. An empty list clears the header
			// instead.
			if (_selectedTable != null)
			{
				if (_selectedTable.Count > 0)
				{
					SelectedElementHeader = _selectedTable[0];
				}
				else
				{
					SelectedElementHeader = null;
				}
			}
			else
			{
				SelectedElementHeader = null;
				// A null table triggers a tree refresh that tries to reselect the current tree
				// item.
				RegenerateView(null);
			}
			OnPropertyChanged("SelectedTable");
		}
	}

	public object SelectedElementHeader
	{
		get
		{
			return _selectedElementHeader;
		}
		set
		{
			// If both the old and new values are element headers equal in table id, table type,
			// name and element id, nothing happens: no notification and no element reload. Values
			// that are not headers, such as cross sections, always go through.
			if (_selectedElementHeader is IMprlElementHeader mprlElementHeader && value is IMprlElementHeader mprlElementHeader2 && mprlElementHeader2.DatabaseTableUniqueId == mprlElementHeader.DatabaseTableUniqueId && mprlElementHeader2.ElementTableType == mprlElementHeader.ElementTableType && mprlElementHeader2.Name == mprlElementHeader.Name && mprlElementHeader2.UniqueElementId == mprlElementHeader.UniqueElementId)
			{
				return;
			}
			_selectedElementHeader = value;
			OnPropertyChanged("SelectedElementHeader");
			// The element is rebuilt after the header notification and before the commands
			// re-check whether they can execute.
			RefreshSelectedElement();
			(EditElementCommand as CommandBaseWithValidation)?.RaiseCanExecuteChanged();
			(DeleteElementCommand as CommandBaseWithValidation)?.RaiseCanExecuteChanged();
			(ExportTableCommand as CommandBaseWithValidation)?.RaiseCanExecuteChanged();
		}
	}

	public void RefreshSelectedElement()
	{
		// Storage headers are resolved into an ElementVM through storage. User cross-section
		// entities are shown as they are, and any other value clears the element.
		if (_selectedElementHeader is IMprlElementHeader mprlElementHeader)
		{
			SelectedElement = new ElementVM(_storage.GetElement(mprlElementHeader), _storage);
		}
		else if (_selectedElementHeader is PrideZa.UserMprl.Infrastructure.Entities.CrossSection selectedElement)
		{
			SelectedElement = selectedElement;
		}
		else if (_selectedElementHeader is PrideZa.UserMprl.Infrastructure.Entities.GeneralCrossSection generalCrossSection)
		{
			SelectedElement = generalCrossSection;
		}
		else
		{
			SelectedElement = null;
		}
	}

	public void CloseStorage()
	{
		// Closes every storage held by the StorageManager singleton, not only this view model's
		// aggregate.
		StorageManager.Instance.CloseAll();
	}
}
