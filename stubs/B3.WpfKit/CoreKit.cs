// Stands in for the framework's core utilities: strings, URLs, global settings and Windows feature calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Resources;

namespace B3.CoreKit
{
	public enum ReleaseStatus
	{
		Alpha,
		Beta,
		Final
	}

	public enum FeatureControl
	{
		FEATURE_DISABLE_NAVIGATION_SOUNDS = 21
	}

	public enum SetFeature
	{
		SET_FEATURE_ON_PROCESS = 2
	}

	public static class Win32
	{
		public static void CoInternetSetFeatureEnabled(FeatureControl feature, SetFeature flags, bool enable)
		{
		}
	}

	public static class Branding
	{
		public static string Name { get; set; }
		public static string Version { get; set; }
	}

	public static class GlobalVariables
	{
		public static int ProgramVersionValue { get; set; }
		public static string ProgramVersion { get; set; }
		public static DateTime ApplicationReleaseDate { get; set; }
		public static ReleaseStatus ReleaseStatus { get; set; }
	}

	public class StringList : List<string>
	{
		public StringList(params string[] items) : base(items)
		{
		}
	}

	public interface IUrl
	{
		string Name { get; }
	}

	public class UrlList : List<IUrl>
	{
	}

	public class Url : IUrl
	{
		string _text;

		public Url(string text)
		{
			_text = text;
		}

		public static string StartupPath
		{
			get { return AppDomain.CurrentDomain.BaseDirectory; }
		}

		public string Name
		{
			get { return Path.GetFileName(_text); }
		}

		public Url ToAbsolute(string basePath)
		{
			return new Url(Path.GetFullPath(Path.Combine(basePath, _text)));
		}

		public override string ToString()
		{
			return _text;
		}
	}

	/// <summary>
	/// Looks the id up in the owner assembly's Strings resources, in the first of the languages
	/// asked for (else the current UI language); the given text is the fallback.
	/// </summary>
	public abstract class StringManager
	{
		public static string Get(Type owner, int id, string s)
		{
			return Get(null, owner, id, s);
		}

		public static string Get(StringList langs, Type owner, int id, string s)
		{
			return Find(owner, id, s, (langs == null) || (langs.Count == 0) ? CultureInfo.CurrentUICulture : new CultureInfo(langs[0]));
		}

		/// <summary>
		/// The text in the source language: the neutral resources, untranslated.
		/// </summary>
		public static string GetSL(Type owner, int id, string s)
		{
			return Find(owner, id, s, CultureInfo.InvariantCulture);
		}

		static string Find(Type owner, int id, string s, CultureInfo culture)
		{
			string name = owner.Namespace + ".Strings";
			if (Array.IndexOf(owner.Assembly.GetManifestResourceNames(), name + ".resources") < 0)
			{
				return s;
			}
			return new ResourceManager(name, owner.Assembly).GetString(id.ToString(), culture) ?? s;
		}
	}
}
