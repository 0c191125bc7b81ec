// Stands in for the framework's licensing and its WPF wizard: settings only; no key can be made or activated, so the product runs as a trial.
using B3.CoreKit;

namespace B3.LicensingKit
{
	public class LicenseController
	{
		public Url PublicKey { get; set; }
		public string KeyVersion { get; set; }
		public int TrialVersion { get; set; }
		public int TrialLength { get; set; }
		public string RegisterBenefits { get; set; }
		public string TrialLimitations { get; set; }
		public string EmailBody { get; set; }
		public object UIController { get; set; }
	}
}

namespace B3.LicensingWpfKit
{
	public class WpfLicenseUIController
	{
		public B3.LicensingKit.LicenseController Controller { get; set; }
		public Url WizardIcon { get; set; }
		public string WizardColorTheme { get; set; }
		public Url WizardThemePath { get; set; }
	}
}
