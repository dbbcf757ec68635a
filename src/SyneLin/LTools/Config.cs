/*
 * A settings object for IConfig whose constructor sets LType to 0, creates two new empty integer
 * lists, turns both flags off and leaves Key and HaspKeyAddress null; every property stays
 * publicly settable afterwards.
 */
using SyneLin.LTools;
using System.Collections.Generic;
using System.Diagnostics;

namespace SyneLin.LTools {
	internal class Config : IConfig {
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal Config() {
			this.LType = 0;
			this.Disabled = new List<int>();
			this.CModules = new List<int>();
			this.UseCModules = false;
			this.ShowDlg = false;
			this.Key = null;
			this.HaspKeyAddress = (string)null;
		}
		public int LType { get; set; }
		public List<int> Disabled { get; set; }
		public List<int> CModules { get; set; }
		public bool UseCModules { get; set; }
		public bool ShowDlg { get; set; }
		public string Key { get; set; }
		public string HaspKeyAddress { get; set; }
	}
}
