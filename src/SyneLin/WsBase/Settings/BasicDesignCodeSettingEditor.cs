/*
 * Offers a choice of design codes as a settings editor and applies a country's default
 * cross-section favourites to shared settings. The constructor builds the list of code and
 * display-text pairs, makes the editor control with this object as its data context, then picks
 * the initial selection. Commit hands the finished editor to the caller's callback, and Dispose
 * detaches the control. DefaultsHelper rewrites the favourites XML stored in SharedAppSettings and
 * saves it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using CI;
using CI.Common;
using SyneLin.WsBase.Properties;
using SyneLin.WsBasicTypes;
using GALVENO.UI.Common;

namespace SyneLin.WsBase.Settings
{
    /// <summary>
    /// Custom settings editor for the design code.
    /// </summary>
    public class BasicDesignCodeSettingEditor : NotifyPropertyChangedImpl, ICustomSettingsEditor
    {
        private bool disposed = false;
        /// <summary>
        /// Backing field for SelectedDesignCode; a missing selection is the default pair, whose
        /// text is null.
        /// </summary>
        private KeyValuePair<CountryCode, string> mySelectedCode;
        private Control myEditor;

        /// <summary>
        /// Creates new instance of <see cref="BasicDesignCodeSettingEditor"/>.
        /// </summary>
        public BasicDesignCodeSettingEditor(IList<CountryCode> codeFilter, Action<BasicDesignCodeSettingEditor> onCommit, CountryCode defaultDesCode = CountryCode.D_NONE)
        {
            var serviceRes = Resources.ResourceManager;
            // Capacity is the filter count, but one more entry is appended below, so the list
            // always ends with Count + 1 items.
            DesignCodeLst = new List<KeyValuePair<CountryCode, string>>(codeFilter.Count);
            foreach (var element in codeFilter)
            {
                // Display text comes from resources keyed by the enum name; a missing or empty
                // entry falls back to that enum name.
                var value = serviceRes.GetString(element.ToString());
                if (string.IsNullOrEmpty(value))
                {
                    value = element.ToString();
                }
                DesignCodeLst.Add(new KeyValuePair<CountryCode, string>(element, value));
            }

            var ValueSgp = string.IsNullOrEmpty(serviceRes.GetString("SGP")) ? "SGP" : serviceRes.GetString("SGP");
            // The D_DEFAULT entry is always appended last, after every filtered code.
            DesignCodeLst.Add(new KeyValuePair<CountryCode, string>(CountryCode.D_DEFAULT, ValueSgp));

            myEditor = new BasicDesignCodeSettingEditorCtrl
            {
                DataContext = this
            };

            this.onCommit = onCommit;
            this.defaultDesCode = defaultDesCode;
            // With D_NONE the first entry is chosen: the first filtered code, or the D_DEFAULT
            // entry when the filter is empty. A requested code not present in the list yields the
            // default pair instead.
            if (defaultDesCode == CountryCode.D_NONE)
            {
                SelectedDesignCode = DesignCodeLst.FirstOrDefault();
            }
            else
            {
                SelectedDesignCode = DesignCodeLst.FirstOrDefault(item => item.Key == defaultDesCode);
            }
        }
        /// <summary>
        /// List of DefCode
        /// </summary>
        public IList<KeyValuePair<CountryCode, string>> DesignCodeLst { get; private set; }

        /// <summary>
        /// Gets or sets the type of an item in selected list box.
        /// </summary>
        public KeyValuePair<CountryCode, string> SelectedDesignCode
        {
            get { return mySelectedCode; }
            set
            {
                mySelectedCode = value;
                // Raises the change notification on every set, even when the value is unchanged,
                // so the bound control refreshes.
                OnPropertyChanged("SelectedDesignCode");
            }
        }

        /// <summary>
        /// Gets the control allowing edit settings value.
        /// </summary>
        public Control Editor { get { return myEditor; } }

        private Action<BasicDesignCodeSettingEditor> onCommit;
        private CountryCode defaultDesCode;

        /// <summary>
        /// Save set value to be used.
        /// </summary>
        public void Commit()
        {
            // With no callback, committing does nothing.
            if (onCommit != null)
            {
                onCommit.Invoke(this);
            }
        }
        /// <summary>
        /// Release unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Virual method for release resource.
        /// </summary>
        /// <param name="disposing">Relese unmanaged resource if true.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls are no-ops because the flag is set on the first pass.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // The data context is cleared through Editor before the field is nulled; in
                    // the reverse order Editor would already be null.
                    Editor.DataContext = null;
                    myEditor = null;
                }
                disposed = true;
            }
        }
    }

    /// <summary>
    /// UIControl for edit value in DesignCode customControl <see cref="BasicDesignCodeSettingEditor"/>
    /// </summary>
    public partial class BasicDesignCodeSettingEditorCtrl : UserControl
    {
        /// <summary/>
        public BasicDesignCodeSettingEditorCtrl()
        {
            this.InitializeComponent();
        }
    }

    public static class DefaultsHelper
    {
        /// <summary>
        /// Removes the first css element named 'default', wherever it sits, then appends one css
        /// element per group name directly under the root. For groups A and B, two elements with
        /// those names are added. Without a 'default' element the XML is left unchanged and nothing
        /// is saved.
        /// </summary>
        public static void SetDefaultFavoritesCssInSharedAppSettings(CountryCode code)
        {
            var favs = SharedAppSettings.Default.FavoritesCrossSections;
            var favdoc = new System.Xml.XmlDocument();
            favdoc.LoadXml(favs);
            var defNode = favdoc.SelectSingleNode("//css[@name='default']");
            if (defNode == null)
            {
                return;
            }
            defNode.ParentNode.RemoveChild(defNode);

            var groups = SharedSettingsHelper.GetDefaultCss(code);
            groups.ForEach(groupName =>
            {
                var groupNode = favdoc.CreateElement("css");
                groupNode.SetAttribute("name", groupName);
                favdoc.DocumentElement.AppendChild(groupNode);
            });

            SharedAppSettings.Default.FavoritesCrossSections = favdoc.InnerXml;
            SharedAppSettings.Default.Save();
        }
    }
}
