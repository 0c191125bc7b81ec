// Stands in for the framework's application host: product settings, shared start-up, and the editor run with its expiry and trial checks.
using System;
using System.Collections.Generic;

using B3.CheckForUpdatesKit;
using B3.CoreKit;
using B3.ExceptionReportingKit;
using B3.LicensingKit;

using Microsoft.Win32;

namespace B3.AppKit
{
	public enum Dependency
	{
		Skip
	}

	public class Editor
	{
		public bool IsForceClosing { get; set; }
		public UrlList OpenedUrls { get; } = new UrlList();
	}

	public class ProductConfiguration
	{
		public string Name { get; set; }
		public string Version { get; set; }
		public string ProductTitle { get; set; }
		public int ProductKeyVersion { get; set; }
		public int ProductTrialVersion { get; set; }
		public int ProductTrialLengthFinal { get; set; }
		public int ProductTrialLengthNonFinal { get; set; }
		public string ReportBugVersion { get; set; }
		public ReleaseStatus ProductReleaseStatus { get; set; }
		public DateTime? ExpiresOn { get; set; }
		public DateTime ApplicationReleaseDate { get; set; }
		public string ProgramVersion { get; set; }
	}

	public class ApplicationResources
	{
		public static ApplicationResources Shared { get; } = new ApplicationResources();

		public object GetSharedIcon(Type owner, string name)
		{
			return owner.Assembly.GetManifestResourceStream(name);
		}
	}

	public abstract class Application
	{
		public static Application Shared { get; private set; }

		public bool RunSplash { get; set; }
		public ProductConfiguration ProductConfiguration { get; set; }
		public Dependency SqlServerCompactDependency { get; set; }
		public bool SupportsLocalization { get; set; }
		public bool SupportsActiveDirectory { get; set; }
		public bool SupportsHiddenLocalizationOnly { get; set; }
		public StringList SupportedLanguages { get; set; }
		public DateTime? ExpiresOn { get; set; }
		public object Icon { get; set; }
		public Url WizardIcon { get; set; }
		public LicenseController LicenseController { get; set; }
		public CheckForUpdatesController CheckForUpdatesController { get; set; }
		public Url HelpGuidesUrl { get; set; }
		public Url UserForumsUrl { get; set; }
		public Url VideoTutorialsUrl { get; set; }
		public Url ProductUrl { get; set; }
		public Url DebugReportUrl { get; set; }
		public Url StartPageUrl { get; set; }
		public Url VideoTutorialsFeedUrl { get; set; }
		public Url EasterEggUrl { get; set; }
		public List<object> Plugins { get; set; }
		public Editor PrimaryEditor { get; set; }
		public IExceptionController ExceptionController { get; set; }

		public string ApplicationVersionShortString
		{
			get { return GetType().Assembly.GetName().Version.ToString(2); }
		}

		protected abstract UrlList StartupProjects { get; }
		public abstract string AboutImageFile { get; }
		public abstract string RegistryRoot { get; }
		public abstract ReleaseStatus ReleaseStatus { get; }
		public abstract string SplashImageFile { get; }
		public abstract string Title { get; }
		public abstract string DefaultTheme { get; }
		public abstract bool CreateCommonApplicationDataFolder { get; }
		public abstract bool UseUnhandledExceptionHandler { get; }

		protected abstract void RegisterFileExtensions();

		public abstract IExceptionController CreateExceptionController();

		protected virtual void InitShared()
		{
		}

		/// <summary>
		/// The release status is published globally before InitShared, which builds the bug link from it.
		/// </summary>
		public void StartUpShared()
		{
			Shared = this;
			GlobalVariables.ReleaseStatus = ReleaseStatus;
			RegisterFileExtensions();
			InitShared();
			ExceptionController = CreateExceptionController();
		}

		/// <summary>
		/// Force-closes the editor when the build has expired or the trial, counted from the first run
		/// recorded under the registry root, has run out; otherwise opens the url, or else the startup projects.
		/// </summary>
		public virtual void RunEditor(Editor editor, IUrl url)
		{
			string key = "HKEY_CURRENT_USER\\Software\\" + RegistryRoot;
			object recorded = Registry.GetValue(key, "FirstRun", null);
			if (recorded == null)
			{
				recorded = DateTime.Now.Ticks.ToString();
				Registry.SetValue(key, "FirstRun", recorded);
			}
			DateTime firstRun = new DateTime(long.Parse((string)recorded));
			if ((ExpiresOn < DateTime.Now) || (firstRun.AddDays(LicenseController.TrialLength) < DateTime.Now))
			{
				editor.IsForceClosing = true;
			}
			else if (url != null)
			{
				editor.OpenedUrls.Add(url);
			}
			else
			{
				editor.OpenedUrls.AddRange(StartupProjects);
			}
		}
	}
}
