using System;
using System.Text.RegularExpressions;

namespace Adjunct.Framework
{
	public class SemanticVersion : IComparable<SemanticVersion>
	{
		public const string Pattern = @"\d+(\.\d+){1,2}((\.\d+)?|(-[0-9a-zA-Z-]+(~\d+)?)?)";
		public const string PatternLine = "^" + Pattern + "$";
		static readonly Regex LineRegex = new Regex(PatternLine);

		public int Build { get; private set; }
		public string PreReleaseTag { get; private set; }
		public string Value { get; private set; }
		public Version Version { get; private set; }

		public SemanticVersion(string semVer)
		{
			if (!LineRegex.IsMatch(semVer))
				throw new Exception("Not a valid SemVer: " + semVer);

			Value = semVer;
			// Build defaults to int.MaxValue, so a tag without ~n sorts after the same tag with
			// any explicit build.
			Build = int.MaxValue;
			PreReleaseTag = "";
			var dashIndex = semVer.IndexOf('-');
			if (dashIndex == -1)
			{
				Version = NormalizeVersion(semVer);
				return;
			}

			Version = NormalizeVersion(semVer.Substring(0, dashIndex));

			dashIndex++;
			var tildeIndex = semVer.IndexOf('~');
			if (tildeIndex == -1)
			{
				PreReleaseTag = semVer.Substring(dashIndex);
				return;
			}

			// For 1.2.3-beta~5 the dash is at 5 and the tilde at 10, so the tag is "beta" and
			// Build is 5.
			PreReleaseTag = semVer.Substring(dashIndex, tildeIndex - dashIndex);
			Build = int.Parse(semVer.Substring(tildeIndex + 1));
		}

		public int CompareTo(SemanticVersion other)
		{
			if (other == null)
				return 1;

			var c = Version.CompareTo(other.Version);
			if (c != 0)
				return c;

			if (PreReleaseTag.Length == 0 && other.PreReleaseTag.Length > 0)
				return 1;

			if (PreReleaseTag.Length > 0 && other.PreReleaseTag.Length == 0)
				return -1;

			c = string.CompareOrdinal(PreReleaseTag, other.PreReleaseTag);
			return c != 0 ? c : Build.CompareTo(other.Build);
		}

		static Version NormalizeVersion(string value)
		{
			var version = Version.Parse(value);
			return new Version(version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
		}
	}
}
