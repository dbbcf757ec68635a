/*
 * Bindable header model that mirrors the state of a tab's current page into properties a WPF view
 * can bind to. Callers set Tab, then call RefreshState to copy every field, or OnStateUpdated with
 * one property name to copy just that field. Each setter raises PropertyChanged only when the
 * value differs. Subtitle, FileName and ToolTip are read only from IModuleTabPageState states.
 */
using System;
using System.Windows.Media;
using Prism.Mvvm;
using Pelvilor.Common.Tabs;

namespace ZalveVan.Tabs;

internal class TabData : BindableBase
{
	private ITab tab;

	private string title;

	private string subtitle;

	private string fileName;

	private string toolTip;

	private bool isFirstInAGroup;

	private bool canClose;

	private Brush color;

	public ITab Tab
	{
		get
		{
			return tab;
		}
		set
		{
			if (!object.Equals(tab, value))
			{
				tab = value;
				// IsPinned and State derive from Tab, so they are announced too; page values such
				// as Title are not copied until RefreshState runs.
				OnPropertyChanged("IsPinned");
				OnPropertyChanged("State");
				OnPropertyChanged("Tab");
			}
		}
	}

	public string Title
	{
		get
		{
			return title;
		}
		private set
		{
			if (!string.Equals(title, value, StringComparison.Ordinal))
			{
				title = value;
				OnPropertyChanged("Title");
			}
		}
	}

	public string Subtitle
	{
		get
		{
			return subtitle;
		}
		private set
		{
			if (!string.Equals(subtitle, value, StringComparison.Ordinal))
			{
				subtitle = value;
				OnPropertyChanged("Subtitle");
			}
		}
	}

	public string FileName
	{
		get
		{
			return fileName;
		}
		private set
		{
			if (!string.Equals(fileName, value, StringComparison.Ordinal))
			{
				fileName = value;
				OnPropertyChanged("FileName");
			}
		}
	}

	public string ToolTip
	{
		get
		{
			return toolTip;
		}
		private set
		{
			if (!string.Equals(toolTip, value, StringComparison.Ordinal))
			{
				toolTip = value;
				OnPropertyChanged("ToolTip");
			}
		}
	}

	public bool IsPinned => Tab.IsPinned;

	public bool IsFirstInAGroup
	{
		get
		{
			return isFirstInAGroup;
		}
		set
		{
			if (isFirstInAGroup != value)
			{
				isFirstInAGroup = value;
				OnPropertyChanged("IsFirstInAGroup");
			}
		}
	}

	public bool CanClose
	{
		get
		{
			return canClose;
		}
		set
		{
			if (canClose != value)
			{
				canClose = value;
				OnPropertyChanged("CanClose");
			}
		}
	}

	public Brush Color
	{
		get
		{
			return color;
		}
		set
		{
			if (!object.Equals(color, value))
			{
				color = value;
				OnPropertyChanged("Color");
			}
		}
	}

	/// <summary>
	/// Reads through Tab and its current page, so every update helper needs both set.
	/// </summary>
	private ITabPageState State => Tab.CurrentPage.State;

	public void OnStateUpdated(string propertyName)
	{
		// Names not listed here are ignored.
		switch (propertyName)
		{
			case "Title":
				OnTitleUpdated();
				break;
			case "Subtitle":
				OnSubtitleUpdated();
				break;
			case "CanClose":
				OnCanCloseUpdated();
				break;
			case "Color":
				OnColorUpdated();
				break;
			case "ToolTip":
				OnToolTipUpdated();
				break;
		}
	}

	public void RefreshState()
	{
		// With no tab there is no state to read, so nothing changes.
		if (Tab != null)
		{
			OnTitleUpdated();
			OnSubtitleUpdated();
			OnCanCloseUpdated();
			OnColorUpdated();
			OnToolTipUpdated();
		}
	}

	private void OnTitleUpdated()
	{
		Title = State.Title;
	}

	private void OnSubtitleUpdated()
	{
		// For other state types, Subtitle and FileName keep their previous values.
		if (State is IModuleTabPageState state)
		{
			Subtitle = state.Subtitle;
			FileName = state.FileName;
		}
	}

	private void OnToolTipUpdated()
	{
		if (State is IModuleTabPageState state)
		{
			ToolTip = state.ToolTip;
		}
	}

	private void OnCanCloseUpdated()
	{
		CanClose = State.CanClose;
	}

	private void OnColorUpdated()
	{
		// A new brush is built from the state's color on each call.
		Color = new SolidColorBrush(State.Color);
	}
}
