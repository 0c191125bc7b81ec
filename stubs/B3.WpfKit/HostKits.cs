// Stands in for the framework's update checks, plugin engine, exception reporting, analyzer, file associations and Flare editor.
using System;
using System.Collections.Generic;

using B3.AppKit;

namespace B3.CheckForUpdatesKit
{
	public class CheckForUpdatesController
	{
		public CheckForUpdatesController(string registryRoot)
		{
		}
	}
}

namespace B3.PluginEngineKit
{
	public class PluginEngine
	{
		public List<object> Plugins { get; } = new List<object>();

		public void StartupActivatedPlugins()
		{
		}
	}
}

namespace B3.ExceptionReportingKit
{
	public interface IExceptionController
	{
		void ReportException(Editor editor, Exception ex);
	}

	public class UIExceptionController : IExceptionController
	{
		public void ReportException(Editor editor, Exception ex)
		{
			Console.Error.WriteLine(ex);
		}
	}
}

namespace B3.ContentAnalyzerPaneViewsKit
{
	public static class AnalyzerMultiPanePaneView
	{
		public static void InitCatapultIntegration()
		{
		}
	}
}

namespace B3.InstallFlareKit
{
	public static class FlareFileExtensions
	{
		public static void Install()
		{
		}
	}
}

namespace B3.CatapultMdiFlareFullDependencyKit
{
	public class Resources
	{
	}

	public class CatapultFlareFullDependencyMdiEditor : Editor
	{
	}
}
