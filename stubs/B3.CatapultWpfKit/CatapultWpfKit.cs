// Stands in for the framework's Flare ribbon, tool bar and common view model (WPF: compiles only).
using System.Windows.Controls;

namespace B3.CatapultWpfKit
{
	public class FlareRibbon : Control
	{
	}

	public class FlareToolBar : ToolBar
	{
	}

	public static class CommonViewModel
	{
		public static void UpdateRecentProjects()
		{
		}
	}
}
