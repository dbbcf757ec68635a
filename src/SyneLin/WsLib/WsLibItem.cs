/*
 * Connects library items to a data provider and to the property grid. WsDalLibModel turns paired
 * Begin/End calls on a provider of type LP into callback-style IDalLibModel operations; of its
 * virtual Begin/End members, all but BeginGetHelpPicture throw NotImplementedException, so a
 * derived class supplies the real calls. Initialize must store the provider first. OpenLibItem
 * then records the item id that CloseLibItem, Validate, AddLibItemIntoMprl and CreateInfoReport
 * send, and Dispose hands the provider to CloseLibProvider. PicturedComboPropertyItem and
 * PicturedComboEditor show a string enumeration parameter as a combo box whose entries are drawn
 * with a supplied DataTemplate.
 */
namespace SyneLin.WsLib
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;

    using CI.SceneDrw2D;
    using PrideZa.Common;
    using SyneLin.Common;
    using CI.ControlLibraryWpf;
    using SyneLin.Controls.PropertyGrid;
    using SyneLin.Controls;
    using GALVENO.UI.Common;

    /// <summary>
    /// Property grid item for a string parameter limited to the entries of myDef.EnumDef. The grid
    /// asks it for an editor through IPropertyGridEditorService, which yields a
    /// PicturedComboEditor.
    /// </summary>
    public class PicturedComboPropertyItem : WsLibPropertyItem, IPropertyGridEditorService
    {
        /// <summary>
        /// Template passed to each editor this item creates, so every combo it opens renders
        /// entries the same way.
        /// </summary>
        DataTemplate itemTemplate;

        public PicturedComboPropertyItem(DataTemplate itemTemplate, DefineRec def, DataRec data, string category, Action<DataRec> onChanged) 
            : base (def, data, category, null, onChanged)
        {
            this.itemTemplate = itemTemplate;
        }

        /// <summary>
        /// Maps the stored string back to its enumeration entry by comparing each EnumDef Value in
        /// order. The first match wins, and a string with no match gives null.
        /// </summary>
        public override object ParseUnknownParam(DataRec data, IUnitData unit)
        {
            var dataStrVal = new DataWrapper<StringParam>(data);
            string v = dataStrVal.Value.Value;
            foreach (var item in myDef.EnumDef)
            {
                if (item.Value == v)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Expects value to be an EnumRec&lt;string&gt;; any other object makes newValue null and
        /// the comparison throw. It writes into myData only when the string differs and returns
        /// whether it did, e.g. choosing the entry already stored returns false and leaves the data
        /// untouched.
        /// </summary>
        public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
        {
            DataWrapper<StringParam> dataStrVal = new DataWrapper<StringParam>(myData);
            EnumRec<string> newValue = value as EnumRec<string>;
            if (dataStrVal.Value.Value == newValue.Value)
                return false;
            dataStrVal.Value.Value = newValue.Value;
            dataStrVal.UpdateData();
            return true;
        }

        public override Type PropertyTypeUnknownParam(DefineRec def) => typeof(UserDefinedCombo);

        /// <summary>
        /// Explicit interface implementation, reachable only through IPropertyGridEditorService;
        /// the grid label and item are passed on together with this item's template.
        /// </summary>
        ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label) => new PicturedComboEditor(label, pgItem, itemTemplate);
    }

    public class PicturedComboEditor : UserDefinedComboEditor
    {
        public PicturedComboEditor(PropertyGridLabel label, IPropertyGridItem property, DataTemplate itemTemplate) : base(label, property)
        {
            // Applied after the base constructor, which must already have created myCombo.
            myCombo.ItemTemplate = itemTemplate;
        }
    }

    /// <summary>
    /// DataModel to provide Item management via service interface
    /// </summary>
    public class WsDalLibModel<LP> : IDalLibModel where LP : class
    {
        private bool disposed = false;
        /// <summary>
        /// Provider handed to every Begin/End call. It stays null until Initialize stores one,
        /// since the class constraint makes default(LP) null.
        /// </summary>
        protected LP myLibProvider;
        /// <summary>
        /// Id of the open item, taken from OpenLibItem's result, sent by the other operations and
        /// reset to Guid.Empty after a close completes.
        /// </summary>
        protected Guid myLibID;

        public WsDalLibModel()
        {
            myLibProvider = default(LP);
        }

        public void Initialize(LP provider)
        {
            myLibProvider = provider;
        }

        public LP LibProvider
        {
            get
            {
                return myLibProvider;
            }
        }

        /// <summary>
        /// Shows the failing operation name and exception text in an error dialog via
        /// MessageDialog.MessageTreadSafe; every catch block below reports through here.
        /// </summary>
        public void ExceptionMessage(string function, string message)
		{
			MessageDialog.MessageTreadSafe("Error message.... ", "Server exception message :\n" + function + "\n" + message, MessageDesign.ERROR);
        }

        /// <summary>
        /// Begin members start an operation and must later invoke callback with an IAsyncResult
        /// that the matching End member accepts.
        /// </summary>
        public virtual void BeginOpenLibItem(LP dataProvider, byte[] initData, AsyncCallback callback)
        {
            throw new NotImplementedException();
        }

        public virtual LibItemDefine EndOpenLibItem(LP dataProvider, IAsyncResult result)
        {
            throw new NotImplementedException();
        }

        public virtual void BeginCloseLibItem(LP dataProvider, Guid id, AsyncCallback callback)
        {
            throw new NotImplementedException();
        }

        public virtual bool EndCloseLibItem(LP dataProvider, IAsyncResult result)
        {
            throw new NotImplementedException();
        }

        public virtual void BeginValidate(LP dataProvider, Guid id, bool initial, LibItemData data, AsyncCallback callback)
        {
            throw new NotImplementedException();
        }

        public virtual ValidateResult EndValidate(LP dataProvider, IAsyncResult result)
        {
            throw new NotImplementedException();
        }

        public virtual void BeginAddLibItemIntoMprl(LP dataProvider, Guid id, LibItemData data, AsyncCallback callback)
        {
            throw new NotImplementedException();
        }

        public virtual object EndAddLibItemIntoMprl(LP dataProvider, IAsyncResult result)
        {
            throw new NotImplementedException();
        }

        public virtual void BeginCreateInfoReport(LP dataProvider, Guid id, byte[] setup, AsyncCallback callback)
        {
            throw new NotImplementedException();
        }

        public virtual string EndCreateInfoReport(LP dataProvider, IAsyncResult result)
        {
            throw new NotImplementedException();
        }
		public virtual void BeginGetPicture(LP dataProvider, Guid id, double pictWidth, double pictHeight, AsyncCallback callback)
        {
            throw new NotImplementedException();
        }

        public virtual byte[] EndGetPicture(LP dataProvider, IAsyncResult result)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The default completes at once by calling the callback with a null result on the caller's
        /// thread.
        /// </summary>
        public virtual void BeginGetHelpPicture(LP dataProvider, Guid id, AsyncCallback callback)
        {
            if (callback != null)
            {
                callback(null);
            }
        }

        public virtual byte[] EndGetHelpPicture(LP dataProvider, IAsyncResult result)
        {
            throw new NotImplementedException();
        }

        public virtual void BeginPing(LP dataProvider, AsyncCallback callback, object asyncState)
        {
            throw new NotImplementedException();
        }

        public virtual bool EndPing(LP dataProvider, IAsyncResult result)
        {
            throw new NotImplementedException();
        }

        #region IDalLibModel Members

        /// <summary>
        /// The catch sees only exceptions thrown while BeginOpenLibItem runs on this thread; one
        /// raised later in the callback, for example from EndOpenLibItem, does not reach it. On
        /// failure callBack is never called.
        /// </summary>
        public void OpenLibItem(byte[] initData, Action<LibItemDefine> callBack)
        {
            try
            {
                this.BeginOpenLibItem(myLibProvider, initData, (r) =>
                {
                    var libItemDefine = this.EndOpenLibItem(myLibProvider, r);

                    // Stored before callBack runs, so code in callBack can already call Validate
                    // or CloseLibItem for this item.
                    this.myLibID = libItemDefine.ItemId;

                    callBack(libItemDefine);
                });
            }
            catch (Exception ex)
            {
                ExceptionMessage("WsDalLibModel.OpenLibItem", ex.Message);
            }
        }

        /// <summary>
        /// Unlike OpenLibItem and Validate, a failure here still reports through callBack, with
        /// false.
        /// </summary>
        public void CloseLibItem(Action<bool> callBack)
        {
            try
            {
                this.BeginCloseLibItem(myLibProvider, myLibID, (r) =>
                {
                    // The id is cleared only after callBack returns, so any operation that
                    // callBack starts on this model still sends the closing item's id.
                    callBack(this.EndCloseLibItem(myLibProvider, r));

                    this.myLibID = Guid.Empty;
                });
            }
            catch (Exception ex)
            {
                ExceptionMessage("WsDalLibModel.CloseLibItem", ex.Message);

                callBack(false);
            }
        }

        /// <summary>
        /// Sends the current myLibID, which is Guid.Empty if no item was opened. A failure is only
        /// reported, with no call to callBack.
        /// </summary>
        public void Validate(bool initial, LibItemData data, Action<ValidateResult> callBack)
        {
            try
            {
                this.BeginValidate(this.myLibProvider, this.myLibID, initial, data, (r) =>
                {
					ValidateResult valResult = this.EndValidate(this.myLibProvider, r);

	                callBack(valResult);
                });
            }
            catch (Exception ex)
            {
                ExceptionMessage("WsDalLibModel.Validate", ex.Message);
            }
        }

        /// <summary>
        /// callBack may be null here. When given, it receives End's object on success and false
        /// after a failure.
        /// </summary>
        public void AddLibItemIntoMprl(LibItemData data, Action<object> callBack, object additionaData = null)
        {
            try
            {
                this.BeginAddLibItemIntoMprl(this.myLibProvider, this.myLibID, data, (r) =>
                {
                    if (callBack != null)
                    {
                        callBack(this.EndAddLibItemIntoMprl(this.myLibProvider, r));
                    }
                });
            }
            catch (Exception ex)
            {
                ExceptionMessage("WsDalLibModel.AddLibItemIntoMprl", ex.Message);

                if (callBack != null)
                {
                    callBack(false);
                }
            }
		}

        public void GetPicture(double pictWidth, double pictHeight, Action<BitmapImage> callBack)
        {
            throw new NotImplementedException();
        }

        public virtual void GetScene2D(Action<Scene2D> callBack)
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose function, frees used resources
        /// </summary>
        /// <param name="disposing">true - dispose resources</param>
        private void Dispose(bool disposing)
        {
            // disposed is set only after CloseLibProvider returns, so if that call throws, a later
            // Dispose tries again. Once it is set, further calls do nothing.
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.CloseLibProvider(myLibProvider);
                }

                // Note disposing has been done.
                disposed = true;
            }
        }

        /// <summary>
        /// Called to close the lib provider.
        /// </summary>
        public virtual void CloseLibProvider(LP dataProvider)
        {
            // The base version throws, so Dispose throws unless a derived class overrides this.
            throw new NotImplementedException();
        }


        /// <summary>
        /// The default answers at once with no image.
        /// </summary>
        public virtual void GetHelpPicture(Action<BitmapImage> callBack)
        {
            if (callBack != null)
            {
                callBack(null);
            }
        }

        /// <summary>
        /// setup is serialized with DataSerializer&lt;T&gt;.WriteBIN before the provider call, and
        /// the item id sent is the current myLibID.
        /// </summary>
        public void CreateInfoReport<T>(T setup, Action<Uri> callBack) where T : class
        {
            try
            {
                this.BeginCreateInfoReport(this.myLibProvider, myLibID, DataSerializer<T>.WriteBIN(setup), (r) =>
                {
                    string path = this.EndCreateInfoReport(this.myLibProvider, r);

                    Uri uriPath = null;
                    // A null path becomes a null Uri. A non-null path must be absolute, or the Uri
                    // constructor throws UriFormatException.
                    if (path != null)
                        uriPath = new Uri(path);

                    callBack(uriPath);
                });
            }
            catch (Exception ex)
            {
                ExceptionMessage("WsDalLibModel.CreateInfoReport", ex.Message);
            }
        }
        #endregion
    }
}
