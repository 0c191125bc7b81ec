/*
 * Tests start CatapultApplication the way the host does, with StartUpShared and then a primary
 * editor run through RunEditor, and check the product identity, trial licensing, channel links,
 * exception controller and registry values that result. The tests share the current user's
 * registry and static state such as Branding, GlobalVariables and Application.Shared, so each test
 * rebuilds what it reads instead of relying on an earlier test.
 */
using System;
using System.IO;

using B3.AppKit;
using B3.CatapultMdiFlareFullDependencyKit;
using B3.CoreKit;
using B3.ExceptionReportingKit;
using B3.LicensingKit;
using B3.LicensingWpfKit;
using B3.WpfKit;

using Microsoft.Win32;
using Xunit;

namespace App.Catapult.Tests
{
	/// <summary>
	/// Each test starts on a fresh user profile: no first run is recorded under the registry root.
	/// </summary>
	public class CatapultApplicationTests
	{
		public CatapultApplicationTests()
		{
			// RunEditor records FirstRun under this key, and the expiry theory writes a value 31
			// days old there; without this delete that value would force-close the editor in every
			// later test. Passing false means a missing key raises no error.
			Registry.CurrentUser.DeleteSubKeyTree("Software\\Flare", false);
		}

		static CatapultApplication StartUp()
		{
			CatapultApplication app = new CatapultApplication();
			app.StartUpShared();
			return app;
		}

		/// <summary>
		/// What MainWindow's Initialize does after InitializeComponent.
		/// </summary>
		static Editor RunPrimaryEditor(CatapultApplication app)
		{
			// Mirrors CustomRibbonWindow.Initialize, so the editor can be run without creating a
			// window.
			app.PrimaryEditor = new CatapultFlareFullDependencyMdiEditor();
			app.RunEditor(app.PrimaryEditor, null);
			return app.PrimaryEditor;
		}

		[Fact]
		public void StartUpRunsThePrimaryEditorWithStartupProjectsAndPlugins()
		{
			CatapultApplication app = StartUp();
			Editor editor = RunPrimaryEditor(app);

			Assert.Same(app, WpfApplication.Shared);
			Assert.False(editor.IsForceClosing);
			Assert.NotNull(app.Plugins);
			// Names are compared by file name and in order, so both startup projects must be
			// present in exactly this sequence.
			Assert.Equal(new[] { "App.Catapult.csproj", "Console.CatapultCompiler.csproj" }, editor.OpenedUrls.ConvertAll(u => u.Name));
			Assert.All(editor.OpenedUrls, u => Assert.True(Path.IsPathRooted(u.ToString())));
		}

		[Fact]
		public void ConstructionSetsTheProductIdentity()
		{
			CatapultApplication app = new CatapultApplication();

			// These are checked right after construction, before StartUpShared, so the constructor
			// itself must fill Branding and GlobalVariables.
			Assert.Equal(app.RegistryRoot, Branding.Name);
			Assert.Equal("12.0", Branding.Version);
			Assert.Equal(12, GlobalVariables.ProgramVersionValue);
			Assert.Equal(new[] { "en", "fr", "de", "ja" }, app.SupportedLanguages);
			Assert.Null(app.ExpiresOn);
		}

		[Fact]
		public void StartUpSetsUpTrialLicensingAndRegistration()
		{
			CatapultApplication app = StartUp();
			LicenseController license = app.LicenseController;

			Assert.Equal("12", license.KeyVersion);
			Assert.Equal(12, license.TrialVersion);
			// The release status is Final, so 30 days is expected, the Final trial length, and not
			// the 60 days set for non-final builds.
			Assert.Equal(30, license.TrialLength);
			Assert.Equal("You can register your copy of Flare with TorbeTra Software." + Environment.NewLine, license.RegisterBenefits);
			Assert.Equal("In trial mode, all output will be scrambled by randomly altering letters." + Environment.NewLine, license.TrialLimitations);
			Assert.Contains("<a href='$$$LINK$$$'>Complete Registration</a>", license.EmailBody);
			WpfLicenseUIController ui = Assert.IsType<WpfLicenseUIController>(license.UIController);
			Assert.Same(license, ui.Controller);
			Assert.Same(app.WizardIcon, ui.WizardIcon);
		}

		[Fact]
		public void StartUpBuildsTheFinalChannelLinks()
		{
			CatapultApplication app = StartUp();

			// These exact links depend on StartUpShared publishing the Final release status before
			// InitShared runs.
			Assert.Equal("http://www.madcapsoftware.example/feedback/bugs.aspx?p=Flare&v=12%201.0", app.DebugReportUrl.ToString());
			Assert.Equal("http://register.madcapsoftware.example/StartPage/Flare/RTM_12.0/TorbeTraFlareNews.xml", app.StartPageUrl.ToString());
			Assert.EndsWith("/RTM_12.0/TorbeTraFlareVideos.xml", app.VideoTutorialsFeedUrl.ToString());
			Assert.EndsWith("/RTM_12.0/TorbeTraFlareEasterEgg.xml", app.EasterEggUrl.ToString());
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void AnExpiredBuildOrTrialForceClosesTheEditorBeforeAnyPlugin(bool buildExpired)
		{
			CatapultApplication app = StartUp();
			if (buildExpired)
			{
				app.ExpiresOn = DateTime.Now.AddDays(-1);
			}
			else
			{
				// With a 30-day trial, a first run 31 days ago expires one day ago:
				// firstRun.AddDays(30) is earlier than DateTime.Now, so RunEditor sets
				// IsForceClosing.
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\Flare", "FirstRun", DateTime.Now.AddDays(-31).Ticks.ToString());
			}
			Editor editor = RunPrimaryEditor(app);

			Assert.True(editor.IsForceClosing);
			Assert.Empty(editor.OpenedUrls);
			// Plugins is expected to stay null here, unlike the successful start-up, which expects
			// a non-null list.
			Assert.Null(app.Plugins);
		}

		[Fact]
		public void StartUpKeepsTheExceptionControllerThatWpfAppReportsTo()
		{
			StartUp();

			// The controller is read through the static Application.Shared, which StartUpShared
			// sets before it creates the controller.
			Assert.IsType<UIExceptionController>(B3.AppKit.Application.Shared.ExceptionController);
		}

		[Fact]
		public void StartUpSetsBrowserEmulationForTheExecutable()
		{
			string key = "Software\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION";
			// Deleting the value first means the assertion can pass only if StartUp writes it
			// again.
			Registry.CurrentUser.DeleteSubKeyTree(key, false);
			StartUp();

			// The value name is the file name of the running executable, so the entry applies to
			// whichever process hosts the tests.
			Assert.Equal(8000, Registry.GetValue("HKEY_CURRENT_USER\\" + key, Path.GetFileName(System.Windows.Forms.Application.ExecutablePath), null));
		}
	}
}
