using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Pelvilor.Common;
using ZalveVan.Properties;
using ZalveVan.Tabs;
using ZalveVan.ViewModels;
using PrideZa.Diagnostics;

namespace ZalveVan.Views
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public sealed partial class MainWindow : Pelvilor.Common.Window
  {
    private const int WM_GETMINMAXINFO = 0x0024;
    private const int WM_NCHITTEST = 0x0084;

    private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("zalvevan.mainwindow");

    public MainWindow()
    {
      InitializeComponent();
      // The argument view is added only when this option is on the command line.
      if (CommandLineArgs.Contains(CustomCommandLineOptions.TalveDexCalculatorArg))
      {
        AddCommandLineArgsView(CommandLineArgs.Arguments);
      }
    }

    public string HelpTopic => GetHelpTopic();

    private void AddCommandLineArgsView(IEnumerable arguments)
    {
      CommandLineArgsView cla = new CommandLineArgsView()
      { 
        DataContext = arguments
      };

      this.PART_AppInfo2.Content = cla;
    }

    private void ChromeTabControl_ContainerItemPreparedForOverride(object sender, ChromeTabs.ContainerOverrideEventArgs e)
    {
      e.Handled = true;
      // Copies the pin state from the model's tab onto the generated tab item. Other models leave
      // the item as created.
      if (e.TabItem != null && e.Model is TabData tabdata)
      {
        e.TabItem.IsPinned = tabdata.Tab.IsPinned;
      }
    }

    private void Window_Closing(object sender, CancelEventArgs e)
    {
      var viewModel = DataContext as MainWindowViewModel;

      if(viewModel != null)
      {
        // A false result cancels closing and skips saving the placement. The placement is saved
        // only when the DataContext is a MainWindowViewModel.
        if(!viewModel.OnWindowClosing()) 
        {
          e.Cancel = true;
          return;
        }
      
        // save window position
        Settings.Default.MainWindowPlacement = WindowPlacement.GetPlacement(this);
        Settings.Default.Save();
      }
    }  

    private void Window_Drop(object sender, DragEventArgs e)
    {
      if(e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
        var viewModel = DataContext as MainWindowViewModel;
        viewModel!.DropCommand.Execute(filenames);
      }
    }

    /// <summary>
    /// Restores the window size and position from the saved settings
    /// </summary>
    private void Window_SourceInitialized(object sender, EventArgs e)
    {
      try
      {
        // The window handle exists at this point but the window is not yet shown, so the saved
        // size and position apply before first display.
        WindowPlacement.SetPlacement(this, Settings.Default.MainWindowPlacement);
      }
      catch (Exception ex)
      {
        // Get warning, not error, because this is not a critical function for the program but the goal is to know that something is wrong rather than not knowing it.
        ideaLogger.LogWarning($"Window placement action failed.", ex);
      }

      var source = PresentationSource.FromVisual(this) as HwndSource;
      // The hook needs the HwndSource, which is available only once the handle exists.
      source?.AddHook(WindowProc);
    }

    /// <summary>
    /// WindowProc handles WM_GETMINMAXINFO and WM_NCHITTEST messages
    /// </summary>
    private nint WindowProc(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
    {
      switch (msg)
      {
      case WM_GETMINMAXINFO:
        WindowPlacement.WmGetMinMaxInfo(hwnd, lParam, this);
        // Marking it handled stops default processing, so the limits set by WindowPlacement take
        // effect.
        handled = true;
        break;

      case WM_NCHITTEST:
        try
        {
          // trigger overflow exception if the coordinates do not fit into 32 bits
          lParam.ToInt32();
        }
        catch (OverflowException)
        {
          // tag the message as handled so other wndproc handlers
          // don't have to attempt to process it
          handled = true;
        }
        break;
      }

      // Both handled messages expect zero when processed.
      return IntPtr.Zero;
    }

        private string GetHelpTopic()
        {
            if(this.DataContext is not MainWindowViewModel vm)
                return null;
        
            var dialog = vm.SelectedItem;
            // A null anywhere along this chain yields a null topic.
            return dialog?.Tab?.CurrentPage?.State?.HelpTopic;
        }
    }
}
