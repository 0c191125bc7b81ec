using System;

using B3.AppKit;
using B3.CoreKit;

namespace B3.CatapultProjectFlareKit
{
	/// <summary>
	/// The product's settings. Name is the word that RegistryRoot and the links use.
	/// </summary>
	public class CatapultProductConfiguration : ProductConfiguration
	{
		public CatapultProductConfiguration()
		{
			Name = "Flare";
			Version = "12.0";
			ProductTitle = "TorbeTra " + Name;
			ProductKeyVersion = 12;
			ProductTrialVersion = 12;
			ProductTrialLengthFinal = 30;
			ProductTrialLengthNonFinal = 60;
			ReportBugVersion = "12";
			ProductReleaseStatus = ReleaseStatus.Final;
			ApplicationReleaseDate = new DateTime(2026, 8, 1);
			ProgramVersion = "12.0.0";
		}
	}
}
