using System.Runtime.Serialization;

namespace Pelvilor.Common
{
	/// <summary>
	/// Serialized by data contract; only the fields marked DataMember travel, so the dirty flag is
	/// never persisted and starts false after load.
	/// </summary>
	[DataContract]
	public class ProjectItemUserInfo : IUserInfo
	{
		private bool dirty;

		#region public

		[DataMember]
		private string address1;
		[DataMember]
		public string address2;
		[DataMember]
		public string address3;
		[DataMember]
		public string company;
		[DataMember]
		public string email;
		[DataMember]
		public string faxNumber;
		[DataMember]
		public string phoneNumber;
		[DataMember]
		public string psc;
		[DataMember]
		public string userName;
		[DataMember]
		public TypeOfLogo typeOfLogo;
		[DataMember]
		public string fileOfLogo;
		[DataMember]
		public TypeOfDate typeOfDate;

		#endregion public

		/// <summary>
		/// Copies every IUserInfo value from the source; the dirty flag stays false because fields
		/// are assigned directly, not through the setters.
		/// </summary>
		public ProjectItemUserInfo(IUserInfo source)
		{
			this.address1 = source.Address1;
			this.address2 = source.Address2;
			this.address3 = source.Address3;
			this.company = source.Company;
			this.email = source.Email;
			this.faxNumber = source.FaxNumber;
			this.phoneNumber = source.PhoneNumber;
			this.psc = source.PSC;
			this.userName = source.UserName;
			this.typeOfLogo = source.TypeOfLogo;
			this.typeOfDate = source.TypeOfDate;
			this.fileOfLogo = source.FileOfLogo;
		}

		#region Implementation of IUserInfo

		/// <summary>
		/// Adresa - prvni radek
		/// </summary>
		public string Address1
		{
			// Every setter marks the object dirty, even when the new value equals the old one.
			get { return address1; }
			set 
			{
				address1 = value;
				dirty = true;
			}
		}

		/// <summary>
		/// Adresa - druhy radek
		/// </summary>
		public string Address2
		{
			get { return address2; }
			set
			{
				address2 = value;
				dirty = true;
			}
		}

		/// <summary>
		/// Adresa - treti radek
		/// </summary>
		public string Address3
		{
			get { return address3; }
			set
			{
				address3 = value;
				dirty = true;
			}
		}

		/// <summary>
		/// Firma
		/// </summary>
		public string Company
		{
			get { return company; }
			set
			{
				company = value;
				dirty = true;
			}
		}

		/// <summary>
		/// Email
		/// </summary>
		public string Email
		{
			get { return email; }
			set
			{
				email = value;
				dirty = true;
			}
		}

		/// <summary>
		/// Fax
		/// </summary>
		public string FaxNumber
		{
			get { return faxNumber; }
			set
			{
				faxNumber = value;
				dirty = true;
			}
		}

		/// <summary>
		/// Telefon
		/// </summary>
		public string PhoneNumber
		{
			get { return phoneNumber; }
			set
			{
				phoneNumber = value;
				dirty = true;
			}
		}

		/// <summary>
		/// PSC radek
		/// </summary>
		public string PSC
		{
			get { return psc; }
			set
			{
				psc = value;
				dirty = true;
			}
		}

		/// <summary>
		/// Uzivatelske jmeno
		/// </summary>
		public string UserName
		{
			get { return userName; }
			set
			{
				userName = value;
				dirty = true;
			}
		}

		/// <summary>
		/// Typ loga
		/// </summary>
		public TypeOfLogo TypeOfLogo
		{
			get { return typeOfLogo; }
			set
			{
				typeOfLogo = value;
				dirty = true;
			}
		}

		/// <summary>
		/// Soubor s logem
		/// </summary>
		public string FileOfLogo
		{
			get { return fileOfLogo; }
			set
			{
				fileOfLogo = value;
				dirty = true;
			}
		}
		/// <summary>
		/// Typ datumu pro vypisy v textovem protokolu
		/// </summary>
		public TypeOfDate TypeOfDate
		{
			get { return typeOfDate; }
			set
			{
				typeOfDate = value;
				dirty = true;
			}
		}
		/// <summary>
		/// Indikuje zda byla od posledniho ulozeni na disk, rdirty data zda byla od posledni ulozeni na disk modifikovana
		/// </summary>
		public bool IsDirty 
		{ 
			// True once any property setter has run since construction; nothing in this class ever
			// resets it.
			get
			{
				return dirty;
			}
		}

		/// <summary>
		/// Shallow copy: the clone shares string references and carries the current dirty flag with
		/// it.
		/// </summary>
		public IUserInfo Clone()
		{
			return this.MemberwiseClone() as IUserInfo;
		}

		public void Save()
		{

		}
		
		#endregion
	}
}
