using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Adjunct.Framework.Releases
{
	public class ReleaseNote
	{
		public string Version { get; set; }
		public string Text { get; set; }
	}

	public class ReleaseNotes
	{
		/// <summary>
		/// Matches the same versions as SemanticVersion.Pattern, but unanchored, so every
		/// version-like string anywhere in the file starts a new note. One optional group holds
		/// either the fourth number or the prerelease part, so a version is taken whole.
		/// </summary>
		private static readonly Regex Pattern = new Regex(@"\d+(\.\d+){1,2}(\.\d+|-[0-9a-zA-Z-]+(~\d+)?)?");

		readonly List<ReleaseNote> _releaseNotes = new List<ReleaseNote>();

		public int Count { get { return _releaseNotes.Count; } }
		/// <summary>
		/// Returns the first note whose version string matches exactly, or null.
		/// </summary>
		public ReleaseNote this[string version] { get { return _releaseNotes.FirstOrDefault(n => n.Version == version); } }

		public void Add(ReleaseNote note)
		{
			_releaseNotes.Add(note);
		}

		public static ReleaseNotes Load(string path)
		{
			var releaseNotes = new ReleaseNotes();
			string contents;
			using (var reader = File.OpenText(path))
				contents = reader.ReadToEnd();

			var matches = Pattern.Matches(contents);
			// Each note's text runs from the end of its version to the start of the next match;
			// only the last note is trimmed. Text before the first match is dropped, and a file
			// with no match gives an empty set.
			for (var i = 0; i < matches.Count; i++)
			{
				var match = matches[i];
				var noteContentsIndex = match.Index + match.Length;
				if (i + 1 == matches.Count)
				{
					releaseNotes.Add(new ReleaseNote
					{
						Version = match.Value,
						Text = contents.Substring(noteContentsIndex).Trim()
					});
				}
				else
				{
					releaseNotes.Add(new ReleaseNote
					{
						Version = match.Value,
						Text = contents.Substring(noteContentsIndex, matches[i + 1].Index - noteContentsIndex)
					});
				}
			}

			return releaseNotes;
		}
	}
}
