/*
 * The main window creates the application object and runs its shared startup before building its
 * own XAML components. It then attaches the editor to the ribbon, toolbar and pane dock. Recent
 * projects are refreshed only when the primary editor is not force closing.
 */
using System.Windows;
using System.Windows.Controls;

using B3.AppKit;
using B3.PluginEngineKit;
using B3.WpfKit;
using B3.CatapultWpfKit;

using Microsoft.Windows.Controls.Ribbon;

namespace App.Catapult
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : CustomRibbonWindow
	{
		public MainWindow()
		{
			B3.AppKit.Application app = new CatapultApplication();
			app.StartUpShared();

			InitializeComponent();

			Initialize<B3.CatapultMdiFlareFullDependencyKit.CatapultFlareFullDependencyMdiEditor>(WpfApplication.Shared, _ribbon, _toolBar, null, _paneDock);

			if ((WpfApplication.Shared != null) && (WpfApplication.Shared.PrimaryEditor != null) && WpfApplication.Shared.PrimaryEditor.IsForceClosing)
			{
				return;
			}
			
			CommonViewModel.UpdateRecentProjects();
		}
	}
}
