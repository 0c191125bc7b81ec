/*
 * Sets up the desktop application host, its licensing and its web links. The constructor copies
 * product configuration values into branding and global settings, sets the localization flags and
 * sets an expiry date only for non-final releases. InitShared runs after the base setup and does
 * three things. It writes a per-user browser-emulation value for the executable, builds the
 * license controller with its trial settings and localized texts, and sets help, feed and
 * bug-report URLs derived from the key version and release status. RunEditor starts activated
 * plugins only once the base editor run has returned without a force close.
 */
using System;
using System.Text;

using B3.CatapultWpfKit;
using B3.CatapultMdiFlareFullDependencyKit;
using B3.AppKit;
using B3.CoreKit;
using B3.CatapultProjectFlareKit;
using B3.PluginEngineKit;
using B3.ExceptionReportingKit;
using B3.CheckForUpdatesKit;
using B3.ContentAnalyzerPaneViewsKit;
using B3.WpfKit;
using B3.InstallFlareKit;
using B3.LicensingKit;
using B3.LicensingWpfKit;

using Microsoft.Win32;

namespace App.Catapult
{
	public class CatapultApplication : WpfApplication
	{
		#region Constructor

		public CatapultApplication()
		{
			RunSplash = true;
			ProductConfiguration = new CatapultProductConfiguration();   // it is important to initialize ProductConfiguration before accessing ReleaseStatus
			Branding.Name = ProductConfiguration.Name;
			Branding.Version = ProductConfiguration.Version;
			GlobalVariables.ProgramVersionValue = ProductConfiguration.ProductKeyVersion;

			SqlServerCompactDependency = Dependency.Skip;

			SupportsLocalization = true;
			SupportsActiveDirectory = true;
			SupportsHiddenLocalizationOnly = false;
			SupportedLanguages = new StringList("en", "fr", "de", "ja");

			// Only non-final builds get an expiry date; a final release leaves ExpiresOn as the
			// base class set it.
			if (ReleaseStatus != ReleaseStatus.Final)
			{
				ExpiresOn = ProductConfiguration.ExpiresOn;
			}

			Icon = ApplicationResources.Shared.GetSharedIcon(typeof(B3.CatapultMdiFlareFullDependencyKit.Resources), "Application.Icon");
		}

		#endregion

		#region StartupProjects


		/// <summary>
		/// Null means not built yet; the getter fills it on first read and returns the same list
		/// afterwards.
		/// </summary>
		UrlList _startupProjects = null;

		protected override UrlList StartupProjects
		{
			get
			{
				if (_startupProjects == null)
				{
					_startupProjects = new UrlList();
					// Both relative paths are resolved against Url.StartupPath, climbing four
					// parent levels first, so the result depends on where the executable is
					// started from.
					_startupProjects.Add(new Url("../../../../Source.Net/Applications/App.Catapult/App.Catapult.csproj").ToAbsolute(Url.StartupPath));
					_startupProjects.Add(new Url("../../../../Source.Net/LibrariesCatapult/Console.CatapultCompiler/Console.CatapultCompiler.csproj").ToAbsolute(Url.StartupPath));
				}
				return _startupProjects;
			}
		}

		#endregion

		#region Properties

		public override string AboutImageFile
		{
			get { return "resources:Images/Splash.png"; }
		}

		public override string RegistryRoot
		{
			get { return "Flare"; }
		}

		/// <summary>
		/// Reads through ProductConfiguration, so it is valid only after the constructor has
		/// assigned that object.
		/// </summary>
		public override ReleaseStatus ReleaseStatus
		{
			get { return ProductConfiguration.ProductReleaseStatus; }
		}

		public override string SplashImageFile
		{
			get { return "resources:Images/Splash.png"; }
		}

		public override string Title
		{
			get { return ProductConfiguration.ProductTitle; }
		}

		public override string DefaultTheme
		{
			get
			{
				return "Silver";
			}
		}

		public override bool CreateCommonApplicationDataFolder
		{
			get { return true; }
		}

		public override bool UseUnhandledExceptionHandler
		{
			get { return true; }
		}

		#endregion

		#region Methods

		protected override void RegisterFileExtensions()
		{
			FlareFileExtensions.Install();
		}

		protected override void InitShared()
		{
			// The base setup runs first so that shared state exists before the licensing and URL
			// settings below are layered on top.
			base.InitShared();
			IUrl executableUrl = new Url(System.Windows.Forms.Application.ExecutablePath);

			// The value is written under the executable's file name, so renaming the executable
			// means this per-user entry no longer applies to it.
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION", executableUrl.Name, 8000);

			// The feature is switched on for the current process only, not stored for other
			// processes.
			Win32.CoInternetSetFeatureEnabled(FeatureControl.FEATURE_DISABLE_NAVIGATION_SOUNDS, SetFeature.SET_FEATURE_ON_PROCESS, true);

			Url u1 = new Url("resources:Activation/Public.xml");
			WizardIcon = new Url("resources:Images/FlareWizard.ico");
			// Every LicenseController assignment below depends on this instance, and the UI
			// controller at the end refers back to it.
			LicenseController = new LicenseController();
			LicenseController.PublicKey = u1;
			Url u2 = new Url("resources:Images/FlareWizard.ico");
			WizardIcon = u2;
			// This is the same string form of ProductKeyVersion that keyVersion builds into the
			// start page URLs below.
			LicenseController.KeyVersion = ProductConfiguration.ProductKeyVersion.ToString();
			LicenseController.TrialVersion = ProductConfiguration.ProductTrialVersion;
			// The trial length follows the release status: a non-final build takes
			// ProductTrialLengthNonFinal and a final build takes ProductTrialLengthFinal.
			if (ReleaseStatus != ReleaseStatus.Final)
			{
				LicenseController.TrialLength = ProductConfiguration.ProductTrialLengthNonFinal;
			}
			else
			{
				LicenseController.TrialLength = ProductConfiguration.ProductTrialLengthFinal;
			}

			GlobalVariables.ApplicationReleaseDate = ProductConfiguration.ApplicationReleaseDate;
			GlobalVariables.ProgramVersion = ProductConfiguration.ProgramVersion;

			StringBuilder sb1 = new StringBuilder();
			sb1.AppendLine(LocalizedStrings.Get(24, "You can register your copy of Flare with TorbeTra Software."));
			LicenseController.RegisterBenefits = sb1.ToString();

			StringBuilder sb2 = new StringBuilder();
			sb2.AppendLine(LocalizedStrings.Get(6, "In trial mode, all output will be scrambled by randomly altering letters."));
			LicenseController.TrialLimitations = sb2.ToString();
			// The body is HTML built by ComputeEmailBody, with its link left as a placeholder.
			LicenseController.EmailBody = ComputeEmailBody();

			CheckForUpdatesController = new CheckForUpdatesController(RegistryRoot);

			HelpGuidesUrl = new Url("resources:Flare.mchelpf/Content/PDF_Guides/PDF_Guides.htm");
			UserForumsUrl = new Url("http://forums.madcapsoftware.example/");
			VideoTutorialsUrl = new Url("http://www.madcapsoftware.example/videos/flare/");
			ProductUrl = new Url("http://www.madcapsoftware.example/products/flare/");

			// The product key version, e.g. 12 yields start page paths containing "RTM_12.0".
			String keyVersion = ProductConfiguration.ProductKeyVersion.ToString();
			// %20 is a URL-encoded space, so a report version of 12 and a short version string of
			// 12.1 give 12%2012.1.
			String bugReportVersion = String.Format("{0}%20{1}", ProductConfiguration.ReportBugVersion, ApplicationVersionShortString);

			// This branch reads GlobalVariables.ReleaseStatus, not this class's ReleaseStatus
			// property. Alpha appends %20Alpha, any other non-final status appends %20Beta, and a
			// final release appends nothing.
			if (GlobalVariables.ReleaseStatus != ReleaseStatus.Final)
			{
				if (GlobalVariables.ReleaseStatus == ReleaseStatus.Alpha)
				{
					DebugReportUrl = new Url(String.Format("http://www.madcapsoftware.example/feedback/bugs.aspx?p=Flare&v={0}%20Alpha", bugReportVersion));
				}
				else
				{
					DebugReportUrl = new Url(String.Format("https://www.madcapsoftware.example/feedback/bugs.aspx?p=Flare&v={0}%20Beta", bugReportVersion));
				}
			}
			else
			{
				DebugReportUrl = new Url(String.Format("http://www.madcapsoftware.example/feedback/bugs.aspx?p=Flare&v={0}", bugReportVersion));
			}
			// The news, video and extra feed URLs all embed keyVersion, so a change to the product
			// key version moves all three together.
			StartPageUrl = new Url(String.Format("http://register.madcapsoftware.example/StartPage/Flare/RTM_{0}.0/TorbeTraFlareNews.xml", keyVersion));
			VideoTutorialsFeedUrl = new Url(String.Format("http://register.madcapsoftware.example/StartPage/Flare/RTM_{0}.0/TorbeTraFlareVideos.xml", keyVersion));
			EasterEggUrl = new Url(String.Format("http://register.madcapsoftware.example/StartPage/Flare/RTM_{0}.0/TorbeTraFlareEasterEgg.xml", keyVersion));

			// The UI controller reuses WizardIcon and the LicenseController from above, so it must
			// be created only after both are set.
			LicenseController.UIController = new WpfLicenseUIController()
			{
				Controller = LicenseController,
				WizardIcon = WizardIcon,
				WizardColorTheme = "#FFbfd62f",
				WizardThemePath = new Url("resources:LicenseUI/"),
			};

			AnalyzerMultiPanePaneView.InitCatapultIntegration();
		}

		/// <summary>
		/// Builds the registration email as HTML paragraphs of localized strings with ids 7 to 14,
		/// in reading order. The signature paragraph is fixed text and is not localized.
		/// </summary>
		string ComputeEmailBody()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("<p>");
			sb.Append(LocalizedStrings.Get(7, "Congratulations, you are one step away from completing your registration of TorbeTra Flare."));
			sb.Append("</p>");

			sb.Append("<p>");
			sb.Append(LocalizedStrings.Get(8, "By registering Flare, you will have access to all the benefits TorbeTra Software and Flare have to offer."));
			sb.Append("</p>");

			sb.Append("<p>");
			sb.Append(LocalizedStrings.Get(9, "In addition to being kept up to date with the latest news, upcoming events and available product updates, you will now have the advantage of increased product functionality, namely the ability to perform Command Line Compiling."));
			sb.Append("</p>");

			sb.Append("<p>");
			sb.Append(LocalizedStrings.Get(10, "Registration is also required to enjoy the benefits of our technical support offerings. To see a list of these services offered, please visit www.madcapsoftware.example/support."));
			sb.Append("</p>");

			sb.Append("<p>");
			sb.Append(LocalizedStrings.Get(11, "Upon completion of the registration process, you will no longer be required to enter your activation key upon launch of Flare."));
			sb.Append("</p>");

			sb.Append("<p>");
			sb.Append(LocalizedStrings.Get(12, "Please complete your registration process by clicking the link below."));
			sb.Append("</p>");

			// The $$$LINK$$$ token is left as literal text in the href; nothing in this method
			// substitutes it. This is the only line that adds a newline.
			sb.AppendLine(String.Format("<p><b><a href='$$$LINK$$$'>{0}</a></b></p>", LocalizedStrings.Get(13, "Complete Registration")));

			sb.Append("<p>");
			sb.Append(LocalizedStrings.Get(14, "Sincerely,"));
			sb.Append("</p>");

			sb.Append("<p>");
			sb.Append("TorbeTra Software");
			sb.Append("</p>");

			return sb.ToString();
		}

		public override void RunEditor(Editor editor, IUrl url)
		{
			// If the editor is force closing after the base run, the method returns early, no
			// plugins are loaded and Plugins keeps its earlier value.
			base.RunEditor(editor, url);

			if (editor.IsForceClosing)
			{
				return;
			}

			// Each call creates a new engine and replaces Plugins with that engine's list before
			// starting the activated plugins.
			PluginEngine pe = new PluginEngine();
			Plugins = pe.Plugins;
			pe.StartupActivatedPlugins();
		}

		public override IExceptionController CreateExceptionController()
		{
			return new UIExceptionController();
		}
		#endregion
	}
}
