/*
 * Holds an editable copy of a user's contact details, logo choice and date format for data
 * binding, and raises PropertyChanged only when a value really changes. The constructor loads the
 * fields from the given IUserInfo through Initialize. UpdateData writes them back to that same
 * object and calls its Save, so edits stay here until then. DefaultUserCommand reloads the fields
 * from the application settings' user info but keeps the current date format. ImportCommand copies
 * a chosen PNG into a per-user logo folder and marks the logo as user defined.
 */
using System;
using System.ComponentModel;
using System.IO;
using Pelvilor.Common;

namespace ZalveVan.ViewModels;

internal class UserInfoViewModel : INotifyPropertyChanged
{
	/// <summary>
	/// The object being edited. UpdateData copies the fields into it and saves it, and no method
	/// here replaces it after construction.
	/// </summary>
	private IUserInfo userInfo;

	private readonly IApplicationSettings applicationSettings;

	private string address1;

	private string address2;

	private string address3;

	private string company;

	private string email;

	private string faxNumber;

	private string phoneNumber;

	private string pSC;

	private string userName;

	private TypeOfLogo typeOfLogo;

	private TypeOfDate typeOfDate;

	private string fileOfLogo;

	public event PropertyChangedEventHandler PropertyChanged;

	public UserInfoViewModel(IUserInfo userInfo, IApplicationSettings _applicationSettings)
	{
		this.userInfo = userInfo;
		applicationSettings = _applicationSettings;
		Initialize(userInfo);
		ImportCommand = new Prism.Commands.DelegateCommand<string>(OnImport);
		DefaultUserCommand = new Prism.Commands.DelegateCommand<string>(OnDefaultUser);
	}

	/// <summary>
	/// Every property setter calls this only after its value has changed, so re-assigning an equal
	/// value raises nothing.
	/// </summary>
	private void NotifyPropertyChanged(string PropertyName)
	{
		this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(PropertyName));
	}

	public System.Windows.Input.ICommand ImportCommand { get; }

	public System.Windows.Input.ICommand DefaultUserCommand { get; }

	/// <summary>
	/// A null result from the dialog is treated as a cancel, and nothing changes. FileOfLogo keeps
	/// only the file name, and the stored copy is found by joining that name to the logo folder.
	/// </summary>
	private void OnImport(string param)
	{
		string logoPath = FileFolderDialogHelper.OpenFileDialog("png soubor (*.png)|*.png", "");
		if (logoPath == null)
		{
			return;
		}
		FileOfLogo = Path.GetFileName(logoPath);
		
		TypeOfLogo = TypeOfLogo.UserDefined;
		const string storedExtensionsFolder = "UserLogo";
		// The folder sits under the parent of the directory PathHelper returns, then
		// ZalveVan\UserLogo.
		string fullPathName = Path.Combine(Path.GetDirectoryName(PathHelper.GetLocalAppDataFolderDir()), "ZalveVan", storedExtensionsFolder, FileOfLogo);
		// The folder is created before the copy so that the first import has a target directory.
		if (!Directory.Exists(Path.Combine(Path.GetDirectoryName(PathHelper.GetLocalAppDataFolderDir()), "ZalveVan", storedExtensionsFolder)))
		{
			Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(PathHelper.GetLocalAppDataFolderDir()), "ZalveVan", storedExtensionsFolder));
		}
		// The chosen file already is the stored logo, so there is nothing to copy.
		if (string.Equals(Path.GetFullPath(logoPath), Path.GetFullPath(fullPathName), StringComparison.OrdinalIgnoreCase))
		{
			return;
		}
		// File.Copy without overwrite throws if the target exists, so an older logo with the same
		// name is deleted first.
		if (File.Exists(fullPathName))
		{
			File.Delete(fullPathName);
		}
		File.Copy(logoPath, fullPathName);
	}

	private void OnDefaultUser(string param)
	{
		// Pro nastaveni formatu data
		TypeOfDate savedTypeOfDate = TypeOfDate;

		// The values come from the Clone result, and the userInfo field is left as it is.
		// UpdateData therefore writes the default values to the edited object, not to the
		// settings.
		IUserInfo userInfoTemp = applicationSettings.UserInfo.Clone();
		Initialize(userInfoTemp);

		// Pro nastaveni formatu data
		TypeOfDate = savedTypeOfDate;
	}

	public string Address1
	{
		get
		{
			return address1;
		}
		set
		{
			// Ordinal comparison means a change in letter case alone still counts as a change and
			// raises the event.
			if (!string.Equals(address1, value, StringComparison.Ordinal))
			{
				address1 = value;
				NotifyPropertyChanged("Address1");
			}
		}
	}

	public string Address2
	{
		get
		{
			return address2;
		}
		set
		{
			if (!string.Equals(address2, value, StringComparison.Ordinal))
			{
				address2 = value;
				NotifyPropertyChanged("Address2");
			}
		}
	}

	public string Address3
	{
		get
		{
			return address3;
		}
		set
		{
			if (!string.Equals(address3, value, StringComparison.Ordinal))
			{
				address3 = value;
				NotifyPropertyChanged("Address3");
			}
		}
	}

	public string Company
	{
		get
		{
			return company;
		}
		set
		{
			if (!string.Equals(company, value, StringComparison.Ordinal))
			{
				company = value;
				NotifyPropertyChanged("Company");
			}
		}
	}

	public string Email
	{
		get
		{
			return email;
		}
		set
		{
			if (!string.Equals(email, value, StringComparison.Ordinal))
			{
				email = value;
				NotifyPropertyChanged("Email");
			}
		}
	}

	public string FaxNumber
	{
		get
		{
			return faxNumber;
		}
		set
		{
			if (!string.Equals(faxNumber, value, StringComparison.Ordinal))
			{
				faxNumber = value;
				NotifyPropertyChanged("FaxNumber");
			}
		}
	}

	public string PhoneNumber
	{
		get
		{
			return phoneNumber;
		}
		set
		{
			if (!string.Equals(phoneNumber, value, StringComparison.Ordinal))
			{
				phoneNumber = value;
				NotifyPropertyChanged("PhoneNumber");
			}
		}
	}

	public string PSC
	{
		get
		{
			return pSC;
		}
		set
		{
			if (!string.Equals(pSC, value, StringComparison.Ordinal))
			{
				pSC = value;
				NotifyPropertyChanged("PSC");
			}
		}
	}

	public string UserName
	{
		get
		{
			return userName;
		}
		set
		{
			if (!string.Equals(userName, value, StringComparison.Ordinal))
			{
				userName = value;
				NotifyPropertyChanged("UserName");
			}
		}
	}

	public TypeOfLogo TypeOfLogo
	{
		get
		{
			return typeOfLogo;
		}
		set
		{
			// Enum values are compared directly, so setting the current value again sends no
			// notification.
			if (typeOfLogo != value)
			{
				typeOfLogo = value;
				NotifyPropertyChanged("TypeOfLogo");
			}
		}
	}

	public TypeOfDate TypeOfDate
	{
		get
		{
			return typeOfDate;
		}
		set
		{
			if (typeOfDate != value)
			{
				typeOfDate = value;
				NotifyPropertyChanged("TypeOfDate");
			}
		}
	}

	public string FileOfLogo
	{
		get
		{
			return fileOfLogo;
		}
		set
		{
			if (!string.Equals(fileOfLogo, value, StringComparison.Ordinal))
			{
				fileOfLogo = value;
				NotifyPropertyChanged("FileOfLogo");
			}
		}
	}

	/// <summary>
	/// Nothing is stored before this call. Every field is copied back first, so Save sees the
	/// complete set.
	/// </summary>
	internal void UpdateData()
	{
		userInfo.UserName = UserName;
		userInfo.Company = Company;
		userInfo.Address1 = Address1;
		userInfo.Address2 = Address2;
		userInfo.Address3 = Address3;
		userInfo.PSC = PSC;
		userInfo.PhoneNumber = PhoneNumber;
		userInfo.FaxNumber = FaxNumber;
		userInfo.Email = Email;
		userInfo.TypeOfLogo = TypeOfLogo;
		userInfo.TypeOfDate = TypeOfDate;
		userInfo.FileOfLogo = FileOfLogo;

		userInfo.Save();
	}

	/// <summary>
	/// The parameter hides the userInfo field, which lets OnDefaultUser load another object without
	/// changing the one UpdateData saves.
	/// </summary>
	private void Initialize(IUserInfo userInfo)
	{
		UserName = userInfo.UserName;
		Company = userInfo.Company;
		Address1 = userInfo.Address1;
		Address2 = userInfo.Address2;
		Address3 = userInfo.Address3;
		PSC = userInfo.PSC;
		PhoneNumber = userInfo.PhoneNumber;
		FaxNumber = userInfo.FaxNumber;
		Email = userInfo.Email;
		TypeOfLogo = userInfo.TypeOfLogo;
        TypeOfDate = userInfo.TypeOfDate;
		FileOfLogo = userInfo.FileOfLogo;

		// The setters notify only on real changes, so this empty name tells bindings that all
		// properties may have changed, and they refresh even where values were equal.
		NotifyPropertyChanged("");
	}

	/// <summary>
	/// Neither userInfo nor Save is touched here. The empty values reach storage only if UpdateData
	/// runs afterwards.
	/// </summary>
	internal void Clear()
	{
		UserName = "";
		Company = "";
		Address1 = "";
		Address2 = "";
		Address3 = "";
		PSC = "";
		PhoneNumber = "";
		FaxNumber = "";
		Email = "";
		TypeOfLogo = TypeOfLogo.Default;
		TypeOfDate = TypeOfDate.Default;
		FileOfLogo = "";
	}
}
