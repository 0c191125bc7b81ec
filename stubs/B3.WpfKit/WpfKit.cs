// Stands in for the framework's WPF host and the WPF ribbon library's window; all but WpfApplication only compile here.
using System.Windows;
using System.Windows.Controls;

using B3.AppKit;

namespace B3.WpfKit
{
	public abstract class WpfApplication : B3.AppKit.Application
	{
		public static new WpfApplication Shared
		{
			get { return (WpfApplication)B3.AppKit.Application.Shared; }
		}
	}

	public class CustomRibbonWindow : Microsoft.Windows.Controls.Ribbon.RibbonWindow
	{
		protected void Initialize<TEditor>(WpfApplication app, FrameworkElement ribbon, FrameworkElement toolBar, FrameworkElement statusBar, PaneDockContainer paneDock) where TEditor : Editor, new()
		{
			app.PrimaryEditor = new TEditor();
			app.RunEditor(app.PrimaryEditor, null);
		}
	}

	public class PaneDockContainer : DockPanel
	{
	}
}

namespace Microsoft.Windows.Controls.Ribbon
{
	public class RibbonWindow : Window
	{
	}
}
